/*
 * Holds one ReceptFileModel per 審査支払機関コード value and moves them between memory and disk. The models
 * come from Load, from CalcModelSet through the ModelSetForCalc constructors, or from a single
 * I調剤報酬明細. Save writes each model as a Shift_JIS text file, a hidden XML sidecar of per-receipt
 * 関連データ, and, when any receipt qualifies, a filtered file under a 再請求 folder. Load reads the text
 * files back, and LoadInfo then reattaches the sidecar data by レセプト番号. Every path derives from the
 * month and the destination, and folders are created on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Records
{
    public class ReceptFileSet
    {
        /// <summary>
        /// These events are raised only during Load: the destination being read, the line count,
        /// and a progress value every 100 lines.
        /// </summary>
        public event Action<string> SetStatusText;
        public event Action<int> SetProgressValue;
        public event Action<int> SetProgressMax;
        private readonly DateTime m_month;
        /// <summary>
        /// Save, SaveInfo, SaveRebill and LoadInfo walk every enum value and iterate this[value],
        /// so each value needs a model assigned first.
        /// </summary>
        private readonly Dictionary<審査支払機関コード, ReceptFileModel> m_resultmap = new Dictionary<審査支払機関コード, ReceptFileModel>();

        public ReceptFileSet(DateTime month)
        {
            this.m_month = month;
        }

        public DateTime Month { get { return m_month; } }

        internal ReceptFileSet(ModelSetForCalc modelset, DateTime target_month, ProgressCallbackFunc callback)
            : this(target_month)
        {
            CalcModelSet(modelset, callback);
        }

        /// <summary>
        /// Public entry point with no progress callback; null goes on to BuildRecords.
        /// </summary>
        public ReceptFileSet(ModelSetForCalc modelset, DateTime target_month) :this(modelset, target_month, null)
        {
        }

        /// <summary>
        /// The getter returns null for a destination never assigned, because TryGetValue leaves the
        /// out value at its default.
        /// </summary>
        public ReceptFileModel this[審査支払機関コード 提出先]
        {
            set { m_resultmap[提出先] = value; }
            get
            {
                ReceptFileModel ret;
                this.m_resultmap.TryGetValue(提出先, out ret);
                return ret;
            }
        }

        /// <summary>
        /// Overwrites the main file of each destination, then rewrites the sidecar and rebill
        /// files. The 0x1A byte goes through a second stream opened in Append mode after the writer
        /// is disposed, so it lands after all flushed lines and their final CR+LF.
        /// </summary>
        public void Save()
        {
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                using (System.IO.StreamWriter sw =
                    new System.IO.StreamWriter(GetFileName(提出先), false, System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    sw.NewLine = "\r\n"; // レコードの区切りはどの環境でもCR+LF
                    foreach (ReceptRecord record in this[提出先])
                    {
                        sw.WriteLine(record.ToString());
                    }
                }

                using (System.IO.FileStream fsAppend = new FileStream(
                    GetFileName(提出先), FileMode.Append))
                {
                    fsAppend.WriteByte(0x1A);
                }
            }
            this.SaveInfo();
            this.SaveRebill();
        }

        /// <summary>
        /// For each common record, copies its レセプト番号 into 関連データ (creating an empty one when
        /// absent), so LoadInfo can match entries back. Every common record therefore gets an
        /// entry, even one with no data.
        /// </summary>
        private void SaveInfo()
        {
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                List<Cレセプト共通Record.C関連データ> list = new List<Cレセプト共通Record.C関連データ>();
                foreach (IReceptRecord record in this[提出先])
                {
                    var cレセ = record as Cレセプト共通Record;
                    if (cレセ != null)
                    {
                        if (cレセ.関連データ == null)
                        {
                            cレセ.関連データ = new Cレセプト共通Record.C関連データ();
                        }
                        cレセ.関連データ.レセプト番号 = cレセ.レセプト番号;
                        list.Add(cレセ.関連データ);
                    }
                }

                XmlSerializer xs = new XmlSerializer(typeof(List<Cレセプト共通Record.C関連データ>));
                String file = GetInfoFileName(提出先);
                // Deleting first lets FileMode.Create succeed, because Windows refuses to recreate
                // a file that still has the Hidden attribute set on the previous save; Delete does
                // nothing when the file is absent.
                System.IO.File.Delete(file);
                using (System.IO.FileStream fs = new System.IO.FileStream(file, FileMode.Create))
                {
                    xs.Serialize(fs, list);
                }
                // Hidden is OR-ed into the existing attributes instead of replacing them.
                var at = System.IO.File.GetAttributes(file);
                at |= System.IO.FileAttributes.Hidden;
                System.IO.File.SetAttributes(file, at);
            }
        }

        /// <summary>
        /// A rebill file is written only when a common record survives filtering and
        /// RecalcNumberAndTotal. Otherwise no file is written, and any earlier rebill file stays on
        /// disk.
        /// </summary>
        public void SaveRebill()
        {
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                IEnumerable<IReceptRecord> records = GetRebillReceptRecords(提出先);
                records = ReceptRecord.RecalcNumberAndTotal(records);
                if (records.OfType<Iレセプト共通Record>().Any())
                {
                    using (System.IO.StreamWriter sw =
                        new System.IO.StreamWriter(GetRebillFileName(提出先), false, System.Text.Encoding.GetEncoding("Shift_JIS")))
                    {
                        sw.NewLine = "\r\n"; // レコードの区切りはどの環境でもCR+LF
                        foreach (ReceptRecord record in records)
                        {
                            sw.WriteLine(record.ToString());
                        }
                    }

                    using (System.IO.FileStream fsAppend = new FileStream(
                        GetRebillFileName(提出先), FileMode.Append))
                    {
                        fsAppend.WriteByte(0x1A);
                    }
                }
            }
        }

        /// <summary>
        /// Lazy filter that passes I薬局情報Record and I調剤報酬請求書Record records through and keeps only
        /// receipt groups containing an I履歴管理情報Record. A group starts at a common record and
        /// collects the records after it in buf. It is yielded when the next common or 請求書 record
        /// arrives, and only if hasHistory is set. Example: 薬局, R1, A, R2, H, B, 請求書 yields 薬局, R2,
        /// H, B, 請求書. A group after the last common record is yielded only if a 請求書 record follows
        /// it.
        /// </summary>
        private IEnumerable<IReceptRecord> GetRebillReceptRecords(審査支払機関コード 提出先)
        {
            List<IReceptRecord> buf = new List<IReceptRecord>();
            var hasHistory = false;
            foreach (IReceptRecord record in this[提出先])
            {
                //薬局情報レコードはそのまま出力
                if (record is I薬局情報Record)
                {
                    yield return record;
                    continue;
                }
                //調剤報酬明細書レコードは履歴があれば履歴の次、なければそのまま出力
                if (record is I調剤報酬請求書Record)
                {
                    if (hasHistory)
                    {
                        foreach (var r in buf) { yield return r; }
                    }
                    yield return record;
                    continue;
                }
                //レセプト共通レコードの出力
                if (record is Iレセプト共通Record)
                {
                    if (hasHistory)
                    {
                        foreach (var r in buf) { yield return r; }
                    }
                    // The reset starts a new group; the common record then falls through to
                    // buf.Add as that group's first entry.
                    hasHistory = false;
                    buf.Clear();
                }
                //履歴管理情報レコードをキャッシュ
                if (record is I履歴管理情報Record)
                {
                    hasHistory = true;
                }
                // Every record not handled above is buffered, including the common and history
                // records themselves.
                buf.Add(record);
            }
        }

        /// <summary>
        /// Builds a fresh model for each destination. A missing file gives an empty model rather
        /// than an unset key, so later saves can still iterate it.
        /// </summary>
        public void Load()
        {
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                OnSetStatusText(string.Format("{0}レコード読み込み中", 提出先));
                List<String> list = new List<String>();
                string fn = GetFileName(提出先);
                if (System.IO.File.Exists(fn))
                {
                    using (System.IO.StreamReader streamReader = new System.IO.StreamReader(
                        fn, System.Text.Encoding.GetEncoding("Shift_JIS")))
                    {
                        while (streamReader.EndOfStream == false)
                        {
                            list.Add(streamReader.ReadLine());
                        }
                    }
                }

                ReceptFileModel model = new ReceptFileModel();
                OnSetProgressMax(list.Count);
                int record_count = 0;
                foreach (String text in list)
                {
                    // Lines for which Build returns null are dropped but still counted for
                    // progress.
                    ReceptRecord record = ReceptRecord.Build(text);
                    if (record != null)
                    {
                        model.Add(record);
                    }

                    record_count++;
                    // Progress is reported only on multiples of 100, so 250 lines report 100 and
                    // 200, never 250.
                    if (record_count % 100 == 0)
                    {
                        OnSetProgressValue(record_count);
                    }
                }
                this[提出先] = model;
            }
            // Must run after every model is loaded, because it attaches sidecar data to the
            // records just built.
            LoadInfo();
        }

        private void LoadInfo()
        {
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                String file = GetInfoFileName(提出先);

                if (System.IO.File.Exists(file))
                {
                    // A repeated レセプト番号 keeps the last entry. Common records with no match keep
                    // whatever 関連データ they already had.
                    List<Cレセプト共通Record.C関連データ> list = Cレセプト共通Record.C関連データ.Load(file);
                    Dictionary<int, Cレセプト共通Record.C関連データ> dic = new Dictionary<int, Cレセプト共通Record.C関連データ>();
                    foreach (var item in list)
                    {
                        dic[item.レセプト番号] = item;
                    }
                    foreach (IReceptRecord record in this[提出先])
                    {
                        var cレセ = record as Cレセプト共通Record;
                        if ((cレセ != null) && (dic.ContainsKey(cレセ.レセプト番号)))
                        {
                            cレセ.関連データ = dic[cレセ.レセプト番号];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for DateTime.MinValue, the month the single-明細 constructor uses. Otherwise
        /// it requires the main file of every destination except その他. GetFileName creates the
        /// folders as it goes, so this check can leave empty directories.
        /// </summary>
        internal static bool IsFileExists(DateTime month)
        {
            if (month == DateTime.MinValue)
            {
                return false;
            }
            foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
            {
                if (提出先 == 審査支払機関コード.その他)
                {
                    continue;
                }
                if (System.IO.File.Exists(GetFileName(month, 提出先)) == false)
                {
                    return false;
                }
            }
            return true;
        }

        private String GetFileName(審査支払機関コード 提出先)
        {
            return GetFileName(m_month, 提出先);
        }

        private String GetRebillFileName(審査支払機関コード 提出先)
        {
            return GetRebillFileName(m_month, 提出先);
        }

        private static String GetFileName(DateTime month, 審査支払機関コード 提出先)
        {
            var dname = GetDirectoryName(month, 提出先);
            CreateDirectory(dname);
            return dname + "RECEIPTY.CYO";
        }

        /// <summary>
        /// The rebill file has the same name as the main file and differs only by its 再請求 folder.
        /// </summary>
        private static String GetRebillFileName(DateTime month, 審査支払機関コード 提出先)
        {
            var dname = GetRebillDirectoryName(month, 提出先);
            CreateDirectory(dname);
            return dname + "RECEIPTY.CYO";
        }

        private static String GetDirectoryName(DateTime month, 審査支払機関コード 提出先)
        {
            var culture = Util.Get和暦Culture();
            // The path is the data directory, then the month formatted as gyy_MM in the
            // Get和暦Culture culture and passed through EraLongToShort, then a folder named by the
            // destination's numeric value followed by its name. The trailing backslash lets
            // callers append a file name directly.
            return string.Format(@"{0}{1}\{2}{3}\", Util.GetDataDirectory(), Util.EraLongToShort(month.ToString("gyy_MM", culture)), (int)提出先, 提出先);
        }

        private static String GetRebillDirectoryName(DateTime month, 審査支払機関コード 提出先)
        {
            var culture = Util.Get和暦Culture();
            return string.Format(@"{0}{1}\再請求\{2}{3}\", Util.GetDataDirectory(), Util.EraLongToShort(month.ToString("gyy_MM", culture)), (int)提出先, 提出先);
        }

        private string GetInfoFileName(審査支払機関コード 提出先)
        {
            return GetInfoFileName(m_month, 提出先);
        }

        private static String GetInfoFileName(DateTime month, 審査支払機関コード 提出先)
        {
            String dname = GetDirectoryName(month, 提出先);
            CreateDirectory(dname);
            // The XML sidecar sits beside the main file, not in the rebill folder.
            return dname + "receptinfo.xml";
        }

        /// <summary>
        /// Recurses up to the nearest existing ancestor and creates folders on the way back down.
        /// Path.GetDirectoryName returns null at a root, which ends the recursion. For a path
        /// ending in a backslash, the first step strips only the separator, so the same folder is
        /// checked once more before its parent.
        /// </summary>
        static void CreateDirectory(String dirname)
        {
            if (String.IsNullOrEmpty(dirname))
            {
                return;
            }
            if (System.IO.Directory.Exists(dirname))
            {
                return;
            }
            CreateDirectory(System.IO.Path.GetDirectoryName(dirname));
            System.IO.Directory.CreateDirectory(dirname);
        }

        /// <summary>
        /// Each helper checks for subscribers first, because invoking an event with no handlers
        /// would throw.
        /// </summary>
        private void OnSetStatusText(String text)
        {
            if (SetStatusText != null)
            {
                SetStatusText(text);
            }
        }

        private void OnSetProgressValue(int v)
        {
            if (SetProgressValue != null)
            {
                SetProgressValue(v);
            }
        }

        private void OnSetProgressMax(int v)
        {
            if (SetProgressMax != null)
            {
                SetProgressMax(v);
            }
        }
        /// <summary>
        /// CalcModelSet hands this callback unchanged to each model's BuildRecords.
        /// </summary>
        internal delegate void ProgressCallbackFunc(int v, int m);

        /// <summary>
        /// Wraps one 明細 with month MinValue. One shared ReceptFileModel is assigned to every
        /// destination, so a change made through any key shows through all of them. The receipt is
        /// numbered 1.
        /// </summary>
        public ReceptFileSet(I調剤報酬明細 調剤報酬明細)
            : this(DateTime.MinValue)
        {
            const int CONST_RECEPT_NO = 1;
            var file = new ReceptFileModel();
            foreach (審査支払機関コード j in Enum.GetValues(typeof(審査支払機関コード)))
            {
                this[j] = file;
            }

            //データをセット
            file.レセプトList.AddNew().Calc調剤報酬明細(調剤報酬明細, CONST_RECEPT_NO);
            return;
        }

        /// <summary>
        /// Builds a separate model for each destination from the same modelset, passing the
        /// destination and this set's month. Each assignment replaces any earlier model for that
        /// key.
        /// </summary>
        private void CalcModelSet(ModelSetForCalc modelset, ProgressCallbackFunc callback)
        {
            foreach (審査支払機関コード kikin in Enum.GetValues(typeof(審査支払機関コード)))
            {
                var file = new ReceptFileModel();
                //データをセット
                file.BuildRecords(modelset, kikin, callback, m_month);
                this[kikin] = file;
            }
        }
    }
}
