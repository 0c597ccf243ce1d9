using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using ThemeEditor;
using System.Windows;

namespace ThemeDataModel
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute("MasterTheme", Namespace = "", IsNullable = false)]
    public class MasterTheme : INotifyPropertyChanged
    {
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("theme", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<Theme> themes;

        public MasterTheme()
        {
            this.IndpendantViewCount = 0;
            Theme.MasterTheme = this;
        }

        public void updateIndependantViewCount()
        {
            int independantViewCount = 0;
            foreach(Theme theme in this.themes)
            {
                foreach(ModelArea area in theme.model_areas)
                {
                    if(area.TypeModelArea == viewPortType.INDEPENDENT_VIEWPORT)
                    {
                        independantViewCount++;
                    }
                }
            }
            this.IndpendantViewCount = independantViewCount;
        }

        public int IndpendantViewCount
        {
            get;
            set;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
