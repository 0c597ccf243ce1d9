/*
 * Lets the user pick a page size and orientation. The choice is returned through read-only
 * properties: the paper kind name, the width and height in inches, and "Portrait" or "Landscape".
 * A static list of PaperSize entries, measured in hundredths of an inch, is filled by
 * pageSizeBuilder, which BuildPageSizes queues on the dispatcher, and every dialog instance shares
 * that list. The combo box holds one name per list entry at the same index. The parameterized
 * constructor waits for the list, selects or appends a matching entry, and sets the orientation.
 * The selection and lost-focus handlers then keep PageWidth, PageHeight and the two text boxes in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Utility.SolidWorks;


namespace ThemeEditor
{
    /// <summary>
    /// Interaction logic for PaperSizeDialog.xaml
    /// </summary>
    public partial class PaperSizeDialog : Utility.Dialog.DialogWindow
    {
        public string AlternatePath { get; private set; }

        public string PaperName { get; private set; }

        public float PageWidth { get; private set; }

        public float PageHeight { get; private set; }

        public string PaperOrientation { get; private set; }

        /// <summary>
        /// Shared by all instances and filled by pageSizeBuilder; its order must match
        /// PaperSizeCombo's items, because the handlers index it with the combo's SelectedIndex.
        /// </summary>
        private static List<PaperSize> sizes = new List<PaperSize>();

        private static String CustomPaperSize = App.GetResourceString("PaperSizeCustom");

        /// <summary>
        /// Read once when the type is first used; IsTextAllowed uses only its decimal separator.
        /// </summary>
        private static System.Globalization.NumberFormatInfo NumFormat = new CultureInfo(App.CultureString, false).NumberFormat;

        /// <summary>
        /// Inclusive bounds that ValidateWidthHeight checks on a typed width or height, and that
        /// the range message shows.
        /// </summary>
        public const double MinVal = 0.03937007874015748; // inches
        public const double MaxVal = 200; // inches

        /// <summary>
        /// Set by pageSizeBuilder once the shared list is complete; the parameterized constructor
        /// polls it.
        /// </summary>
        private static bool pagesBuilt = false;

        Dictionary<PaperKind, PaperSize> PaperSizemap;

        public PaperSizeDialog()
        {
        }

        /// <summary>
        /// Blocks, sleeping in 200 ms steps, until pagesBuilt is true, so the work queued by
        /// BuildPageSizes must have run before this is called. The name is matched against a
        /// PaperKind name, and width and height are in inches.
        /// </summary>
        public PaperSizeDialog(string name, float width, float height, string orientation)
        {
            BeginWait();
            while (pagesBuilt == false)
            {
                System.Threading.Thread.Sleep(200);
            }

            InitializeComponent();

            int idx = -1;
            for (int i = 0; i < sizes.Count; i++)
            {
                PaperSizeCombo.Items.Add(sizes[i].PaperName);
                // A size matches when its kind's name equals name and both sides equal the inches
                // times 100 within 0.001; for example "Letter", 8.5, 11 gives 850 and 1100 and
                // selects the Letter entry. Sides are compared as given, so the same size with
                // width and height swapped does not match.
                if (sizes[i].Kind.ToString() == name && System.Math.Abs(sizes[i].Height - height * 100) < 0.001 && System.Math.Abs(sizes[i].Width - width * 100) < 0.001)
                {
                    idx = i;
                }
            }

            if (idx < 0) // Add custom
            {
                // Only one custom entry is kept: a trailing one left by an earlier dialog is
                // dropped from both the combo and the shared list, so their indexes stay aligned.
                if (sizes.Count >= 1 && sizes[sizes.Count -1].PaperName == CustomPaperSize)
                {
                    PaperSizeCombo.Items.RemoveAt(sizes.Count - 1);
                    sizes.RemoveAt(sizes.Count - 1);
                }

                if (width < 0.001 || height < 0.001 ) // Error case
                {
                    // A zero or negative side falls back to an 11 by 8.5 custom page, landscape
                    // when no orientation was given.
                    if (orientation == null)
                        orientation = "Landscape";
                    height = (float) 8.5;
                    width = (float)11;
                }

                // The int casts truncate toward zero, so a side finer than a hundredth of an inch
                // is cut down; for example 8.257 becomes 825.
                PaperSize newp = new PaperSize(CustomPaperSize, (int)(width * 100), (int)(height * 100));
                idx = PaperSizeCombo.Items.Add(newp.PaperName);
                sizes.Add(newp);
            }

            // EndWait only queues the cursor reset, so the wait cursor lasts until the dispatcher
            // reaches it.
            EndWait();
            this.DialogIcon = MessageBoxImage.None;

            // Setting the index raises SelectionChanged, which loads PageWidth and PageHeight;
            // PaperOrientation has not been set yet at that point, so the boxes are first filled
            // swapped and then rewritten by PickOrientation below.
            PaperSizeCombo.SelectedIndex = idx;
            // An orientation other than "Portrait" or "Landscape" leaves both buttons unchecked,
            // while PickOrientation still applies the landscape layout.
            PortraitButton.IsChecked = (orientation == "Portrait");
            LandscapeButton.IsChecked = (orientation == "Landscape");
            PickOrientation (orientation == "Portrait");
        }

        /// <summary>
        /// Parses with the current culture; value is 0 when parsing fails.
        /// </summary>
        protected static bool GetDouble(string text, out double value)
        {
            return (double.TryParse(text, out value));
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // The caller reads the result from the public properties, which the handlers have
            // already updated.
            DialogResult = true;
            Close();
        }

        private void PaperSizeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PaperSizeCombo.SelectedItem != null)
            {
                // This index is valid for sizes only while the combo items and the shared list
                // stay in the same order.
                int index = PaperSizeCombo.SelectedIndex;
                // Hundredths of an inch become inches.
                PageWidth = sizes[index].Width / 100f;
                PageHeight = sizes[index].Height / 100f;
                // For the appended custom entry this gives "Custom", since that entry's kind is
                // never set.
                PaperName = sizes[index].Kind.ToString();

                // PageWidth and PageHeight stay the paper's own sides and only the boxes swap, so
                // in landscape A4 shows 11.69 in the width box and 8.27 in the height box.
                if (PaperOrientation == "Portrait")
                {
                    PaperWidth.Text = PageWidth.ToString();
                    PaperHeight.Text = PageHeight.ToString();
                }
                else
                {
                    PaperWidth.Text = PageHeight.ToString();
                    PaperHeight.Text = PageWidth.ToString();
                }

                // Only the custom entry lets the user type the sides.
                PaperWidth.IsEnabled = sizes[index].Kind == PaperKind.Custom;
                PaperHeight.IsEnabled = sizes[index].Kind == PaperKind.Custom;
            }
        }

        private void PortraitButton_Click(object sender, RoutedEventArgs e)
        {
            PickOrientation(true);
        }

        private void LandscapeButton_Click(object sender, RoutedEventArgs e)
        {
            PickOrientation(false);
        }

        /// <summary>
        /// Fills the boxes from PageWidth and PageHeight without changing them; landscape shows
        /// them swapped.
        /// </summary>
        private void PickOrientation(bool IsPortrait)
        {
            if (IsPortrait)
            {
                PaperOrientation = "Portrait";
                PortraitImage.Visibility = Visibility.Visible;
                LandscapeImage.Visibility = Visibility.Hidden;
                PaperWidth.Text = PageWidth.ToString();
                PaperHeight.Text = PageHeight.ToString();
            }
            else
            {
                PaperOrientation = "Landscape";
                PortraitImage.Visibility = Visibility.Hidden;
                LandscapeImage.Visibility = Visibility.Visible;
                PaperWidth.Text = PageHeight.ToString();
                PaperHeight.Text = PageWidth.ToString();
            }
        }

        delegate void BuildPageSizesDelegate();
        /// <summary>
        /// Queues pageSizeBuilder at SystemIdle priority and returns at once, so the list is built
        /// later on this dialog's dispatcher thread; the parameterized constructor waits for the
        /// result.
        /// </summary>
        public void BuildPageSizes()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new BuildPageSizesDelegate(pageSizeBuilder));
        }

        /// <summary>
        /// Sizes are in hundredths of an inch, width before height. Entries go into the shared list
        /// in the dictionary's enumeration order, then a custom 8.5 by 11 entry goes last, which
        /// the constructor relies on when it replaces that entry.
        /// </summary>
        void pageSizeBuilder()
        {
            PaperSizemap = new Dictionary<PaperKind, PaperSize>
            {
                { PaperKind.Letter, new PaperSize("Letter (8.5 x 11\")", 850, 1100) },
                { PaperKind.Legal, new PaperSize("Legal (8.5 x 14\")", 850, 1400) },
                { PaperKind.Executive, new PaperSize("Executive (7.25 x 10.5\")", 725, 1050) },
                { PaperKind.Standard11x17, new PaperSize("Tabloid (11 x 17\")", 1100, 1700) }, //Not standard metric variation
                { PaperKind.Standard9x11, new PaperSize("9 x 11\"", 900, 1100) },//Not standard metric variation
                { PaperKind.Standard10x14, new PaperSize("10x14\"", 1000, 1400) },//Not standard metric variation
                { PaperKind.Standard15x11, new PaperSize("15x11\"", 1500, 1100) },//Not standard metric variation
                { PaperKind.Standard10x11, new PaperSize("10x11\"", 1000, 1100) },//Not standard metric variation
                { PaperKind.A2, new PaperSize("A2 (420 x 594mm)", 1654, 2340) },
                { PaperKind.A3, new PaperSize("A3 (297 x 420 mm)", 1169, 1654) },
                { PaperKind.A4, new PaperSize("A4 (210 x 297 mm)", 827, 1169) },
                { PaperKind.A5, new PaperSize("A5 (148 x 210 mm)", 583, 827) },
                { PaperKind.B4, new PaperSize("JIS B4 (257 x 364 mm)", 1012, 1433) },
                { PaperKind.B5, new PaperSize("JIS B5 (182 x 257 mm)", 717, 1012) },
            };

            foreach (KeyValuePair<PaperKind, PaperSize> ps in PaperSizemap)
            {
                // Made from a name and a size, a PaperSize is of kind Custom until given its own.
                ps.Value.RawKind = (int)ps.Key;
                sizes.Add(ps.Value);
            }

            float width = (float) 8.5;
            float height = (float) 11;
            PaperSize customP = new PaperSize(CustomPaperSize, (int)(width * 100), (int)(height * 100));

            sizes.Add(customP);
            pagesBuilt = true;
        }

        private void BeginWait()
        {
            // Stays in place until DoneWaiting clears it.
            Mouse.OverrideCursor = Cursors.Wait;
        }

        delegate void DoneWaitingDelegate();
        private void EndWait()
        {
            // Queued rather than run at once, so the cursor is restored only when the dispatcher
            // processes the call at DataBind priority.
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new DoneWaitingDelegate(DoneWaiting));
        }

        private void DoneWaiting()
        {
            Mouse.OverrideCursor = null;
        }

        private static App App
        {
            get
            {
                // Null when the current application is not of type App.
                return (Application.Current as App);
            }
        }

        /// <summary>
        /// Called with each piece of typed text, not with the whole box content, so it accepts
        /// digits and a lone decimal separator; anything else, such as a minus sign or a letter, is
        /// rejected with a message.
        /// </summary>
        private static bool IsTextAllowed(string str)
        {
            bool success = double.TryParse(str, out _);
            if (!success && NumFormat.NumberDecimalSeparator != str) // The decimal separator alone is allowed so that "0." is allowed
            {
                MessageBox.Show(App.GetResourceString("NumericInputError"));
            }
            else
            {
                success = true;
            }
            return success;
        }

        private void PaperWidth_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled keeps the rejected text out of the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void PaperHeight_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }

        /// <summary>
        /// Keeps PageWidth no larger than PageHeight by swapping them and flipping the orientation,
        /// so the boxes keep showing what was typed. For example, a portrait 8.5 by 11 page with
        /// the width set to 12 becomes width 11, height 12, landscape, and the boxes still read 12
        /// by 11.
        /// </summary>
        private void CheckPageOrientation()
        {
            if (PageWidth > PageHeight) //Switch portrait to landscape
            {
                float tmp = PageWidth;
                PageWidth = PageHeight;
                PageHeight = tmp;

                bool p = (PaperOrientation == "Portrait");
                p = !p;
                PortraitButton.IsChecked = p;
                LandscapeButton.IsChecked = !p;
                PickOrientation(p);
            }
        }

        private bool ValidateWidthHeight(double input)
        {
            if (input >= MinVal && input <= MaxVal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// In landscape the width box maps to PageHeight, in portrait to PageWidth. Text that does
        /// not parse is ignored without a message, and an out-of-range value leaves the sizes
        /// unchanged.
        /// </summary>
        private void PaperWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox t = e.OriginalSource as TextBox;
            if (t != null)
            {
                double input;
                if (GetDouble(t.Text, out input))
                {
                    if (ValidateWidthHeight(input))
                    {
                        if (PaperOrientation == "Landscape")
                        {
                            PageHeight = (float)input;
                        }
                        else
                        {
                            PageWidth = (float)input;
                        }
                        CheckPageOrientation();
                    }
                    else
                    {
                        MessageBox.Show(string.Format(App.GetResourceString("PageSizeRangeString"), MinVal, MaxVal));
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the width handler: in landscape the height box maps to PageWidth, in portrait to
        /// PageHeight.
        /// </summary>
        private void PaperHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox t = e.OriginalSource as TextBox;
            if (t != null)
            {
                double input;
                if (GetDouble(t.Text, out input))
                {
                    if (ValidateWidthHeight(input))
                    {
                        if (PaperOrientation == "Landscape")
                        {
                            PageWidth = (float)input;
                        }
                        else
                        {
                            PageHeight = (float)input;
                        }
                        CheckPageOrientation();
                    }
                    else
                    {
                        MessageBox.Show(string.Format(App.GetResourceString("PageSizeRangeString"), MinVal, MaxVal));
                    }
                }
            }
        }
    }
}
