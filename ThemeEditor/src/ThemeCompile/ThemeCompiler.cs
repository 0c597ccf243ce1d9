using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ThemeDataModel;
using ThemeDataSources;
using ThemeEditor;
using Utility.Wpf;
using Image = ThemeDataModel.Image;

namespace ThemeCompile
{
    /// <summary>
    /// Converts a Theme (in the ThemeEditor format) into image files such as gif or jpg.
    /// </summary>
    public class ThemeCompiler
    {
        /// <summary>
        /// The theme compiled by this object.
        /// </summary>
        private Theme theme;

        /// <summary>
        /// The list of external resources needed by this theme. The key is the
        /// absolute path name of the external resource. The value is a list
        /// of MetaResources that use the external resource. This list is 
        /// populated by PrepareResources.
        /// </summary>
        private Dictionary<FileInfo, List<Image>> neededResources;

        /// <summary>
        /// The data source compiled by this object.
        /// </summary>
        private IDataSource dataSource;

        /// <summary>
        /// The preview generator used by this theme compiler
        /// </summary>
        private IPreviewGenerator previewGenerator;

        /// <summary>
        /// Standard constructor for compiling a theme into images.
        /// </summary>
        /// <param name="theme">The theme to compile.</param>
        /// <param name="dataSource">The data source to compile interacting with.</param>
        /// <param name="previewGenerator">The preview generator for a given theme.</param>
        public ThemeCompiler(Theme theme, IDataSource dataSource, IPreviewGenerator previewGenerator)
        {
            this.theme = theme;
            this.dataSource = dataSource;
            this.previewGenerator = previewGenerator;
        }

        /// <summary>
        /// Compile this theme to the passed data source.
        /// </summary>
        /// <param name="dpi">The dpi to use in rasterizing the images.</param>
        /// <param name="quality">The JPEG compression quality.</param>
        public void Compile(double dpi, int quality)
        {
            // This is rebuilt on every call, so a second compile starts with no entries left over
            // from the first.
            neededResources = new Dictionary<FileInfo, List<Image>>();

            List<Image> bitmaps = new List<Image>();

            Image composite = null;

            foreach (Image image in theme.images)
            {
                if (image.name == "background")
                {
                    composite = image;
                    string compositeName = "composite";
                    // Tab 2 yields "composite2.jpg" and tab 0 yields "composite.jpg"; a negative
                    // TabIndex leaves img unchanged.
                    if (theme.TabIndex > 0)
                    {
                        compositeName += theme.TabIndex.ToString() + ".jpg";
                        composite.img = compositeName;
                    }
                    else if (theme.TabIndex == 0)
                    {
                        //Normal tab, hence no TabID on image name
                        composite.img = compositeName + ".jpg";
                    }
                    // When the background has nested parts, only its nested images go on to
                    // relocation, and the background is rendered from them; labels are drawn but
                    // never relocated. With no parts, the background's own file is relocated
                    // instead.
                    if (composite.components.Count > 0)
                    {
                        foreach (Area comp in composite.components)
                        {
                            if (comp is Image)
                            {
                                bitmaps.Add((Image)comp);
                            }
                        }
                    }
                    else
                    {
                        bitmaps.Add(composite);
                    }
                }


                else
                {
                    bitmaps.Add(image);
                }

                // This sits inside the image loop, so the previews are written once for every
                // entry in theme.images, and not at all when that list is empty.
                if (this.previewGenerator != null)
                {
                    if (this.previewGenerator.CanGeneratePreview(theme, dataSource))
                    {
                        //If TabIndex in theme > 0, then it is not normal Tab
                        if (theme.TabIndex == 0)
                        {
                            //preview.bmp for every theme
                            string previewImgName = "preview.bmp";
                            Stream previewStream = dataSource.GetItem(previewImgName, true);
                            this.previewGenerator.GeneratePreview(theme, dataSource, previewStream, false);
                        }
                    }
                    if (this.previewGenerator.CanGeneratePreview(theme, dataSource))
                    {
                        string previewImgName = theme.PageHeaderName + ".bmp";
                        Stream previewHeaderStream = dataSource.GetItem(previewImgName, true);
                        this.previewGenerator.GeneratePreview(theme, dataSource, previewHeaderStream, true);
                    }
                }
            }

            // Relative names already live in the data source; only rooted paths are copied in.
            foreach (Image image in bitmaps)
            {
                //if it is an absolute path, it needs to be relocated
                if (Path.IsPathRooted(image.img))
                {
                    //collect all the resources in a dictionary keyed on their absolute path
                    List<Image> resourceImages;
                    if (!neededResources.TryGetValue(new FileInfo(image.img), out resourceImages))
                    {
                        resourceImages = new List<Image>();
                        neededResources.Add(new FileInfo(image.img), resourceImages);
                    }
                    resourceImages.Add(image);
                }
            }
            foreach (KeyValuePair<FileInfo, List<Image>> resource in neededResources)
            {
                //relocate each of the resources and fix up the metaresources that depend on it
                string newName = MakeRelative(resource.Key);
                foreach (Image resourceImage in resource.Value)
                {
                    resourceImage.img = newName;
                }
            }

            // Compile needs an image named "background"; without one, composite is still null here
            // and this line throws. This step runs last so that the nested images it draws already
            // point at their relocated, store-relative names.
            if (composite.components.Count > 0)
            {
                CompileImage(composite, dpi, quality);
            }
        }

        /// <summary>
        /// Copy an external resource into the theme's compiled destination and return
        /// the name that it is located at relative to the compiled theme.
        /// </summary>
        /// <param name="file">The external resource to relocate.</param>
        /// <returns>The new, relative, name of the external resource.</returns>
        protected string MakeRelative(FileInfo file)
        {
            // The stored name may differ from file.Name; callers must use the returned name, which
            // is what the images get rewritten to.
            string path = dataSource.GetUnusedName(file.Name);
            Stream stream = file.OpenRead();
            dataSource.AddItem(path, stream);
            stream.Close();

            return path;
        }

        /// <summary>
        /// Adds a control onto a canvas that has a certain area.
        /// </summary>
        /// <param name="canvas">The canvas to add the control to.</param>
        /// <param name="control">The control to add.</param>
        /// <param name="area">The area at which to add the control to.</param>
        /// <param name="height">The height in which coordinate in the area object is inverted.</param>
        protected static void AddControl(RectCanvas canvas, FrameworkElement control, Area area, double height)
        {
            Rect rect = ThemeEditor.RectConverter.Convert(area.top, area.right, area.bottom, area.left, height);

            RectCanvas.SetRect(control, rect);
            canvas.Children.Add(control);
        }


        /// <summary>
        /// Compiles an image area into a file located by the image's property and
        /// at the passed in Data Source.
        /// </summary>
        /// <param name="image">The image area to compile.</param>
        /// <param name="dpi">The dpi of which to compile the image.</param>
        /// <param name="quality">The quality of which to compile the JPEG.</param>
        protected void CompileImage(Image image, double dpi, int quality)
        {
            //if this is a portrait theme, the projections can override the constant height
            double height = Theme.HEIGHT;
            // The output height is 612 unless paperHeight is positive; then a portrait page takes
            // paperHeight and any other orientation takes paperWidth.
            if (theme.paperHeight > 0)
            {
                if (theme.paperOrientation == "Portrait")
                    height = theme.paperHeight;
                else
                    height = theme.paperWidth;
            }

            Rect rect = ThemeEditor.RectConverter.Convert(image.top, image.right, image.bottom, image.left, height);
            // Pixel size is the DIP size scaled by dpi/96. For example, a 792-wide rect at 150 dpi
            // gives 792 / 96 * 150 = 1237.5, which Convert.ToInt32 rounds to the even 1238. A side
            // that rounds to 0 is rejected by RenderTargetBitmap.
            RenderTargetBitmap renderedBitmap = new RenderTargetBitmap(System.Convert.ToInt32(rect.Width / Wpf.Dpi * dpi),
                System.Convert.ToInt32(rect.Height / Wpf.Dpi * dpi), dpi, dpi, PixelFormats.Pbgra32);

            RectCanvas renderCanvas = new RectCanvas();
            renderCanvas.Height = rect.Height;
            renderCanvas.Width = rect.Width;

            // Children are added in list order, so later components draw over earlier ones.
            // Components that are neither Image nor LabelArea are skipped.
            foreach (Area component in image.components)
            {
                if (component is Image)
                {
                    Image bi = (Image)component;
                    System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                    ImageSource imgSrc = dataSource.ImageConverter.Convert(bi.img);
                    img.Stretch = Stretch.Fill;
                    img.Source = imgSrc;
                    AddControl(renderCanvas, img, bi, height);
                }
                else if (component is LabelArea)
                {
                    LabelArea li = (LabelArea)component;
                    TextBlock label = new TextBlock();

                    label.Text = li.Value;
                    // The invariant culture makes "12.5" parse the same under any locale; a null
                    // or unparsable size throws.
                    label.FontSize = double.Parse(li.text_style.size, System.Globalization.CultureInfo.InvariantCulture);
                    label.FontFamily = (System.Windows.Media.FontFamily)FontConverter.converter.ConvertFromString(li.text_style.fontfamily);
                    label.Foreground = new SolidColorBrush(ThemeEditor.ColorConverter.Convert(li.text_style.color));
                    label.TextWrapping = TextWrapping.Wrap;

                    AddControl(renderCanvas, label, li, height);
                }
            }

            // The canvas never joins a visual tree, so layout must be run here; without Arrange
            // its children have no positions when rendered.
            renderCanvas.Arrange(rect);

            renderedBitmap.Render(renderCanvas);

            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            // JpegBitmapEncoder accepts quality values from 1 to 100 and throws outside that
            // range.
            encoder.QualityLevel = quality;
            encoder.Frames.Add(BitmapFrame.Create(renderedBitmap));

            // For the composite, this is the name set in Compile, so the JPEG is stored under that
            // name.
            Stream stream = dataSource.GetItem(image.img, true);

            encoder.Save(stream);

            stream.Close();
        }
    }
}
