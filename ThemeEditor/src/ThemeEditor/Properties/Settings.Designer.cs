namespace ThemeEditor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public double CompileDPI {
            get {
                return ((double)(this["CompileDPI"]));
            }
            set {
                this["CompileDPI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int MaxOpenToolbars {
            get {
                return ((int)(this["MaxOpenToolbars"]));
            }
            set {
                this["MaxOpenToolbars"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.1")]
        public double MinZoom {
            get {
                return ((double)(this["MinZoom"]));
            }
            set {
                this["MinZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public double MaxZoom {
            get {
                return ((double)(this["MaxZoom"]));
            }
            set {
                this["MaxZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.1")]
        public double ZoomStep {
            get {
                return ((double)(this["ZoomStep"]));
            }
            set {
                this["ZoomStep"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("default")]
        public string DefaultThemePath {
            get {
                return ((string)(this["DefaultThemePath"]));
            }
            set {
                this["DefaultThemePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DefaultEmptyLandscape")]
        public string DefaultEmptyLandscape {
            get {
                return ((string)(this["DefaultEmptyLandscape"]));
            }
            set {
                this["DefaultEmptyLandscape"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DefaultEmptyPortrait")]
        public string DefaultEmptyPortrait {
            get {
                return ((string)(this["DefaultEmptyPortrait"]));
            }
            set {
                this["DefaultEmptyPortrait"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("default\\image.png")]
        public string DefaultImagePath {
            get {
                return ((string)(this["DefaultImagePath"]));
            }
            set {
                this["DefaultImagePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double SnapDistance {
            get {
                return ((double)(this["SnapDistance"]));
            }
            set {
                this["SnapDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double SnapExtendLine {
            get {
                return ((double)(this["SnapExtendLine"]));
            }
            set {
                this["SnapExtendLine"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RestoreWindowPosition {
            get {
                return ((bool)(this["RestoreWindowPosition"]));
            }
            set {
                this["RestoreWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Utility.Wpf.WindowPosition MainWindowPosition {
            get {
                return ((global::Utility.Wpf.WindowPosition)(this["MainWindowPosition"]));
            }
            set {
                this["MainWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Utility.Wpf.WindowPosition ThemeBrowserWindowPosition {
            get {
                return ((global::Utility.Wpf.WindowPosition)(this["ThemeBrowserWindowPosition"]));
            }
            set {
                this["ThemeBrowserWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WarnOnDeleteFail {
            get {
                return ((bool)(this["WarnOnDeleteFail"]));
            }
            set {
                this["WarnOnDeleteFail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("75")]
        public int CompileQuality {
            get {
                return ((int)(this["CompileQuality"]));
            }
            set {
                this["CompileQuality"] = value;
            }
        }
    }
}
