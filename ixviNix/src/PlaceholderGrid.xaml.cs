/*
 * Shows a window whose data comes from its own new myViewModel and whose text is localized when it
 * is built. The constructor builds the XAML content, makes the model the DataContext, then calls
 * InitLang. InitLang picks a language folder and a culture from the current culture, sets both on
 * the calling thread and merges that folder's resource.xaml into the window's resources. When the
 * window loads, its rendered height is saved in InitialMinHeight, and OK only closes the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Threading;

namespace ixviNix
{
    /// <summary>
    /// Interaction logic for PlaceholderGrid.xaml
    /// </summary>
    public partial class PlaceholderGrid : Window ,INotifyPropertyChanged
    {
        /// <summary>
        /// Registered without metadata, so the value is 0.0 until Window_Loaded assigns the
        /// measured height.
        /// </summary>
        protected static DependencyProperty InitialMinHeightProperty = DependencyProperty.Register("InitialMinHeight", typeof(double), typeof(PlaceholderGrid));

        private myViewModel model_;

        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with the given name; with no handler attached the call does
		/// nothing.
		/// </summary>
		public void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

        public double InitialMinHeight
        {
            get
            {
                return (double)GetValue(InitialMinHeightProperty);
            }
            set
            {
                SetValue(InitialMinHeightProperty, value);
            }
        }
        public PlaceholderGrid()
        {
            InitializeComponent();
            model_ = new myViewModel();
            // Every PlaceholderGrid gets a separate myViewModel as its DataContext. InitLang runs
            // after InitializeComponent, so its merged dictionary is added to the Resources that
            // InitializeComponent has already set up.
            this.DataContext = this.Model;
            InitLang();
        }

        public myViewModel Model
        {
            get { return model_;}
        }

        string _current_lang;

        /// <summary>
        /// Returns false only if building or merging the language dictionary throws, and by then
        /// the thread culture has already been changed. Example: a culture with ISO name "deu" sets
        /// de-DE and loads lang/german/resource.xaml, while an unlisted language such as "nld"
        /// keeps en-US and lang/english.
        /// </summary>
        bool InitLang()
        {

            string cul_string = "en-US";
            _current_lang = "english";

            string lang = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;

            switch (lang)
            {
                case "jpn":
                    _current_lang = "japanese";
                    cul_string = "ja-JP";
                    break;
                case "fra":
                    _current_lang = "french";
                    cul_string = "fr-FR";
                    break;
                case "pol":
                    _current_lang = "polish";
                    cul_string = "pl-PL";
                    break;
                case "ces":
                    _current_lang = "czech";
                    cul_string = "cs-CZ";
                    break;
                case "deu":
                    _current_lang = "german";
                    cul_string = "de-DE";
                    break;
                case "spa":
                    _current_lang = "spanish";
                    cul_string = "es-ES";
                    break;
                case "ita":
                    _current_lang = "italian";
                    cul_string = "it-IT";
                    break;
                case "rus":
                    _current_lang = "russian";
                    cul_string = "ru-RU";
                    break;
                case "zho":

                    {
                        // A Chinese culture whose Windows name is neither CHS nor CHT matches
                        // neither branch, so it keeps the english and en-US defaults.
                        if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "CHS")
                        {
                            _current_lang = "chinese-simplified";
                            cul_string = "zh-CN";
                        }
                        else if (CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "CHT")
                        {
                            _current_lang = "chinese";
                            cul_string = "zh-TW";
                        }
                        break;
                    }
                case "kor":
                    _current_lang = "korean";
                    cul_string = "ko-KR";
                    break;
                case "por":
                    _current_lang = "portuguese-brazilian";
                    cul_string = "pt-BR";
                    break;
                case "tur":
                    _current_lang = "turkish";
                    cul_string = "tr-TR";
                    break;
            }

            // Both the formatting culture and the UI culture of the current thread are replaced,
            // so the change applies to all later code on this thread, not just to this window.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cul_string);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                System.Windows.ResourceDictionary resource = new System.Windows.ResourceDictionary();
                resource.Source = new Uri("pack://application:,,,/ixviNix;component/lang/" + _current_lang + "/resource.xaml");
                this.Resources.MergedDictionaries.Add(resource);

            }
            catch (System.Exception ex)
            {
                ex.ToString();
                return (false);
            }

            return true;
        }


        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight holds the laid-out height once the window has loaded, so
            // InitialMinHeight keeps the first rendered height and later resizes do not change it.
            InitialMinHeight = ActualHeight;
        }
    }
}
