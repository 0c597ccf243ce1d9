// Example: opens the three ixviNix windows the way a calling program does and prints what the user
// chose. The windows close on OK without a DialogResult, so the caller reads their models afterwards.
using System;
using System.Collections.Generic;
using System.Windows;
using ixviNix;

namespace ixviNixExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Registers the pack:// scheme the windows load their dictionaries and icons with, and
            // keeps running when one window closes, so that the next one waits for its user.
            new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            // The caller's choices go into the window's SecurityDialogData; OK writes the user's back,
            // Cancel leaves it as it was.
            WindowSecurity security = new WindowSecurity();
            SecurityDialogData sec = security.Model;
            sec.Disable_Printing = true;
            sec.ChkOpen_Password = true;
            sec.PdfOpen_Password = "open";
            security.ShowDialog();
            Console.WriteLine("Security: disable printing {0}, editing {1}, copying {2}; graphical data only {3}",
                sec.Disable_Printing, sec.Disable_Editing, sec.Disable_Copying, sec.Show_OnlyGraphicalData);
            Console.WriteLine("  open password {0} '{1}', master password {2} '{3}'",
                sec.ChkOpen_Password, sec.PdfOpen_Password, sec.ChkMaster_Password, sec.Master_Password);

            // Each combo box offers the keys of CustomPropMap; picking one sets the row's PropVal to
            // its value ("Varies" on a configuration row) and RawPropvalue to the key.
            WindowCustomProp custom = new WindowCustomProp();
            custom.CustomPropMap = new Dictionary<string, string> { { "Yes", "1" }, { "No", "0" } };
            custom.Model.Entries.Add(new GridData("Approved", "0", false));
            custom.Model.Entries.Add(new GridData("Checked", "0", true));
            custom.ShowDialog();
            Print("Custom properties", custom.Model);

            PlaceholderGrid placeholders = new PlaceholderGrid();
            placeholders.Model.Entries.Add(new GridData("Title", "", false));
            placeholders.ShowDialog();
            Print("Placeholders", placeholders.Model);
        }

        static void Print(string title, myViewModel model)
        {
            Console.WriteLine(title + ":");
            foreach (GridData row in model.Entries)
            {
                Console.WriteLine("  {0} = {1} (picked '{2}', config {3})", row.PropName, row.PropVal, row.RawPropvalue, row.IsConfig);
            }
        }
    }
}
