/*
 * Keeps the application's key/value settings, read from RPPCFG.txt in the data directory as
 * Shift_JIS text, and exposes them as typed properties through one shared IConfig instance. The
 * first Get or Set loads the whole file into a dictionary, and every Set updates that cache and
 * also records the key in a pending-change map. When AutoSave is on, which is the default, each
 * Set immediately rewrites the file, keeping unrelated lines and trailing ';' comments, and the
 * pending map is cleared only after the rewrite succeeds. Typed properties convert through
 * integer, 0/1 boolean, enum-name and comma-list encodings, each with its own fallback for missing
 * keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.Nsips;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    /// <summary>
    /// Every property reads and writes through Get and Set, so the file on disk and the in-memory
    /// cache are keyed by the same raw strings; changing a key string changes which line in
    /// RPPCFG.txt is used.
    /// </summary>
    public class RPPCFG : IConfig, IUseDefaultTypeConverter
    {
        /// <summary>
        /// Creates an RPPCFG the first time it is read; the setter lets another IConfig
        /// implementation be substituted, and that instance is then returned instead.
        /// </summary>
        public static IConfig Instance {
            get {
                if (_Instance == null) {
                    _Instance = new RPPCFG();
                }
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }
        private static IConfig _Instance = null;

        /// <summary>
        /// Whole file contents after Load, keyed by trimmed key; null until the first Get, Set or
        /// explicit Load.
        /// </summary>
        private Dictionary<string, string> m_data;
        /// <summary>
        /// Keys set since the last successful Save, with their latest values; Save merges only
        /// these into the file, so keys that were only read are never rewritten.
        /// </summary>
        private Dictionary<string, string> changes = new Dictionary<string, string>();
        /// <summary>
        /// Returns null for a key absent from the file, which the typed getters below turn into
        /// their default values.
        /// </summary>
        public string Get(string key) {
            if (m_data == null)
            {
                Load();
            }
            if (m_data.ContainsKey(key))
            {
                return m_data[key];
            }
            return null;
        }

        /// <summary>
        /// The value lands in the cache at once, so a following Get sees it even when AutoSave is
        /// off or Save fails.
        /// </summary>
        public void Set(string key, string val) {
            if (m_data == null)
            {
                Load();
            }
            m_data[key] = val;
            changes[key] = val;
            if (autoSave) {
                Save();
            }
        }

        /// <summary>
        /// Stored as an integer where any non-zero number is true: "1" or "2" give true and "0"
        /// gives false, while a missing key or text such as "true" fails int.TryParse and yields
        /// defaultValue.
        /// </summary>
        private bool GetBool(string key, bool defaultValue = false)
        {
            int val;
            if (int.TryParse(Get(key), out val))
            {
                return val != 0;
            }
            return defaultValue;
        }

        private void SetBool(string key, bool val)
        {
            Set(key, val ? "1" : "0");
        }

        private int GetInt(string key)
        {
            return GetInt(key, 0);
        }
        /// <summary>
        /// Get returns null for a missing key and int.TryParse rejects null, so both an absent and
        /// a non-numeric value give defaultValue.
        /// </summary>
        private int GetInt(string key, int defaultValue)
        {
            int val;
            if (int.TryParse(Get(key), out val))
            {
                return val;
            }
            return defaultValue;
        }
        private void SetInt(string key, int val)
        {
            Set(key, val.ToString());
        }

        /// <summary>
        /// Re-reading replaces the cache wholesale but does not clear the pending changes, so
        /// values set before a reload are still written by the next Save. A missing file makes the
        /// StreamReader constructor throw, and Load lets that exception reach the caller.
        /// </summary>
        public void Load()
        {
            var data = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(Util.GetDataDirectory() + "RPPCFG.txt", Encoding.GetEncoding("Shift_JIS")))
            {
                while (!sr.EndOfStream)
                {
                    var cfgLine = sr.ReadLine();
                    // Lines without '=', such as blank lines or pure comment lines, are skipped
                    // entirely.
                    if (cfgLine.Contains("="))
                    {
                        // Splitting into at most two parts keeps any later '=' inside the value,
                        // e.g. "A = x=y" gives key "A" and value "x=y".
                        string[] cfgPair = cfgLine.Split(new[] { '=' }, 2);
                        var cfgKey = cfgPair[0];
                        var cfgVal = cfgPair[1];
                        // Everything from the first ';' on is treated as a comment, e.g. "YKKCODE
                        // = 123 ; note" reads as value "123"; a stored value therefore cannot
                        // itself contain ';'.
                        if (cfgVal.Contains(";"))
                        {
                            cfgVal = cfgVal.Split(new[] { ';' }, 2)[0];
                        }
                        // A key repeated on a later line overwrites the earlier one.
                        data[cfgKey.Trim()] = cfgVal.Trim();
                    }
                }
            }
            // Assigned only after the whole file is read, so an exception mid-read leaves the
            // previous cache in place.
            m_data = data;
        }

        /// <summary>
        /// Copies the file line by line into a temporary file, replacing the value part of lines
        /// whose key has a pending change, appends pending keys that had no line, and then swaps
        /// the temporary file in with File.Replace, keeping the previous contents as a .bak copy.
        /// </summary>
        private void Save()
        {
            // File.Replace requires the destination to exist, so an empty file is created on the
            // first save.
            if (!File.Exists(Util.GetDataDirectory() + "RPPCFG.txt"))
            using (File.Create(Util.GetDataDirectory() + "RPPCFG.txt"))
            {
            }
            try
            {
                // Works on a copy so matched keys can be removed as they are written, while
                // changes itself stays intact until the swap succeeds.
                var pending = new Dictionary<string, string>(changes);
                using (var input = new StreamReader(Util.GetDataDirectory() + "RPPCFG.txt", Encoding.GetEncoding("Shift_JIS")))
                {
                    using (var output = new StreamWriter(Util.GetDataDirectory() + "RPPCFG.Instance.new", false, Encoding.GetEncoding("Shift_JIS")))
                    {
                        while (!input.EndOfStream)
                        {
                            var lineIn = input.ReadLine();
                            // The key must start at the very first character and end at whitespace
                            // or '='; an indented key line does not match, is copied unchanged,
                            // and its new value is appended at the end instead.
                            var match = Regex.Match(lineIn, @"^(\S+)\s*\=");
                            if (!match.Success || !pending.ContainsKey(match.Groups[1].Value))
                            {
                                output.WriteLine(lineIn);
                            }
                            else
                            {
                                string key = match.Groups[1].Value;
                                string val = pending[key];
                                string comment = "";
                                // Keeps the trailing comment with its leading spaces, e.g.
                                // "YKKCODE = 111 ; note" with a pending "222" becomes "YKKCODE =
                                // 222 ; note".
                                match = Regex.Match(lineIn, @"(\s*;.*)$");
                                if (match.Success)
                                {
                                    comment = match.Groups[1].Value;
                                }
                                lineIn = key + " = " + val + comment;
                                output.WriteLine(lineIn);
                                // Removing the key means only the first matching line is
                                // rewritten; a later line with the same key is copied as it was.
                                pending.Remove(key);
                            }
                        }
                        // Keys that never appeared in the file are added at the end in the "key =
                        // value" form.
                        foreach (var pair in pending)
                        {
                            output.WriteLine(pair.Key + " = " + pair.Value);
                        }
                    }
                }
                // The pending changes are discarded only after this swap succeeds; on failure they
                // remain and are written again by the next Save.
                File.Replace(Util.GetDataDirectory() + "RPPCFG.Instance.new", Util.GetDataDirectory() + "RPPCFG.txt", Util.GetDataDirectory() + "RPPCFG.Instance.bak");
                changes.Clear();
            }
            catch (SystemException e)
            {
                // I/O and access errors are shown to the user instead of being thrown, so a
                // failing Set still returns normally with the cache already updated.
                RPPMessageBox.Show(string.Format("RPPCFG.txtへの設定データ保存に失敗しました\r\n\r\n{0}", e.Message), "RPPCFG.txt保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public string KENcode
        {
            get { return Get("KENcode"); }
        }

        /// <summary>
        /// Shares the KENcode key with the string property above, stored as the enum's integer
        /// value; a missing or non-numeric entry casts 0 to 都道府県コード.
        /// </summary>
        public 都道府県コード 都道府県
        {
            get { return (都道府県コード)GetInt("KENcode"); }
            set { SetInt("KENcode", (int)value); }
        }

        public string YkkCode
        {
            get { return Get("YKKCODE"); }
            set { Set("YKKCODE", value); }
        }

        public string Password
        {
            get { return Get("PASSWORD"); }
            set { Set("PASSWORD", value); }
        }

        public bool EnableBackup
        {
            get { return GetBool("ENABLE_BACKUP", false); }
            set { SetBool("ENABLE_BACKUP", value); }
        }

        public bool HisFlag
        {
            get { return GetBool("HISFLAG", false); }
            set { SetBool("HISFLAG", value); }
        }

        /// <summary>
        /// When this key is absent the value falls back to HisFlag, so the HISFLAG setting decides
        /// it until this key is written.
        /// </summary>
        public bool 新規受付調剤管理料
        {
            get { return GetBool("新規受付調剤管理料", HisFlag); }
            set { SetBool("新規受付調剤管理料", value); }
        }

        public int BasMode
        {
            get { return GetInt("BASMODE"); }
            set { SetInt("BASMODE", value); }
        }

        public int BasModeH28
        {
            get { return GetInt("BASMODEH28"); }
            set { SetInt("BASMODEH28", value); }
        }

        public int BasModeH30
        {
            get { return GetInt("BASMODEH30"); }
            set { SetInt("BASMODEH30", value); }
        }

        public int YkkMode
        {
            get { return GetInt("YKKMODE"); }
            set { SetInt("YKKMODE", value); }
        }

        public int YkkModeH28
        {
            get { return GetInt("YKKMODEH28"); }
            set { SetInt("YKKMODEH28", value); }
        }

        public int YkkModeH30
        {
            get { return GetInt("YKKMODEH30"); }
            set { SetInt("YKKMODEH30", value); }
        }

        public bool かかりつけ機能業務未実施減算
        {
            get { return GetBool("かかりつけ機能業務未実施減算", false); }
            set { SetBool("かかりつけ機能業務未実施減算", value); }
        }

        public bool 薬剤服用歴管理料の特例
        {
            get { return GetBool("薬剤服用歴管理料の特例", false); }
            set { SetBool("薬剤服用歴管理料の特例", value); }
        }

        public bool 連携強化加算
        {
            get { return GetBool("連携強化加算", false); }
            set { SetBool("連携強化加算", value); }
        }

        public Enums.加算料計算Types KasanType
        {
            get { return (Enums.加算料計算Types)GetInt("KASANTYPE"); }
            set { SetInt("KASANTYPE", (int)value); }
        }

        public int SameTimeCalcMode
        {
            get { return GetInt("SAMETIMECALCMODE"); }
            set { SetInt("SAMETIMECALCMODE", value); }
        }

        public string 郵便番号
        {
            get { return Get("郵便番号"); }
            set { Set("郵便番号", value); }
        }

        public string Jusho
        {
            get { return Get("JUSHO"); }
            set { Set("JUSHO", value); }
        }

        public string YkkName
        {
            get { return Get("YKKNAME"); }
            set { Set("YKKNAME", value); }
        }

        public string Name
        {
            get { return Get("NAME"); }
            set { Set("NAME", value); }
        }

        public string Mayaku 
        {
            get { return Get("MAYAKU"); }
            set { Set("MAYAKU", value); }
        }

        public string YTel
        {
            get { return Get("YTEL"); }
            set { Set("YTEL", value); }
        }

        public string YFax
        {
            get { return Get("YFAX"); }
            set { Set("YFAX", value); }
        }

        /// <summary>
        /// An explicit BACKUP_CONFIGURED of 1 wins; otherwise the backup counts as configured only
        /// when BACKUP_FOLDER is non-empty and that directory exists at the moment of the call, so
        /// the result can change as folders appear or disappear. Setting false does not override an
        /// existing folder.
        /// </summary>
        public bool IsBackupConfigured
        {
            get { 
                if (GetBool("BACKUP_CONFIGURED", false))
                {
                    return true;
                }
                string backupFolder = BackupFolder;
                if (string.IsNullOrEmpty(backupFolder))
                {
                    return false;
                }
                if (Directory.Exists(backupFolder))
                {
                    return true;
                }
                return false;
            }
            set { SetBool("BACKUP_CONFIGURED", value); }
        }

        public string BackupFolder
        {
            get { return Get("BACKUP_FOLDER"); }
            set { Set("BACKUP_FOLDER", value); }
        }

        public bool 資格確認_顔認証使用
        {
            get { return GetBool("資格確認_顔認証使用", false); }
            set { SetBool("資格確認_顔認証使用", value); }
        }

        /// <summary>
        /// 顔認証有効時に、結果出力先を返す。
        /// </summary>
        public string 資格確認_顔認証結果Folder
        {
            // Returns an empty string rather than null while 資格確認_顔認証使用 is off, whatever is
            // stored.
            get
            {
                if (!資格確認_顔認証使用)
                {
                    return "";
                }
                return Get("資格確認_顔認証結果Folder");
            }
            set
            {
                Set("資格確認_顔認証結果Folder", value);
            }
        }

        /// <summary>
        /// 顔認証有効・無効を問わず、結果出力先を返す。
        /// </summary>
        public string 資格確認_顔認証結果FolderRaw
        {
            get { return Get("資格確認_顔認証結果Folder"); }
        }

        public bool 資格確認_顔認証結果自動読み込み
        {
            get { return GetBool("資格確認_顔認証結果自動読み込み", true); }
            set { SetBool("資格確認_顔認証結果自動読み込み", value); }
        }

        public bool 資格確認_連携使用
        {
            get { return GetBool("資格確認_連携使用", false); }
            set { SetBool("資格確認_連携使用", value); }
        }

        /// <summary>
        /// 連携方式有効時に、要求出力先を返す。
        /// </summary>
        public string 資格確認_連携要求Folder
        {
            get
            {
                // Same gating as the face-recognition folder: an empty string while 資格確認_連携使用 is
                // off.
                if (!資格確認_連携使用)
                {
                    return "";
                }
                return Get("資格確認_連携要求Folder");
            }
            set
            {
                Set("資格確認_連携要求Folder", value);
            }
        }

        /// <summary>
        /// 連携方式有効・無効を問わず、要求出力先を返す。
        /// </summary>
        public string 資格確認_連携要求FolderRaw
        {
            get { return Get("資格確認_連携要求Folder"); }
        }

        /// <summary>
        /// 連携方式有効時に、結果出力先を返す。
        /// </summary>
        public string 資格確認_連携結果Folder
        {
            get
            {
                if (!資格確認_連携使用)
                {
                    return "";
                }
                return Get("資格確認_連携結果Folder");
            }
            set
            {
                Set("資格確認_連携結果Folder", value);
            }
        }

        /// <summary>
        /// 連携方式有効・無効を問わず、結果出力先を返す。
        /// </summary>
        public string 資格確認_連携結果FolderRaw
        {
            get { return Get("資格確認_連携結果Folder"); }
        }

        public string 資格確認_LastRequestCode
        {
            get { return Get("資格確認_LastRequestCode"); }
            set { Set("資格確認_LastRequestCode", value); }
        }

        public string FontSize
        {
            get { return Get("FONTSIZE"); }
            set { Set("FONTSIZE", value); }
        }

        public string WindowSetting
        {
            get { return Get("WINDOWSETTING"); }
            set { Set("WINDOWSETTING", value); }
        }

        /// <summary>
        /// Parses the stored text with Enum.Parse, which accepts either a member name or a numeric
        /// string; a missing key passes null, whose ArgumentNullException is an ArgumentException
        /// and is caught here, so absent and unrecognized names both give default_value. A number
        /// outside the enum's members still parses and is returned as is.
        /// </summary>
        private T GetEnum<T>(string key, T default_value)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), Get(key));
            }
            catch (ArgumentException)
            {
                return default_value;
            }
        }

        public 印刷日付種別Types DateTypeBk
        {
            get { return GetEnum("DATE_TYPE_BK", 印刷日付種別Types.調剤日); }
            set { Set("DATE_TYPE_BK", value.ToString()); }
        }

        public 印刷日付種別Types DateTypeDk
        {
            get { return GetEnum("DATE_TYPE_DK", 印刷日付種別Types.調剤日); }
            set { Set("DATE_TYPE_DK", value.ToString()); }
        }

        public 印刷日付種別Types DateTypeMone
        {
            get { return GetEnum("DATE_TYPE_MONE", 印刷日付種別Types.調剤日); }
            set { Set("DATE_TYPE_MONE", value.ToString()); }
        }

        public 印刷日付種別Types DateTypeDetMon
        {
            get { return GetEnum("DATE_TYPE_DET_MON", 印刷日付種別Types.調剤日); }
            set { Set("DATE_TYPE_DET_MON", value.ToString()); }
        }

        public 印刷日付種別Types DateTypeMed
        {
            get { return GetEnum("DATE_TYPE_MED", 印刷日付種別Types.調剤日); }
            set { Set("DATE_TYPE_MED", value.ToString()); }
        }

        public お薬手帳配置Types LayoutTypeMed
        {
            get { return GetEnum("LAYOUT_TYPE_MED", お薬手帳配置Types.用紙の高さ); }
            set { Set("LAYOUT_TYPE_MED", value.ToString()); }
        }

        public int LptAiti
        {
            get { return GetInt("LPTAITI"); }
        }

        public int BackupCount
        {
            // Defaults to 7 when unset or non-numeric.
            get { return GetInt("BACKUP_COUNT", 7); }
            set { SetInt("BACKUP_COUNT", value); }
        }

        public bool FullSidou
        {
            // Outside academic mode (Util.IsAcademic false) this is always true; only in academic
            // mode does the stored FULL_SIDOU decide, while the setter stores the flag in either
            // mode.
            get { return !Util.IsAcademic || GetBool("FULL_SIDOU", false); }
            set { SetBool("FULL_SIDOU", value); }
        }

        public string ReaderDevice
        {
            get { return Get("READER_DEVICE"); }
            set { Set("READER_DEVICE", value); }
        }

        public bool 薬歴を調基1以外で算定
        {
            get { return GetBool("薬歴を調基1以外で算定", false); }
            set { SetBool("薬歴を調基1以外で算定", value); }
        }

        public int 情報レベル
        {
            // Defaults to 3 when unset or non-numeric.
            get { return GetInt("情報レベル", 3); }
            set { SetInt("情報レベル", value); }
        }

        public bool 調剤感染症対策実施加算
        {
            get { return GetBool("調剤感染症対策実施加算", false); }
            set { SetBool("調剤感染症対策実施加算", value); }
        }

        /// <summary>
        /// 調剤録取込時に、資格確認結果を反映するとき反映しない患者IDのセット
        /// </summary>
        public ISet<string> 資格確認反映除外
        {
            // Stored as one comma-joined string of patient IDs, so duplicates collapse and an ID
            // containing ',' would be split apart. A fresh set is built on each read, so modifying
            // the returned set changes nothing until it is assigned back.
            get {
                var value = Get("資格確認反映除外");
                if (value == null)
                {
                    return new HashSet<string>();
                }
                return new HashSet<string>(value.Split(','));
            }
            set {
                Set("資格確認反映除外", string.Join(",", value));
            }
        }
        public bool IsNsipsEnabled
        {
            get {
                return GetBool("IsNsipsEnabled");
            }
            set
            {
                SetBool("IsNsipsEnabled", value);
            }
        }

        public string NsipsFolder
        {
            get { return Get("NsipsFolder"); }
            set { Set("NsipsFolder", value); }
        }

        public NsipsEncodeMode NsipsEncoding
        {
            get { return (NsipsEncodeMode)GetInt("NsipsEncoding");  }
            set { SetInt("NsipsEncoding", (int)value); }
        }

        /// <summary>
        /// Snapshot of the two indexed keys for one target taken at construction; changing
        /// IsEnabled or Name afterwards alters only this object, and persisting needs the list
        /// passed to the NsipsTargets setter.
        /// </summary>
        class NsipsTarget : INsipsTarget
        {
            private readonly RPPCFG outer;
            public NsipsTarget(RPPCFG outer, int index)
            {
                this.outer = outer;
                Index = index;
                IsEnabled = outer.GetBool(string.Format("NsipsTargetIsEnabled{0}", index));
                Name = outer.Get(string.Format("NsipsTargetName{0}", index));
            }

            public int Index { get; }
            public bool IsEnabled { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Targets are stored as NsipsTargetCount plus keys suffixed by a zero-based position, e.g.
        /// NsipsTargetName0 and NsipsTargetIsEnabled0.
        /// </summary>
        public IEnumerable<INsipsTarget> NsipsTargets
        {
            get {
                // The getter is a lazy iterator, so the count and keys are read afresh on each
                // enumeration, not when the property is accessed.
                int count = GetInt("NsipsTargetCount");
                for (int i = 0; i < count; i++)
                {
                    yield return new NsipsTarget(this, i);
                }
            }
            set
            {
                // value is enumerated twice, once for Count and once for the loop, and positions
                // are reassigned in order, ignoring each target's own Index. Keys for positions
                // beyond the new count stay in the file but are no longer read. With AutoSave on,
                // each of these Set calls rewrites the file.
                SetInt("NsipsTargetCount", value.Count());
                int i = 0;
                foreach (var target in value)
                {
                    SetBool(string.Format("NsipsTargetIsEnabled{0}", i), target.IsEnabled);
                    Set(string.Format("NsipsTargetName{0}", i), target.Name);
                    i++;
                }
            }
        }

        public string LastNsipsCode
        {
            get { return Get("LastNsipsCode"); }
            set { Set("LastNsipsCode", value); }
        }

        /// <summary>
        /// The setter stores the integer and the getter still reads it back, because Enum.Parse
        /// accepts numeric strings; an unset key gives Any.
        /// </summary>
        public Nsips一包化区分 Nsips一包化方向
        {
            get { return GetEnum("Nsips一包化方向", Nsips一包化区分.Any); }
            set { SetInt("Nsips一包化方向", (int)value); }
        }

        /// <summary>
        /// Turning this off lets several Set calls accumulate in the pending changes; turning it
        /// back on writes them all in one Save.
        /// </summary>
        public bool AutoSave
        {
            get { return autoSave; }
            set { autoSave = value; if (autoSave) Save(); }
        }
        private bool autoSave = true;

        /// <summary>
        /// Reads config.xml from the data directory on every access and checks the module license
        /// for the current prefecture and YkkCode; nothing is cached.
        /// </summary>
        public bool IsEPrescriptionEnabled
        {
            get
            {
                var info = new C会費納入情報();
                info.Load(Util.GetDataDirectory() + "config.xml");
                return info.HasModuleLicense(都道府県, YkkCode);
            }
        }

        /// <summary>
        /// Licensed installations get a fixed organization code; others get one formed from the
        /// prefecture and YkkCode.
        /// </summary>
        public string ModuleOrganization
        {
            get
            {
                var info = new C会費納入情報();
                info.Load(Util.GetDataDirectory() + "config.xml");
                if (info.HasModuleLicense(都道府県, YkkCode))
                {
                    return "724024366";
                }
                // Two-digit prefecture, a literal 4, then YkkCode: prefecture 1 with YkkCode
                // "7654321" gives "0147654321".
                return string.Format("{0:00}4{1}", ((int)都道府県), YkkCode);
            }
        }
    }
}
