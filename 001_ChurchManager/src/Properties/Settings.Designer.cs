namespace ChurchManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0." +
        "0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("character set=UTF8;server type=1;initial catalog=C:\\Development\\vs2010Projects\\Ch" +
            "urch_Solution\\ChurchManager\\fdb\\FBUCMSDATA.FDB;user id=sysdba;password=masterkey" +
            ";data source=localhost")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConnectionString {
            get {
                return ((string)(this["ConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("initial catalog=C:\\Development\\vs2010Projects\\Church_Solution_Lite\\ChurchManager" +
            "\\fdb\\FBUCMSDATA.FDB;data source=localhost;user id=sysdba;password=masterkey;serv" +
            "er type=1")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConnectionString1 {
            get {
                return ((string)(this["ConnectionString1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("character set=UTF8;user id=sysdba;server type=1;initial catalog=C:\\Development\\vs" +
            "2010Projects\\Church_Solution_Lite_Net\\ChurchManager\\fdb\\FBLOCALDATA.FDB;passwo" +
            "rd=masterkey;data source=localhost")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConnectionString2 {
            get {
                return ((string)(this["ConnectionString2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("initial catalog=C:\\Development\\vs2010Projects_CMS\\Church_Solution_Lite_Net\\ChurchM" +
            "anager\\fdb\\FBUCMSDATA_X_DEV.FDB;data source=localhost;user id=sysdba;password=ma" +
            "sterkey;server type=1")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConnectionString3 {
            get {
                return ((string)(this["ConnectionString3"]));
            }
        }
    }
}
