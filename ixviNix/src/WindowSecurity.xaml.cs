/*
 * Runs a dialog that collects an open password and a master password, each typed twice, and writes
 * them into a SecurityDialogData model once OK passes validation. Construction loads language
 * strings picked from the current culture, and the first render fills the password boxes from the
 * model. Checkbox and lost-focus handlers share one rule, MasterPwdChkBoxVisibility, which allows
 * master-password entry only while a disable checkbox is ticked and the open password is ticked,
 * non-blank and matching. The same handlers show a match or mismatch icon beside each confirm box.
 * OK_Click rejects blank or mismatched pairs with a localized message before closing and copying
 * the passwords into the model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace ixviNix
{
    public partial class WindowSecurity : Window, INotifyPropertyChanged
    { 
        /// <summary>
        /// Created once in the constructor and exposed read-only through Model; it is also the
        /// DataContext, so the XAML bindings and OK_Click write to the same object.
        /// </summary>
        private SecurityDialogData model_;    
        /// <summary>
        /// Folder name under lang/ that InitLang uses to build the resource dictionary path.
        /// </summary>
        private String _current_lang;

        /// <summary>
        /// These three strings are filled by OK_Click just before validation; each is "" if its
        /// resource key is not found.
        /// </summary>
        public String pwdBlankError;
        public String pwdMatchError;
        public String ElrotorStr; 
        /// <summary>
        /// The match icon shown beside a confirm box when its pair is equal; CancelUri is shown
        /// when the pair differs.
        /// </summary>
        public Uri OkUri = new Uri("pack://application:,,,/WPFRes;Component/Resources/I_OK_20.png");
        public Uri CancelUri = new Uri("pack://application:,,,/WPFRes;Component/Resources/I_PopupDlgCancel_24.png");
        public event PropertyChangedEventHandler PropertyChanged;

        public WindowSecurity()
        {
            this.InitializeComponent();
            this.model_ = new SecurityDialogData();            
            this.DataContext = this.Model;
            // The bool result is ignored, so a failed dictionary load leaves only the resources
            // the XAML itself declares.
            InitLang();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Icons and the master checkbox state are set for whatever the boxes hold when the
            // window first renders: each pair holds the password the caller put in the Model.
            TxtPassword.Password = TxtConfirmPassword.Password = Model.PdfOpen_Password;
            TxtMasterPassword.Password = TxtMasterConfirmPassword.Password = Model.Master_Password;
            // The icon appears only when at least one box holds non-whitespace text; with both
            // empty, nothing is shown.
            if (!string.IsNullOrWhiteSpace(TxtPassword.Password) || !string.IsNullOrWhiteSpace(TxtConfirmPassword.Password)) { VisibilityOfTxtPwd_OKandCancelURI(); }
            if (!string.IsNullOrWhiteSpace(TxtMasterPassword.Password) || !string.IsNullOrWhiteSpace(TxtMasterConfirmPassword.Password)) { VisibilityOfMasterPwd_OKandCancelURI(); }
            // Called after the boxes are filled because the master rule reads their contents.
            MasterPwdChkBoxVisibility();
        }

        public SecurityDialogData Model
        {
            get { return model_; }            
        }

        public void NotifyPropertyChanged(string info)
        {
            // Does nothing when no handler is subscribed.
            if (PropertyChanged != null)
                { PropertyChanged(this, new PropertyChangedEventArgs(info)); }
        }

        /// <summary>
        /// Maps the current culture's three-letter ISO language to a folder and a fixed culture;
        /// unlisted languages keep english and en-US. Example: fr-CA gives "fra", so the folder is
        /// french and the thread culture becomes fr-FR, not fr-CA.
        /// </summary>
        private bool InitLang()
        {
            String cul_string = "en-US";
            _current_lang = "english";

            string lang = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
            switch( lang )
                {
                case "jpn": _current_lang = "japanese"; cul_string = "ja-JP"; break;
                case "fra": _current_lang = "french"; cul_string = "fr-FR"; break;
                case "pol": _current_lang = "polish"; cul_string = "pl-PL"; break;
                case "ces": _current_lang = "czech"; cul_string = "cs-CZ"; break;
                case "deu": _current_lang = "german"; cul_string = "de-DE"; break;
                case "spa": _current_lang = "spanish"; cul_string = "es-ES"; break;
                case "ita": _current_lang = "italian"; cul_string = "it-IT"; break;
                case "rus": _current_lang = "russian"; cul_string = "ru-RU"; break;
                case "zho":
                // Chinese is split by the Windows language name: CHS selects the simplified
                // folder, CHT selects "chinese". Any other value keeps the english defaults.
                string winLang = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;
                if (winLang == "CHS") { _current_lang = "chinese-simplified"; cul_string = "zh-CN"; }
                else if (winLang == "CHT") { _current_lang = "chinese"; cul_string = "zh-TW"; }
                break;
            case "kor": _current_lang = "korean"; cul_string = "ko-KR"; break;
            case "por": _current_lang = "portuguese-brazilian"; cul_string = "pt-BR"; break;
            case "tur": _current_lang = "turkish"; cul_string = "tr-TR"; break;
        }

            // Both thread cultures are replaced with the chosen culture, which changes later
            // number and date formatting on this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cul_string);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // If the dictionary cannot be loaded, the exception is swallowed, and later
            // GetResourceString calls return "" for keys it would have supplied.
            try
            {
                ResourceDictionary locRD = new ResourceDictionary();             
                locRD.Source = new Uri("pack://application:,,,/ixviNix;component/lang/" + _current_lang + "/resource.xaml");
                this.Resources.MergedDictionaries.Add(locRD);                
            }
            catch (Exception e)
            {
                e.ToString();
                return false;     // fall back to english strings
            }
            return true;
        }

        private void OnDisableCheckboxsCheck(object sender, RoutedEventArgs e)
        {
            // Re-checks the master rule each time a disable checkbox changes.
            MasterPwdChkBoxVisibility();
        }

        private void OnOpenPasswordCheckBoxCheck(object sender, RoutedEventArgs e)
        {
            // Unchecking clears both boxes before disabling them, so OK later writes empty open
            // passwords to the model. The master rule then fails and locks the master controls.
            if (ChkPassword.IsChecked.GetValueOrDefault()) 
                { TxtPassword.IsEnabled = true; TxtConfirmPassword.IsEnabled = true; }
            else 
                { TxtPassword.Clear(); TxtConfirmPassword.Clear(); TxtPassword.IsEnabled = false; TxtConfirmPassword.IsEnabled = false; }
            MasterPwdChkBoxVisibility();
            imageOpenConfirmPwd.Visibility = Visibility.Hidden;     //clean the viz property of image instead of clicking 'Confirmed Password txt-box'
        }

        /// <summary>
        /// Example: printing disabled, ChkPassword ticked, both boxes "abc" gives an enabled master
        /// checkbox; changing the confirm box to "abd" unticks and disables it.
        /// </summary>
        private void MasterPwdChkBoxVisibility()
        {
            //Master pwd checkbox enabled only if either or both : dsbl Print, Edit and Cpy chkboxs is checked
            if (ChkDisableCopying.IsChecked.GetValueOrDefault() || ChkDisableEditing.IsChecked.GetValueOrDefault() || ChkDisablePrinting.IsChecked.GetValueOrDefault()) 
            {
                //Master pwd chkbox should be enabled only if Password is open, pwd and confirm-pwd contents are present and match
                if (ChkPassword.IsChecked.GetValueOrDefault() && !String.IsNullOrWhiteSpace(TxtPassword.Password) && !String.IsNullOrWhiteSpace(TxtConfirmPassword.Password) && TxtPassword.Password.Equals(TxtConfirmPassword.Password))
                {
                    ChkMasterPassword.IsEnabled = true;
                    LblConfirmPwd.IsEnabled = true;
                    // With the above condns, if master pwd chkbox is checked, then corresponding master pwd text-boxs are also kept enabled
                    if (ChkMasterPassword.IsChecked.GetValueOrDefault()) { TxtMasterPassword.IsEnabled = true; TxtMasterConfirmPassword.IsEnabled = true; }
                    // Returning here keeps the user's current master tick; master text boxes are
                    // enabled only if it is ticked.
                    return;
                }
            }

            // Reached whenever any condition above fails, so the master checkbox can never stay
            // ticked while the open password is invalid.
            ChkMasterPassword.IsChecked = false; ChkMasterPassword.IsEnabled = false; LblConfirmPwd.IsEnabled = false;      // if control passes above condns, then it stays in these same settings
            TxtMasterPassword.IsEnabled = false; TxtMasterConfirmPassword.IsEnabled = false;
        }
        
        private void OnMasterPwdChkBoxCheck(object sender, RoutedEventArgs e)
        {
            // Unchecking clears the master boxes, so the master values written back on OK become
            // empty.
            if (ChkMasterPassword.IsChecked.GetValueOrDefault()) 
                { TxtMasterPassword.IsEnabled = true; TxtMasterConfirmPassword.IsEnabled = true; ChkMasterPassword.IsEnabled = true; LblConfirmPwd.IsEnabled = true; }
            else 
                { TxtMasterPassword.Clear(); TxtMasterConfirmPassword.Clear(); TxtMasterPassword.IsEnabled = false; TxtMasterConfirmPassword.IsEnabled = false; }            
            imageMasterConfirmPwd.Visibility = Visibility.Hidden;   //clean the viz property of image instead of clicking 'Confirmed Password txt-box'
        }

        private void OnConfirmPwdTxtBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // After the icon update, the master rule is re-run because this pair may have just
            // started or stopped matching.
            if (!string.IsNullOrWhiteSpace(TxtPassword.Password) || !string.IsNullOrWhiteSpace(TxtConfirmPassword.Password)) { VisibilityOfTxtPwd_OKandCancelURI(); }
            else { imageOpenConfirmPwd.Visibility = Visibility.Hidden; }            
            MasterPwdChkBoxVisibility();
        }

        private void OnConfirmMasterPwdTxtBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the open-password handlers, this does not re-run the master rule, which does
            // not depend on the master boxes.
            if (!string.IsNullOrWhiteSpace(TxtMasterPassword.Password) || !string.IsNullOrWhiteSpace(TxtMasterConfirmPassword.Password)) { VisibilityOfMasterPwd_OKandCancelURI(); }
            else { imageMasterConfirmPwd.Visibility = Visibility.Hidden; }
        }

        // Like above but triggered by lost focus event of pwd txt-bx
        private void OnPwdTxtBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Only the confirm box is tested. Leaving the password box with "abc" while the
            // confirm box is empty hides the icon instead of flagging a mismatch.
            if (!string.IsNullOrWhiteSpace(TxtConfirmPassword.Password)) { VisibilityOfTxtPwd_OKandCancelURI(); }
            else { imageOpenConfirmPwd.Visibility = Visibility.Hidden; }
            MasterPwdChkBoxVisibility();
        }

        private void OnMasterPwdTxtBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(TxtMasterConfirmPassword.Password)) { VisibilityOfMasterPwd_OKandCancelURI(); }
            else { imageMasterConfirmPwd.Visibility = Visibility.Hidden; }
        }

        private void VisibilityOfTxtPwd_OKandCancelURI()
        {
            Uri iconUri = null;
            // String.Equals is ordinal and case-sensitive, so "Abc" against "abc" shows the
            // mismatch icon.
            if (!TxtPassword.Password.Equals(TxtConfirmPassword.Password)) { iconUri = CancelUri; }
            else {iconUri = OkUri;}
            imageOpenConfirmPwd.Source = new BitmapImage(iconUri);
            imageOpenConfirmPwd.Visibility = Visibility.Visible;
        }

        private void VisibilityOfMasterPwd_OKandCancelURI()
        {
            Uri iconUri = null;
            if (!TxtMasterPassword.Password.Equals(TxtMasterConfirmPassword.Password)) { iconUri = CancelUri; }
            else { iconUri = OkUri; }
            imageMasterConfirmPwd.Source = new BitmapImage(iconUri);
            imageMasterConfirmPwd.Visibility = Visibility.Visible;
        }

        /////to remove focus from the password / check box
        private void OnContainerGridMouseClick(object sender, RoutedEventArgs e)
        {
            // A focused element that is not a UIElement gives null, which fails the PasswordBox
            // test below.
            UIElement element = Keyboard.FocusedElement as UIElement;
            //if nothing found don't crash
            if (element is PasswordBox)
            {
                // Raising LostFocus directly runs the box's lost-focus handler, so icons and the
                // master rule update before focus is cleared.
                element.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent));
                Keyboard.ClearFocus();
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // message strs
            pwdBlankError = GetResourceString("PwdBlankError");
            // Looked up on every click, so the strings come from whichever dictionaries are merged
            // at that moment.
            pwdMatchError = GetResourceString("PwdMatchError");
            ElrotorStr = GetResourceString("ElrotorStr");

            // Only ticked sections are validated. The first failure shows a message and returns,
            // leaving the dialog open with its input intact.
            if (ChkPassword.IsChecked.GetValueOrDefault())
            {
                if ((string.IsNullOrWhiteSpace(TxtPassword.Password)) || (string.IsNullOrWhiteSpace(TxtConfirmPassword.Password)))
                { MessageBox.Show(this, pwdBlankError, ElrotorStr, MessageBoxButton.OK, MessageBoxImage.Error); return; }

                else if (!(TxtPassword.Password.Equals(TxtConfirmPassword.Password)))
                { MessageBox.Show(this, pwdMatchError, ElrotorStr, MessageBoxButton.OK, MessageBoxImage.Error); return; }
            }

            if (ChkMasterPassword.IsChecked.GetValueOrDefault())
            {
                if ((string.IsNullOrWhiteSpace(TxtMasterPassword.Password)) || (string.IsNullOrWhiteSpace(TxtMasterConfirmPassword.Password)))
                { MessageBox.Show(this, pwdBlankError, ElrotorStr, MessageBoxButton.OK, MessageBoxImage.Error); return; }

                else if (!(TxtMasterPassword.Password.Equals(TxtMasterConfirmPassword.Password)))
                { MessageBox.Show(this, pwdMatchError, ElrotorStr, MessageBoxButton.OK, MessageBoxImage.Error); return; }
            }

            this.Close();

            // First pushes pending binding values into the model. PasswordBox.Password is not a
            // dependency property and cannot be bound, so the four passwords are then copied by
            // hand.
            foreach (var exp in BindingOperations.GetSourceUpdatingBindings(this)) { exp.UpdateSource(); }
            Model.PdfOpen_Password = TxtPassword.Password; Model.PdfOpen_ConfirmPassword = TxtConfirmPassword.Password;
            Model.Master_Password = TxtMasterPassword.Password; Model.Master_ConfirmPassword = TxtMasterConfirmPassword.Password;
        }

        /// <summary>
        /// FindResource searches the window's resources, including merged dictionaries, and then
        /// outward. A missing key throws, the exception is caught here, and "" is returned. Any
        /// found value is turned into text with ToString.
        /// </summary>
        public string GetResourceString(string eString)
        {
            string result = "";
            try
            {
                result = FindResource(eString).ToString();
            }
            catch (ResourceReferenceKeyNotFoundException)
            {
            }
            return (result);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without copying the password boxes into the model.
            this.Close();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
        }
    }

}   // end namespace
