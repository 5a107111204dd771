namespace RPPMAN.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("141")]
        public int 患者一覧Split1Distance {
            get {
                return ((int)(this["患者一覧Split1Distance"]));
            }
            set {
                this["患者一覧Split1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("79")]
        public int 受付一覧Split1Distance {
            get {
                return ((int)(this["受付一覧Split1Distance"]));
            }
            set {
                this["受付一覧Split1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int 受付編集Split1Distance {
            get {
                return ((int)(this["受付編集Split1Distance"]));
            }
            set {
                this["受付編集Split1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("236")]
        public int 処方せんSplit1Distance {
            get {
                return ((int)(this["処方せんSplit1Distance"]));
            }
            set {
                this["処方せんSplit1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("266")]
        public int 処方せんSplit2Distance {
            get {
                return ((int)(this["処方せんSplit2Distance"]));
            }
            set {
                this["処方せんSplit2Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("266")]
        public int 処方せんSplit3Distance {
            get {
                return ((int)(this["処方せんSplit3Distance"]));
            }
            set {
                this["処方せんSplit3Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("624, 485")]
        public global::System.Drawing.Size 処方せんClientSize {
            get {
                return ((global::System.Drawing.Size)(this["処方せんClientSize"]));
            }
            set {
                this["処方せんClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("148")]
        public int CALCCSVSplit1Distance {
            get {
                return ((int)(this["CALCCSVSplit1Distance"]));
            }
            set {
                this["CALCCSVSplit1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("258")]
        public int CALCCSVSplit2Distance {
            get {
                return ((int)(this["CALCCSVSplit2Distance"]));
            }
            set {
                this["CALCCSVSplit2Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("155")]
        public int CALCCSVSplit3Distance {
            get {
                return ((int)(this["CALCCSVSplit3Distance"]));
            }
            set {
                this["CALCCSVSplit3Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("365")]
        public int 調剤報酬明細Split1Distance {
            get {
                return ((int)(this["調剤報酬明細Split1Distance"]));
            }
            set {
                this["調剤報酬明細Split1Distance"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2026-06-30")]
        public global::System.DateTime 使用期限 {
            get {
                return ((global::System.DateTime)(this["使用期限"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAcademic {
            get {
                return ((bool)(this["IsAcademic"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("86")]
        public int 介護一覧Split1Distance {
            get {
                return ((int)(this["介護一覧Split1Distance"]));
            }
            set {
                this["介護一覧Split1Distance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingUpgraded {
            get {
                return ((bool)(this["SettingUpgraded"]));
            }
            set {
                this["SettingUpgraded"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\recept.mdb")]
        public string ReceptConnectionString {
            get {
                return ((string)(this["ReceptConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\recept_master.mdb")]
        public string ReceptMasterConnectionString {
            get {
                return ((string)(this["ReceptMasterConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://shinryohoshu.mhlw.go.jp/shinryohoshu/kaitei/doKaiteiR06/")]
        public string MasterBaseUrl {
            get {
                return ((string)(this["MasterBaseUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://shinryohoshu.mhlw.go.jp/shinryohoshu/kaitei/doKaiteiR07/")]
        public string MasterYakBaseUrl {
            get {
                return ((string)(this["MasterYakBaseUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.ssk.or.jp/smph/seikyushiharai/tensuhyo/kihonmasta/r06/kihonmasta_04.html")]
        public string RevisionsBaseUrl {
            get {
                return ((string)(this["RevisionsBaseUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://downloads.example/down")]
        public string PhotoBaseUrl1 {
            get {
                return ((string)(this["PhotoBaseUrl1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://downloads.example/gazou")]
        public string PhotoBaseUrl2 {
            get {
                return ((string)(this["PhotoBaseUrl2"]));
            }
        }
    }
}
