/*
 * Holds the PDF security choices edited in a dialog: three permission flags, a graphics-only flag,
 * and an open password and a master password, each with a confirmation field and a check flag.
 * Every setter stores its value and raises PropertyChanged with the property's name, so bound
 * controls refresh. No setter compares the old and new values, so assigning the same value again
 * still raises the event. Neither constructor fills the two confirmation fields.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ixviNix
{
    public class SecurityDialogData : INotifyPropertyChanged
    {
        private bool disable_Printing;
        public bool Disable_Printing
        {
            get { return disable_Printing; }
            set { disable_Printing = value; NotifyPropertyChanged("Disable_Printing"); }
        }

        private bool disable_Editing;
        public bool Disable_Editing
        {
            get { return disable_Editing; }
            set { disable_Editing = value; NotifyPropertyChanged("Disable_Editing"); }
        }

        private bool disable_Copying;
        public bool Disable_Copying
        {
            get { return disable_Copying; }
            set { disable_Copying = value; NotifyPropertyChanged("Disable_Copying"); }
        }

        private bool show_OnlyGraphicalData;
        public bool Show_OnlyGraphicalData
        {
            get { return show_OnlyGraphicalData; }
            set { show_OnlyGraphicalData = value; NotifyPropertyChanged("Show_OnlyGraphicalData"); }
        }

        private bool chkOpen_Password;
        public bool ChkOpen_Password
        {
            get { return chkOpen_Password; }
            set { chkOpen_Password = value; NotifyPropertyChanged("ChkOpen_Password"); }
        }

        private string pdfOpen_Password;
        public string PdfOpen_Password
        {
            get { return pdfOpen_Password; }
            set { pdfOpen_Password = value; NotifyPropertyChanged("PdfOpen_Password"); }
        }

        private string pdfOpen_ConfirmPassword;
        public string PdfOpen_ConfirmPassword
        {
            get { return pdfOpen_ConfirmPassword; }
            set { pdfOpen_ConfirmPassword = value; NotifyPropertyChanged("PdfOpen_ConfirmPassword"); }
        }

        private bool chkMaster_Password;
        public bool ChkMaster_Password
        {
            get { return chkMaster_Password; }
            set { chkMaster_Password = value; NotifyPropertyChanged("ChkMaster_Password"); }
        }

        private string master_Password;
        public string Master_Password
        {
            get { return master_Password; }
            set { master_Password = value; NotifyPropertyChanged("Master_Password"); }
        }

        private string master_ConfirmPassword;
        public string Master_ConfirmPassword
        {
            get { return master_ConfirmPassword; }
            set { master_ConfirmPassword = value; NotifyPropertyChanged("Master_ConfirmPassword"); }
        }

        /// <summary>
        /// The arguments go through the property setters, but no handler can be attached yet, so no
        /// PropertyChanged event reaches anyone here. Watch the parameter order: the two passwords
        /// come before the two check flags. For example, SecurityDialogData(false, false, false,
        /// false, "a", "b", true, false) sets PdfOpen_Password to "a" and Master_Password to "b",
        /// and turns on only ChkOpen_Password. Both confirmation fields stay null.
        /// </summary>
        public SecurityDialogData(bool disablePrinting, bool disableEditing, bool disableCopying, bool showOnlyGraphicalData, string pdfOpenPassword, string masterPassword, bool chkPdfOpenPassword, bool chkPdfMasterPassword)
        {
            this.Disable_Printing = disablePrinting;
            this.Disable_Editing = disableEditing;
            this.Disable_Copying = disableCopying;
            this.Show_OnlyGraphicalData = showOnlyGraphicalData;
            this.PdfOpen_Password = pdfOpenPassword;
            this.Master_Password = masterPassword;
            this.ChkOpen_Password = chkPdfOpenPassword;
            this.ChkMaster_Password = chkPdfMasterPassword;
        }

        /// <summary>
        /// Leaves every flag false and every string null.
        /// </summary>
        public SecurityDialogData()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so only this class or a subclass can raise the event; nothing happens when no
        /// handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
