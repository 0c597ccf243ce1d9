using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ThemeDataModel;
using ThemeDataSources;
using System.Drawing;

namespace ThemeEditor
{
    public class WorkAreaPreviewGenerator : IPreviewGenerator
    {
        private WorkAreaControl.WorkArea workArea;
        private const int iBigImageSize = 1020;
        private const int iSmallImageSize = 200;
        /// <summary>
        /// Pass in a WorkArea, you may want to dig up the one that got updated last, 
        /// because you'll likely want to create a preview of that one.
        /// </summary>
        /// <param name="workArea"></param>
        public WorkAreaPreviewGenerator(WorkAreaControl.WorkArea workArea)
        {
            this.workArea = workArea;
        }
        public bool CanGeneratePreview(Theme theme, IDataSource dataSource)
        {
            return workArea.GetDocumentUIElement() != null;
        }
        /// <summary>
        /// Generate the thumbnail for the WorkArea passed into the constructor. If bigImagesize is true,
        /// the longer side of the image is 1020px, otherwise it is 200px.
        /// The preview mask is rotated to match the orientation of the WorkArea.
        /// </summary>
        /// <param name="theme"></param>
        /// <param name="dataSource"></param>
        /// <param name="stream"></param>
        /// <param name="bigImagesize"></param>
        public void GeneratePreview(Theme theme, IDataSource dataSource, Stream stream, bool bigImagesize)
        {
            double ppi = Utility.Wpf.Wpf.Dpi;
            // desiredWidth is the output width in pixels. Landscape keeps the width at 1020 or 200 and
            // scales height and dpi with it. For example, width 960, height 540, small gives 200 x
            // 112.5 pixels (rounded to 112) at 20 dpi.
            double desiredWidth = bigImagesize ? iBigImageSize : iSmallImageSize;
            double desiredHeight = workArea.Height * desiredWidth / workArea.Width;
            double desiredPpi = ppi * desiredWidth / workArea.Width;
            bool rotate = false;
            Bitmap origMask = null;
            FolderXmlFile dir = dataSource as FolderXmlFile;
            string maskFileName = "";
            if (dir != null)
            {
                // The mask exists only for FolderXmlFile sources. It is copied so the loaded
                // Bitmap, which holds the file open, is disposed before the rotated copy is saved
                // over the same path.
                maskFileName = dir.BaseDirectory.FullName + Path.DirectorySeparatorChar + "maskpreview.bmp";
                using (Bitmap loadedMask = new Bitmap(maskFileName))
                {
                    origMask = new Bitmap(loadedMask);
                }

            }
            // Portrait fixes the height instead, so the longer side is always 1020 or 200 pixels.
            if (workArea.Height > workArea.Width) // Portrait
            {
                desiredHeight = bigImagesize ? iBigImageSize : iSmallImageSize;
                desiredWidth = workArea.Width * desiredHeight / workArea.Height;
                desiredPpi = ppi * desiredHeight / workArea.Height;
                if(origMask != null && origMask.Width > origMask.Height)// Landscape
                {
                    rotate = true;
                }
                
            }
            else
            {
                if(origMask != null && origMask.Width < origMask.Height) // Portrait
                    rotate = true;
            }

            // The rotation is written back to maskpreview.bmp so the stored mask matches this
            // orientation; failures are ignored.
            if (rotate)
            {
                try
                {
                   
                    origMask.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    origMask.Save(maskFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                catch (System.Exception) { }

            }
            // The mask is needed no further.
            if (origMask != null) origMask.Dispose();
            // ReRender preview

            Transform saveTransform = workArea.LayoutTransform;
            // Zoom is removed so the render uses the unscaled layout. The selection is cleared and
            // not restored.
            workArea.LayoutTransform = Transform.Identity;
            workArea.UpdateLayout();
            workArea.SelectedItems.Clear();

            RenderTargetBitmap bitmap = new RenderTargetBitmap(
                System.Convert.ToInt32(desiredWidth),
                System.Convert.ToInt32(desiredHeight),
                desiredPpi,
                desiredPpi,
                PixelFormats.Pbgra32);
            bitmap.Render(workArea.GetDocumentUIElement());

            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            encoder.Save(stream);
            // The caller's stream is closed here.
            stream.Close();

            workArea.LayoutTransform = saveTransform;
        }
    }
}
