/*
 * Shows a window for choosing custom property values in DataGridCustom, with its text localized
 * when it is built, in the same way as PlaceholderGrid. The constructor builds the XAML content,
 * makes a new myViewModel the DataContext and merges the language dictionary. CustomPropMap is
 * assigned from outside the window and maps a combo box item to the value written into the model.
 * When a combo selection changes, the handler finds the grid's current row and updates that row's
 * entry in Model.Entries. GetResourceString looks up localized text by key, and Window_Loaded
 * saves the rendered height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Globalization;

namespace ixviNix
{
	/// <summary>
	/// Interaction logic for WindowCustomProp.xaml
	/// </summary>

	public partial class WindowCustomProp : Window,INotifyPropertyChanged
    {
        protected static DependencyProperty InitialMinHeightProperty = DependencyProperty.Register("InitialMinHeight", typeof(double), typeof(WindowCustomProp));

        private myViewModel model_;

        /// <summary>
        /// Backing store for CustomPropMap; it is null until assigned.
        /// </summary>
        Dictionary<String, String> customPropMap_field;

        public event PropertyChangedEventHandler PropertyChanged;

        

        public WindowCustomProp()
		{
			InitializeComponent();
            model_ = new myViewModel();
            this.DataContext = this.Model;
			InitLang();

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

        public myViewModel Model
        {
            get { return model_;}
        }

        public Dictionary<String, String> CustomPropMap
        {

            get
            {
                return customPropMap_field;
            }
            set
            {
                // The comparison is by reference: only assigning a different dictionary instance
                // raises PropertyChanged, so adding or changing entries inside the current map
                // notifies no one.
                if (value != customPropMap_field)
                {
                    customPropMap_field = value;
                    NotifyPropertyChanged("CustomPropMap");
                }
            }
        }


        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        
        /// <summary>
        /// Takes the row from DataGridCustom.CurrentCell rather than from the sender, so the row it
        /// updates is whichever row the grid treats as current at that moment.
        /// </summary>
        private void combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            if (cmb != null)
            {
                // The as cast gives null when nothing is selected or the selected item is not a
                // string.
                string selItem = cmb.SelectedItem as string;
                string resVal = "";
                DataGridCellInfo cell = DataGridCustom.CurrentCell;
                // Checking against DependencyProperty.UnsetValue skips the update when the current
                // cell carries no item.
                if (cell.Item != DependencyProperty.UnsetValue  )
                {
                    GridData row = cell.Item as GridData;
                    if (row.IsConfig)
                        resVal = "Varies";
                    // The || short-circuits for config rows, so TryGetValue is skipped and resVal
                    // keeps "Varies". For other rows, CustomPropMap must already be assigned, and a
                    // cleared selection writes nothing.
                    if (row.IsConfig || (selItem != null && CustomPropMap.TryGetValue (selItem, out resVal)))
                    {
                        // IndexOf uses the row's equality to find its position in Model.Entries,
                        // and both fields are then set on that entry. Example: with the map
                        // {"Yes": "1"} and a non-config row, selecting "Yes" sets PropVal to "1"
                        // and RawPropvalue to "Yes". On a config row the same choice sets PropVal
                        // to "Varies" and RawPropvalue to "Yes".
                        int ind = Model.Entries.IndexOf(row);
                        Model.Entries[ind].PropVal = resVal;
                        Model.Entries[ind].RawPropvalue = selItem;
                    }
                }
            }
        }


		/// <summary>
		/// Uses the same language table as PlaceholderGrid.InitLang. It sets the thread's culture
		/// and UI culture, then merges lang/&lt;folder&gt;/resource.xaml into this window's
		/// resources. It returns false only if loading that dictionary throws. Unlisted languages,
		/// and Chinese cultures that are neither CHS nor CHT, keep english and en-US.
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

            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cul_string);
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

			return (true);
		}

        string _current_lang;

        /// <summary>
        /// FindResource searches this window's resources, including the merged language dictionary,
        /// then its ancestors and the application resources; the object it finds is turned into
        /// text with ToString. A missing key throws ResourceReferenceKeyNotFoundException, which is
        /// caught here, so the caller gets an empty string instead.
        /// </summary>
        public string GetResourceString(String eString)
        {
            String result = "";

            try
            {
                result = this.FindResource(eString).ToString();
            }
            catch (System.Windows.ResourceReferenceKeyNotFoundException res)
            {
                if (res != null)
                {
                    return "";
                }
                
            }

            return result;
        }
        private void DataGridCustom_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Stores the height after the first layout; later resizes leave InitialMinHeight
            // unchanged.
            InitialMinHeight = ActualHeight;
        }
    }
}
