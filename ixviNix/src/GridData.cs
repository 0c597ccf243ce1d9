using System;
using System.ComponentModel;

namespace ixviNix
{
    /// <summary>
    /// One custom property row. RawPropvalue is the entry picked in the row's combo box, PropVal
    /// the value it maps to ("Varies" on a configuration row).
    /// </summary>
    public class GridData : INotifyPropertyChanged
    {
        private string propName;
        public string PropName
        {
            get { return propName; }
            set { propName = value; NotifyPropertyChanged("PropName"); }
        }

        private string propVal;
        public string PropVal
        {
            get { return propVal; }
            set { propVal = value; NotifyPropertyChanged("PropVal"); }
        }

        private string rawPropvalue;
        public string RawPropvalue
        {
            get { return rawPropvalue; }
            set { rawPropvalue = value; NotifyPropertyChanged("RawPropvalue"); }
        }

        private bool isConfig;
        /// <summary>
        /// True when the property belongs to a configuration rather than to the whole document.
        /// </summary>
        public bool IsConfig
        {
            get { return isConfig; }
        }

        public GridData(string propName, string propVal, bool isConfig)
        {
            this.propName = propName;
            this.propVal = propVal;
            this.isConfig = isConfig;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
