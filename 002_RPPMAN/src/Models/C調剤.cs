/*
 * Models one dispensing entry stored in an IRPPSTMINFORow. Its 処方せん parent supplies the 受付, and
 * its I処方 holds the drugs. Properties read and write row columns and raise PropertyChanged;
 * several pass through to the 受付 or the 処方. A group of calculator objects (全点数計算, the per-payer
 * calculators and four 負担金額 calculators) is rebuilt together by ResetCalc, which the constructor
 * and the end of Load call. The 製剤 code is stored as single characters in the row's jikan and
 * tokei columns, converted by Get製剤 and Set製剤. Payer eligibility uses the 公費除外 bit flags, matched
 * to each 公費 by its position in the 受付's 公的負担List.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Models.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Views;
using System;
using System.Text;

namespace RPPMAN.Models
{
    /// <summary>
    /// Parent is expected to be an I処方せん. 処方せん casts it and yields null otherwise, and most members
    /// then treat the entry as having no 受付.
    /// </summary>
    public class C調剤 : ModelBase<IRPPSTMINFORow>, I調剤
    {
        #region "フィールド"
        I処方 m_処方;
        /// <summary>
        /// A negative value means the quantity has not been read yet; the getter then loads
        /// DataRow.days and caches it.
        /// </summary>
        int m_処方せん上の数量 = -1;
        /// <summary>
        /// Used only when no 受付 is reachable; otherwise 調剤日 reads and writes the 受付's date.
        /// </summary>
        DateTime m_調剤日;
        分割調剤種類コード? m_分割調剤_種類;
        int? m_分割調剤_分割区分;
        I調剤 m_分割調剤_前回;
        /// <summary>
        /// Cache for 製剤; null means "derive again". A derived result of null is therefore
        /// recomputed on every read.
        /// </summary>
        加算料コード? m_製剤;
        C調剤全点数計算 _全点数計算;
        /// <summary>
        /// Keyed by payer instance. The null payer is kept separately in none負担者点数計算, because
        /// Dictionary does not accept a null key.
        /// </summary>
        readonly IDictionary<I公的負担, C調剤負担者別点数計算> _負担者別点数計算 = new Dictionary<I公的負担, C調剤負担者別点数計算>();
        C調剤負担者別点数計算 none負担者点数計算;
        C調剤保険単独分点数計算 _保険単独分点数計算;
        /// <summary>
        /// The four 負担金額 calculators are replaced together in ResetCalc and exposed through
        /// read-only properties.
        /// </summary>
        C調剤負担金額計算Base _患者負担金額計算;
        C調剤負担金額計算Base _レセプト一部負担金額計算;
        C調剤負担金額計算Base _国公費一部負担金額計算;
        C調剤負担金額計算Base _保険一部負担金額計算;
        #endregion

        #region "IC調剤インターフェイス"
        public virtual I処方せん 処方せん => Parent as I処方せん;

        /// <summary>
        /// Keeps a two-way link: this entry sits in its 処方's 調剤List and listens to that 処方.
        /// Assigning a new 処方 first detaches from the old one (unsubscribe and remove), then
        /// attaches to the new one. Assigning the same instance detaches and then reattaches it.
        /// </summary>
        public virtual I処方 処方 {
            get { return m_処方; }
            set {
                if (m_処方 != null) {
                    m_処方.PropertyChanged -= m_処方_PropertyChanged;
                    m_処方.調剤List.Remove(this);
                }
                m_処方 = value;
                if (m_処方 != null) {
                    m_処方.調剤List.Add(this);
                    m_処方.PropertyChanged += m_処方_PropertyChanged;
                }
                OnPropertyChanged("処方");
            }
        }

        /// <summary>
        /// Any property change on the 処方 is re-raised as a change of "処方", so bindings on this
        /// entry refresh too.
        /// </summary>
        void m_処方_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("処方");
        }

        /// <summary>
        /// The getter reads DataRow.days lazily. The setter writes days and raises 製剤日数 as well,
        /// because 製剤日数 can fall back to this quantity through 全体日数.
        /// </summary>
        public virtual int 処方せん上の数量 {
            get {
                if (m_処方せん上の数量 < 0) {
                    m_処方せん上の数量 = this.DataRow.days;
                }
                return m_処方せん上の数量;
            }
            set {
                m_処方せん上の数量 = value;
                DataRow.days = value;
                // seizai_days follows the quantity only when a 処方 exists and its form's unit is
                // not "調剤". Otherwise the separately set 製剤日数 is kept.
                if (処方 != null && 処方.剤形.数量単位() != "調剤") {
                    DataRow.seizai_days = value;
                }
                OnPropertyChanged("処方せん上の数量");
				OnPropertyChanged("製剤日数");
            }
        }

		/// <summary>
		/// When the unit is "日", returns 全体日数 and ignores any stored seizai_days. Otherwise returns
		/// seizai_days, or 全体日数 when the column is null. The setter writes the column even when the
		/// getter will not use it.
		/// </summary>
		public int 製剤日数 {
			get {
				return (Get数量単位() == "日") 
					? this.全体日数 
					: ((false == DataRow.Isseizai_daysNull()) ? DataRow.seizai_days : this.全体日数);
			}
			set {
				DataRow.seizai_days = value;
				OnPropertyChanged("製剤日数");
			}
		}

        /// <summary>
        /// Differs from 処方せん上の数量 only for 期間指示 prescriptions. A stored 全体日数 wins; otherwise it is
        /// quantity times 分割指示回数, e.g. 7 × 3 = 21. .Value throws when 分割指示回数 is null.
        /// </summary>
        public int 全体日数 {
            get {
                if (処方せん == null) { return 処方せん上の数量; }
                if (処方せん.指示種別 != 指示種別コード.期間指示) { return 処方せん上の数量; }
                if (false == DataRow.Is全体日数Null()) { return DataRow.全体日数; }
                return 処方せん上の数量 * 処方せん.分割指示回数.Value;
            }
            set {
                DataRow.全体日数 = value;
                OnPropertyChanged("全体日数");
            }
        }

        public string 管理用メモ {
            get { return DataRow.mermo; }
            set {
                DataRow.mermo = value;
                OnPropertyChanged("管理用メモ");
            }
        }

        /// <summary>
        /// Setting an equal value returns before any write or event. In an edit model set the memo
        /// is mirrored right away as the 処方's only comment.
        /// </summary>
        public string 印刷用メモ {
            get { return DataRow.print_memo; }
            set {
                if (value == 印刷用メモ) { return; }
                DataRow.print_memo = value;
                // ここでコメント処理しないと描画されない（次のUIの更新処理が来る前にCommit&NewRowする為）
                if (ModelSet is ModelSetForEdit) {
                    // Clears every comment on the 処方, not just an earlier memo comment, and adds
                    // at most one new comment holding the memo text.
                    this.処方.コメントList.Clear();
                    if (!string.IsNullOrEmpty(value)) {
                        var comment = ModelSet.Createコメント();
                        comment.コメントコード = コメントコード.コメント;
                        comment.文字データ = value;
                        this.処方.コメントList.Add(comment);
                    }
                }
                OnPropertyChanged("印刷用メモ");
            }
        }

        /// <summary>
        /// Returns null when no 処方 is linked; callers such as 製剤日数 then take the non-"日" branch.
        /// </summary>
        public string Get数量単位()
        {
            if (処方 == null) { return null; }
            return 処方.剤形.数量単位();
        }


        /// <summary>
        /// 入力値ベースで調剤数量を返す。
        /// </summary>
        public int 調剤数量_入力値
        {
            // The 処方 chooses the unit for the 調剤日: per-quantity pricing returns 処方せん上の数量 (e.g.
            // 14), per-item pricing returns 1. Any other kind throws NotSupportedException.
            get {
                var kind = this.処方.Get薬剤料の算定単位(調剤日);
                switch (kind) {
                    case 薬剤料の算定単位Types.投与数量ベース:
                        return 処方せん上の数量;
                    case 薬剤料の算定単位Types.項単位ベース:
                        return 1;
                    default:
                        throw new NotSupportedException(kind.ToString());
                }
            }
        }

        public 分割調剤種類コード? 分割調剤_種類 {
            get { return m_分割調剤_種類; }
            set {
                m_分割調剤_種類 = value;
                OnPropertyChanged("分割調剤_種類");
            }
        }

        public int? 分割調剤_分割区分 {
            get { return m_分割調剤_分割区分; }
            set {
                m_分割調剤_分割区分 = value;
                OnPropertyChanged("分割調剤_分割区分");
            }
        }

        public I調剤 分割調剤_前回 {
            get { return m_分割調剤_前回; }
            set {
                m_分割調剤_前回 = value;
                OnPropertyChanged("分割調剤_前回");
            }
        }

        /// <summary>
        /// False when the entry has no 受付; otherwise it is taken from the 受付's whole calculation.
        /// </summary>
        public bool 公費併用 {
            get {
                var 受付 = this.Get受付();
                if (受付 == null) { return false; }
                return 受付.全点数計算.公費併用;
            }
        }

        /// <summary>
        /// Follows Parent, then the 処方せん's 処方せん受付; either step may yield null.
        /// </summary>
        public I受付 Get受付()
        {
            if (処方せん == null) { return null; }
            return 処方せん.処方せん受付;
        }

        /// <summary>
        /// n番目の公費、もしくはnullを返す
        /// </summary>
        public I公費 Get公費(
            [SuppressMessage("Microsoft.Reliability", "CA2000:このスコープ内で再利用するため、オブジェクトを削除しないでください。")]int n)
        {
            // Delegates to the 受付's 公的負担List. GetWarningText calls it with n from 1 to 4.
            var 受付 = this.Get受付();
            if (受付 == null) { return null; }
            return 受付.全点数計算.公的負担List.Get公費(n);
        }

        /// <summary>
        /// 製剤
        /// </summary>
        public 加算料コード? 製剤
        {
            // The code is derived once and cached; ResetCalc and the setter clear the cache so it
            // is derived again from the row and the current form.
            get { if (false == this.m_製剤.HasValue) { this.m_製剤 = this.Get製剤(); } return m_製剤; }
            // Set製剤 writes the row columns, and the cache is then cleared so the next read derives
            // the code again from those columns.
            set {
                Set製剤(value);
                this.m_製剤 = null;
                OnPropertyChanged("製剤");
            }
        }
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// Both 製剤 columns start at "0", which matches no explicit case in Get製剤. ResetCalc runs so
        /// the calculator properties are non-null from the start.
        /// </summary>
        public C調剤(IModelSet modelset)
            : base(modelset)
        {
            DataRow.jikan = "0";
            DataRow.tokei = "0";
            ResetCalc();
        }
        #endregion

        #region "計算フィールドの再計算"

        /// <summary>
        /// ResetCalc replaces this object, so a reference held across a ResetCalc points to the
        /// discarded calculator.
        /// </summary>
        public I調剤全点数計算 全点数計算
        {
            [SuppressMessage("Microsoft.Design", "CA1062:パブリック メソッドのパラメータを検証", 
                Justification = "既にfinal化しているクラスでパブリックメソッドだが、コードの簡潔化のためにnullチェックを省略。")]
            get { return this._全点数計算; }
        }

        /// <summary>
        /// Creates each payer's calculator on first request and reuses it until ResetCalc. A null
        /// payer gets its own shared instance.
        /// </summary>
        public I調剤負担者別点数計算 Get負担者別点数計算(
            I公的負担 対象負担者)
        {
            if (対象負担者 == null) {
                if (this.none負担者点数計算 == null) {
                    this.none負担者点数計算 = new C調剤負担者別点数計算(this, null);
                }
                return this.none負担者点数計算;
            } else {
                if (!this._負担者別点数計算.ContainsKey(対象負担者)) {
                    this._負担者別点数計算[対象負担者] = new C調剤負担者別点数計算(this, 対象負担者);
                }
                return this._負担者別点数計算[対象負担者];
            }
        }

        public I調剤保険単独分点数計算 保険単独分点数計算
        {
            get { return this._保険単独分点数計算; }
        }

        public virtual I調剤負担金額計算Base 患者負担金額計算
        {
            get { return this._患者負担金額計算; }
        }

        public I調剤負担金額計算Base レセプト一部負担金額計算
        {
            get { return this._レセプト一部負担金額計算; }
        }

        public I調剤負担金額計算Base 国公費一部負担金額計算
        {
            get { return this._国公費一部負担金額計算; }
        }

        public I調剤負担金額計算Base 保険一部負担金額計算
        {
            get { return this._保険一部負担金額計算; }
        }

        /// <summary>
        /// m_製剤 is cleared because Get製剤 depends on 全点数計算.剤形_算定, and that calculator is rebuilt
        /// just below.
        /// </summary>
        public void ResetCalc()
        {
            m_製剤 = null;
            this._全点数計算 = new C調剤全点数計算(this);
            // Per-payer calculators are created lazily by Get負担者別点数計算 and dropped here, the
            // null-payer one too.
            this._負担者別点数計算.Clear();
            this.none負担者点数計算 = null;
            this._保険単独分点数計算 = new C調剤保険単独分点数計算(this);
            this._患者負担金額計算 = new C調剤患者負担金額計算(this);
            this._レセプト一部負担金額計算 = new C調剤レセプト一部負担金額計算(this);
            this._国公費一部負担金額計算 = new C調剤国公費一部負担金額計算(this);
            this._保険一部負担金額計算 = new C調剤保険一部負担金額計算(this);
        }
        #endregion

        #region "危うい"
        /// <summary>
        /// 薬剤調製料算定が発生する処方番号を返す。
        /// </summary>
        public int Get薬剤調製料_算定先No(
            I調剤報酬明細 調剤報酬明細)
        {
            // Picks the line that carries 薬剤調製料, checking in this order: the merged target, the
            // same-ingredient-form target, and for 一剤 the 処方 of the highest-priority entry in the
            // same 剤. Otherwise it is this entry's own 処方. The number comes from 調剤報酬明細.Get処方番号.
            if (this.全点数計算.薬剤調製料_合算算定先 != null) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.薬剤調製料_合算算定先);
            }
            if (this.全点数計算.薬剤調製料_同一有効成分剤形算定先 != null) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.薬剤調製料_同一有効成分剤形算定先);
            }
            if (this.全点数計算.剤形_算定 == 剤形コード.一剤) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.同一剤のうち薬剤調製料最優先調剤.処方);
            }
            return 調剤報酬明細.Get処方番号(this.処方);
        }


        /// <summary>
        /// 薬剤調製料に該当する行為マスターのコードを取得する。
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:このスコープ内で再利用するため、オブジェクトを削除しないでください。")]
        public 薬剤調製料コード? Get薬剤調製料_コード()
        {
            if (this.全点数計算.剤形_算定 == 剤形コード.調剤なし) {
                //調剤なしの時は、一剤が算定された事にして、一剤の薬剤調製料を算定する
                return C調剤行為マスター.Get薬剤調製料コード(
                    剤形コード.一剤, this.調剤数量_入力値, this.調剤日);
            }

            // Every other form uses the quantity merged across entries rather than this entry's
            // input quantity.
            return C調剤行為マスター.Get薬剤調製料コード(
                this.全点数計算.剤形_算定,
                this.全点数計算.Get調剤数量_合算対象(),
                this.調剤日);
        }

        /// <summary>
        /// 算定可能数判定において同一種別とみなすかどうかを返す。
        /// </summary>
        public bool Is算定可能数判定において同一種別扱い(
            I調剤 other)
        {
            // Same form counts as the same kind. Different forms match only when both are in the
            // group of five listed here, e.g. 一剤 with 一包化 is true, while 二剤 with 三剤 is false.
            if (this.処方.剤形 == other.処方.剤形) { return true; }
            switch (this.処方.剤形) {
                case 剤形コード.調剤なし:
                case 剤形コード.一剤:
                case 剤形コード.渡剤_湯薬:
                case 剤形コード.渡剤_その他:
                case 剤形コード.一包化:
                    switch (other.処方.剤形) {
                        case 剤形コード.調剤なし:
                        case 剤形コード.一剤:
                        case 剤形コード.渡剤_湯薬:
                        case 剤形コード.渡剤_その他:
                        case 剤形コード.一包化:
                            return true;
                    }
                    break;

            }
            return false;
        }

        /// <summary>
        /// 薬剤調製料算定対象公費負担者を返す。
        /// </summary>
        public IEnumerable<I公的負担> Get薬剤調製料_負担者(
            IEnumerable<I公的負担> 公的負担List)
        {
            // Starts from the 処方's payers. The filter is applied lazily through Where, and it is
            // not applied at all when no 受付 is reachable.
            var result = this.処方.Get負担者(公的負担List);
            // 令和5年5月8日以降は感染症の公費負担者を除外する。
            if (this.Get受付() is I受付 受付 && 受付.調剤日 >= new DateTime(2023, 5, 8)) {
                result = result.Where(x => !(x.Get種別() == 法別番号Types.感染症));
            }
            return result;
        }

        /// <summary>
        /// 薬剤料算定対象公費負担者を返す
        /// </summary>
        public IEnumerable<I公的負担> Get薬剤料_負担者(
            IEnumerable<I公的負担> 公的負担List)
        {
            // Unlike Get薬剤調製料_負担者, nothing is filtered out, whatever the date.
            var result = this.処方.Get負担者(公的負担List);
            return result;
        }

        public I調剤 Clone()
        {
            // Parent and 処方 are assigned before 処方せん上の数量, so the quantity setter sees the 処方's
            // unit when it decides whether to write seizai_days. The clone shares the same 処方
            // instance and joins its 調剤List. 分割調剤_種類 is not copied.
            var result = new C調剤(this.ModelSet) {
                Parent = this.処方せん,
                処方 = this.処方,
                処方せん上の数量 = this.処方せん上の数量,
                分割調剤_前回 = this.分割調剤_前回,
                分割調剤_分割区分 = this.分割調剤_分割区分
            };
            return result;
        }
        #endregion

        #region "危うい"
        /// <summary>
        /// Null when no 製剤 is set or the code is not found in the master for 調剤日.
        /// </summary>
        public 混合区分コード? Get混合区分()
        {
            if (false == 製剤.HasValue) { return null; }
            var m = C調剤行為マスター.FromCode(製剤.Value, this.調剤日);
            if (null == m) {
                return null;
            }
            return m.Get混合区分();
        }

        /// <summary>
        /// Walks the 受付's payers and gives each I公費 a positional flag: First, then Second, Third
        /// and Fourth. A fifth 公費 or later keeps Fourth, because the switch has no case past Third.
        /// The positions of 生活保護 and of the last 自立支援-type 公費 are recorded.
        /// </summary>
        void 生活保護と自立支援併用時負担者調整(I処方 処方)
        {
            公費除外Flags 生保 = 公費除外Flags.None;
            公費除外Flags 母子 = 公費除外Flags.None;
            公費除外Flags seq = 公費除外Flags.None;
            foreach (var 公的負担 in this.全点数計算.受付計算.公的負担List) {
                if (公的負担 is I公費) {
                    switch (seq) {
                        case 公費除外Flags.None:
                            seq = 公費除外Flags.First;
                            break;
                        case 公費除外Flags.First:
                            seq = 公費除外Flags.Second;
                            break;
                        case 公費除外Flags.Second:
                            seq = 公費除外Flags.Third;
                            break;
                        case 公費除外Flags.Third:
                            seq = 公費除外Flags.Fourth;
                            break;
                    }
                    switch (公的負担.Get種別()) {
                        case 法別番号Types.生活保護:
                            生保 = seq;
                            break;
                        case 法別番号Types.更生医療:
                        case 法別番号Types.育成医療:
                        case 法別番号Types.精神通院:
                            母子 = seq;
                            break;
                    }
                }
            }
            // Acts only when both kinds are present and no exclusion is set yet. For example,
            // [保険者, 生活保護, 精神通院] gives 生保 = First and 母子 = Second, so 公費除外 becomes First and a
            // warning is logged.
            if (生保 == 公費除外Flags.None) { return; }
            if (母子 == 公費除外Flags.None) { return; }
            if (this.公費除外 != 公費除外Flags.None) { return; }
            this.公費除外 = 生保;
            // ワーニング
            this.ModelSet.AddWarning("公費除外指定がないため自立支援分とみなし、生活保護非適用として出力しました。", this.DataRow);
        }
        #endregion

        #region "文字集団の変換"

        /// <summary>
        /// 製剤(調剤行為)のコードを返す。
        /// </summary>
        internal 加算料コード? Get製剤()
        {
            // The 剤形_算定 decides how jikan is read; the same character maps to different codes per
            // form. For the a, b and c codes, the 令和4 variant is chosen from 令和4 onward, e.g. 一剤
            // with "a" gives 製剤_一剤_a_令和4.
            var kaisei = Util.Get改定(this.調剤日);

            switch (this.全点数計算.剤形_算定) {
                case 剤形コード.一剤:
                    switch (this.DataRow.jikan) {
                        case "1":
                            return 加算料コード.製剤_一剤_1;
                        case "3":
                            return 加算料コード.製剤_共通_3;
                        case "5":
                            return 加算料コード.製剤_共通_5;
                        case "7":
                            return 加算料コード.製剤_共通_7;
                        case "8":
                            return 加算料コード.製剤_一剤_8;
                        case "a":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_一剤_a : 加算料コード.製剤_一剤_a_令和4;
                        case "c":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_共通_c : 加算料コード.製剤_共通_c_令和4;
                        case "d":
                            return 加算料コード.製剤_共通_d;
                        case "e":
                            return 加算料コード.製剤_共通_e;
                    }
                    // An unmatched jikan, or any other form, falls through to the tokei column
                    // below.
                    break;
                case 剤形コード.二剤:
                    switch (this.DataRow.jikan) {
                        case "1":
                            return 加算料コード.製剤_二剤_1;
                        case "3":
                            return 加算料コード.製剤_共通_3;
                        case "5":
                            return 加算料コード.製剤_共通_5;
                        case "7":
                            return 加算料コード.製剤_共通_7;
                        case "8":
                            return 加算料コード.製剤_二剤_8;
                        case "a":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_二剤_a : 加算料コード.製剤_二剤_a_令和4;
                        case "c":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_共通_c : 加算料コード.製剤_共通_c_令和4;
                        case "d":
                            return 加算料コード.製剤_共通_d;
                        case "e":
                            return 加算料コード.製剤_共通_e;
                    }
                    break;
                case 剤形コード.三剤:
                    switch (this.DataRow.jikan) {
                        case "1":
                            return 加算料コード.製剤_三剤_1;
                        case "2":
                            return 加算料コード.製剤_三剤_2;
                        case "3":
                            return 加算料コード.製剤_三剤_3;
                        case "8":
                            return 加算料コード.製剤_三剤_8;
                        case "a":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_三剤_a : 加算料コード.製剤_三剤_a_令和4;
                        case "b":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_三剤_b : 加算料コード.製剤_三剤_b_令和4;
                        case "c":
                            return kaisei < Enums.改定.令和4 ? 加算料コード.製剤_三剤_c : 加算料コード.製剤_三剤_c_令和4;
                    }
                    break;
                case 剤形コード.浸煎炒外:
                    switch (this.DataRow.jikan) {
                        case "a":
                            return 加算料コード.製剤_浸煎_a;
                        case "b":
                            return 加算料コード.製剤_浸煎_b;
                        case "c":
                            return 加算料コード.製剤_浸煎_c;
                        case "d":
                            return 加算料コード.製剤_浸煎_d;
                        case "e":
                            return 加算料コード.製剤_浸煎_e;
                        case "f":
                            return 加算料コード.製剤_浸煎_f;
                    }
                    break;
            }
            // tokei is read only when jikan produced nothing. "z" selects 嚥下困難者用製剤H16 directly;
            // any other unmatched value can still yield it through Is嚥下困難者用製剤.
            switch (this.DataRow.tokei) {
                case "1":
                    return 加算料コード.製剤加算_1;
                case "2":
                    return 加算料コード.製剤加算_2;
                case "3":
                    return 加算料コード.製剤加算_3;
                case "4":
                    return 加算料コード.製剤加算_4;
                case "5":
                    return 加算料コード.製剤加算_5;
                case "6":
                    return 加算料コード.製剤加算_6;
                case "a":
                    return 加算料コード.製剤加算_a;
                case "b":
                    return 加算料コード.製剤加算_b;
                case "c":
                    return 加算料コード.製剤加算_c;
                case "d":
                    return 加算料コード.製剤加算_d;
                case "e":
                    return 加算料コード.製剤加算_e;
                case "f":
                    return 加算料コード.製剤加算_f;
                case "z":
                    return 加算料コード.嚥下困難者用製剤H16;
                default:
                    if (Is嚥下困難者用製剤()) {
                        return 加算料コード.嚥下困難者用製剤H16;
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// True only when this entry is the first child of the first 処方せん under its 受付, and that 受付
        /// has a positive count for 嚥下困難者用製剤加算. The prescription-level addition is thereby attached
        /// to the first 剤.
        /// </summary>
        bool Is嚥下困難者用製剤()
        {
            if (this.処方せん == null) { return false; }
            var 受付 = this.処方せん.処方せん受付;
            if (null == 受付) { return false; }
            if (受付.Children.Count < 1) { return false; }
            var 処方せん = 受付.Children[0];
            if (処方せん.Children.Count < 1) { return false; }
            if (処方せん.Children[0] != this) { return false; }
            if (受付.Get薬学管理料回数(薬学管理料Types.嚥下困難者用製剤加算) <= 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when the code equals the currently derived one. Otherwise both columns go
        /// back to "0", the 受付's 嚥下困難者用製剤加算 count is zeroed, and one column is set.
        /// </summary>
        void Set製剤(加算料コード? code)
        {
            if (code == this.Get製剤()) { return; }
            DataRow.jikan = "0";
            DataRow.tokei = "0";
            if (this.処方せん != null) {
                var 受付 = this.処方せん.処方せん受付;
                受付?.Set薬学管理料回数(薬学管理料Types.嚥下困難者用製剤加算, 0);
            }
            if (false == code.HasValue) { return; }
            // Only the character is stored, not the form, so the code read back depends on 剤形_算定
            // at read time. For example, storing 製剤_三剤_3 writes jikan "3", which under 一剤 reads
            // back as 製剤_共通_3.
            switch (code.Value) {
                case 加算料コード.製剤_二剤_1:
                case 加算料コード.製剤_三剤_1:
                case 加算料コード.製剤_一剤_1:
                    DataRow.jikan = "1";
                    break;
                case 加算料コード.製剤_三剤_2:
                    DataRow.jikan = "2";
                    break;
                case 加算料コード.製剤_共通_3:
                case 加算料コード.製剤_三剤_3:
                    DataRow.jikan = "3";
                    break;
                case 加算料コード.製剤_共通_5:
                    DataRow.jikan = "5";
                    break;
                case 加算料コード.製剤_共通_7:
                    DataRow.jikan = "7";
                    break;
                case 加算料コード.製剤_一剤_8:
                case 加算料コード.製剤_三剤_8:
                case 加算料コード.製剤_二剤_8:
                    DataRow.jikan = "8";
                    break;
                case 加算料コード.製剤_一剤_a_令和4:
                case 加算料コード.製剤_三剤_a_令和4:
                case 加算料コード.製剤_二剤_a_令和4:
                case 加算料コード.製剤_二剤_a:
                case 加算料コード.製剤_三剤_a:
                case 加算料コード.製剤_一剤_a:
                    DataRow.jikan = "a";
                    break;
                case 加算料コード.製剤_三剤_b_令和4:
                case 加算料コード.製剤_三剤_b:
                    DataRow.jikan = "b";
                    break;
                case 加算料コード.製剤_三剤_c_令和4:
                case 加算料コード.製剤_共通_c_令和4:
                case 加算料コード.製剤_共通_c:
                case 加算料コード.製剤_三剤_c:
                    DataRow.jikan = "c";
                    break;
                case 加算料コード.製剤_共通_d:
                    DataRow.jikan = "d";
                    break;
                case 加算料コード.製剤_共通_e:
                    DataRow.jikan = "e";
                    break;
                case 加算料コード.製剤加算_1:
                    DataRow.tokei = "1";
                    break;
                case 加算料コード.製剤加算_2:
                    DataRow.tokei = "2";
                    break;
                case 加算料コード.製剤加算_3:
                    DataRow.tokei = "3";
                    break;
                case 加算料コード.製剤加算_4:
                    DataRow.tokei = "4";
                    break;
                case 加算料コード.製剤加算_5:
                    DataRow.tokei = "5";
                    break;
                case 加算料コード.製剤加算_6:
                    DataRow.tokei = "6";
                    break;
                case 加算料コード.製剤加算_a:
                    DataRow.tokei = "a";
                    break;
                case 加算料コード.製剤加算_b:
                    DataRow.tokei = "b";
                    break;
                case 加算料コード.製剤加算_c:
                    DataRow.tokei = "c";
                    break;
                case 加算料コード.製剤加算_d:
                    DataRow.tokei = "d";
                    break;
                case 加算料コード.製剤加算_e:
                    DataRow.tokei = "e";
                    break;
                case 加算料コード.製剤加算_f:
                    DataRow.tokei = "f";
                    break;
                case 加算料コード.製剤_浸煎_a:
                    DataRow.jikan = "a";
                    break;
                case 加算料コード.製剤_浸煎_b:
                    DataRow.jikan = "b";
                    break;
                case 加算料コード.製剤_浸煎_c:
                    DataRow.jikan = "c";
                    break;
                case 加算料コード.製剤_浸煎_d:
                    DataRow.jikan = "d";
                    break;
                case 加算料コード.製剤_浸煎_e:
                    DataRow.jikan = "e";
                    break;
                case 加算料コード.製剤_浸煎_f:
                    DataRow.jikan = "f";
                    break;
                case 加算料コード.嚥下困難者用製剤H16:
                    DataRow.tokei = "z";
                    break;
                // A code with no mapping throws NotImplementedException, after both columns have
                // already been reset.
                default:
                    throw new NotImplementedException(code.ToString());
            }
        }

        #endregion
        #region "危うい"

        /// <summary>
        /// Creates a new child under the target 処方せん and copies every row column except infocode
        /// and r_paycode. It then copies each drug of this 処方 into the new 処方.
        /// </summary>
        public I調剤 同一内容で新規作成(
            I処方せん dest_処方せん)
        {
            var dest = dest_処方せん.NewChild();

            var src_row = (System.Data.DataRow)this.DataRow;
            var dest_row = (System.Data.DataRow)dest.DataRow;
            // Assigns raw DataRow values, so no PropertyChanged is raised on the new entry during
            // the copy.
            foreach (DataColumn col in src_row.Table.Columns) {
                if (col.ColumnName == "infocode" ) { continue; }
                if (col.ColumnName == "r_paycode" ) { continue; }
                dest_row[col] = src_row[col];
            }
            foreach (var med in this.処方.Children) {
                med.同一内容で新規作成(dest.処方);
            }
            // Adds the memo comment only when no comment with the same text exists. Existing
            // comments are kept, unlike the 印刷用メモ setter, which clears them.
            if (false == string.IsNullOrEmpty(dest.印刷用メモ)) {
                if (false == dest.処方.コメントList.Any(
                    コメント => コメント.文字データ == dest.印刷用メモ)) {
                    var comment = ModelSet.Createコメント();
                    comment.コメントコード = コメントコード.コメント;
                    comment.文字データ = dest.印刷用メモ;
                    dest.処方.コメントList.Add(comment);
                }
            }
            return dest;
        }
        #endregion
        #region "危うい"

        /// <summary>
        /// 剤単独で警告するものを返す。
        /// </summary>
        public override string GetWarningText()
        {
            // The 製剤 checks come first: a code missing from the master for 調剤日, or one combined
            // with 一包化, returns a message at once. An empty string means no warning.
            if (this.製剤.HasValue) {
                var m = C調剤行為マスター.FromCode(this.製剤.Value, this.調剤日);
                if (null == m) {
                    return "廃止済の製剤が指定されています";
                }
                if (処方.剤形 == 剤形コード.一包化) {
                    return string.Format("一包化と{0}は同時算定できません。", m.漢字名称);
                }
            }
            var 結核 = false;
            var 自立支援 = false;
            // Looks at 公費 positions 1 to 4 and skips any excluded by 公費除外. It warns only when a 結核
            // kind and a 自立支援 kind both remain.
            for (int i = 1; i <= 4; i++) {
                var 公費 = this.Get公費(i);
                if (公費 == null) { continue; }
                公費除外Flags 対象 = 公費除外Flags.None;
                switch (i) {
                    case 1: 対象 = 公費除外Flags.First; break;
                    case 2: 対象 = 公費除外Flags.Second; break;
                    case 3: 対象 = 公費除外Flags.Third; break;
                    case 4: 対象 = 公費除外Flags.Fourth; break;
                }
                // Bit test on the position flag; e.g. 公費除外 = First | Third skips positions 1 and
                // 3.
                if ((対象 & this.公費除外) != 公費除外Flags.None) { continue; }
                switch (公費.Get種別()) {
                    case 法別番号Types.結核医療:
                    case 法別番号Types.結核入院:
                        結核 = true; break;
                    case 法別番号Types.更生医療:
                    case 法別番号Types.育成医療:
                    case 法別番号Types.精神通院:
                        自立支援 = true; break;
                }
            }
            if (結核 && 自立支援) {
                return "剤単位で結核と自立支援の両方が適用されています（どちらも除外されていません）";
            }

            return "";
        }

        /// <summary>
        /// Only 期間指示 prescriptions are checked; a 全体日数 of 0, stored or computed, is an error. An
        /// empty string means no error.
        /// </summary>
        public override string GetErrorText()
        {
            // 全体日数 0判定
            if (this.処方せん.指示種別 == 指示種別コード.期間指示) {
                if (this.全体日数 == 0) { return "全体日数が指定されていません。"; }
            }

            return "";
        }

        public int CompareTo(
            [SuppressMessage("Microsoft.Reliability", "CA2000:このスコープ内で再利用するため、オブジェクトを削除しないでください。")] I調剤 other)
        {
            int result;
            result = this.処方せん.CompareTo(other.処方せん);
            if (result != 0) { return result; }

            List<I調剤> list = new List<I調剤>(this.処方せん.Get調剤List_自動生成込み());
            var this_seq = list.IndexOf(this);
            var other_seq = list.IndexOf(other);
            result = this_seq.CompareTo(other_seq);
            if (result != 0) { return result; }

            return 0;
        }

        /// <summary>
        /// After base.Load binds the row, a new 処方 is created and loaded from the same row. The
        /// memo is mirrored as a comment, 公費除外 is adjusted, and warnings are added for the 製剤.
        /// ResetCalc runs last so the calculators and the 製剤 cache start from the loaded state.
        /// </summary>
        public override void Load(
            IRPPSTMINFORow info)
        {
            base.Load(info);
            try {
                this.処方 = ModelSet.Create処方();
                this.処方.Load(info);

                // Same check as in 同一内容で新規作成: the memo comment is added only when no comment with
                // that text already exists.
                if (false == string.IsNullOrEmpty(印刷用メモ)) {
                    if (false == this.処方.コメントList.Any(
                        コメント => コメント.文字データ == 印刷用メモ)) {
                        var comment = ModelSet.Createコメント();
                        comment.コメントコード = コメントコード.コメント;
                        comment.文字データ = 印刷用メモ;
                        this.処方.コメントList.Add(comment);
                    }
                }
                生活保護と自立支援併用時負担者調整(this.処方);
                var 品目数 = this.処方.Children.Count;

                if (this.製剤.HasValue) {
                    var m = C調剤行為マスター.FromCode(this.製剤.Value, this.調剤日);
                    if (null == m) {
                        this.ModelSet.AddWarning("廃止済の製剤が指定されています。", this.DataRow);
                    } else {

                        // Warns when the addition is assumed to cover every drug: at 2 or more
                        // items for 自家製剤 and 無菌製剤, at 3 or more for 計量混合.
                        switch (m.調剤行為種類2) {
                            case 調剤行為種類2コード.自家製剤加算:
                                if (品目数 >= 2) {
                                    this.ModelSet.AddWarning(
                                        string.Format("処方に含まれる{0}医薬品を全て自家製剤したものとして混合区分を出力しました。", 品目数),
                                        this.DataRow);
                                }
                                break;
                            case 調剤行為種類2コード.計量混合加算:
                                if (品目数 >= 3) {
                                    this.ModelSet.AddWarning(
                                        string.Format("処方に含まれる{0}医薬品を全て計量混合したものとして混合区分を出力しました。", 品目数),
                                        this.DataRow);
                                }
                                break;
                            case 調剤行為種類2コード.無菌製剤処理加算:
                                if (品目数 >= 2) {
                                    this.ModelSet.AddWarning(
                                        string.Format("処方に含まれる{0}医薬品を全て無菌製剤したものとして混合区分を出力しました。", 品目数),
                                        this.DataRow);
                                }
                                break;
                            default:
                                // 製剤データであるのは変だが、処方せん単位の指導管理加算項目、
                                // 嚥下困難者用製剤加算を設定している。
                                if (m.調剤行為コード == (int)加算料コード.嚥下困難者用製剤H16) {
                                    this.ModelSet.AddWarning(
                                        "指導加算画面で入力された嚥下困難者用製剤加算があります。加算料を算定する際、実際に製剤を行った剤が不明のため、最初の剤につけました。",
                                        DataRow);

                                } else {
                                    throw new NotImplementedException();
                                }
                                break;
                        }
                    }
                }

                this.ResetCalc();
            }
            catch (NullReferenceException ex) {
                ErrorDialog.Show(ex);
            }
        }

        /// <summary>
        /// Writes derived columns before saving. part1 and keyi are "0" and the 不明4 flag is cleared
        /// when 薬剤調製料 is charged here; otherwise they are "1" and the flag is set.
        /// </summary>
        public override void Calc依存フィールド()
        {
            base.Calc依存フィールド();

            if (this.全点数計算.Is薬剤調製料算定) {
                this.DataRow.part1 = "0";
                ((ReceptDataSet.RPPSTMINFORow)this.DataRow).SetChkfg(
                    ReceptDataSet.RPPSTMINFORow.ChkfgTypes.不明4,
                    false);
                this.DataRow.keyi = "0";
            } else {
                this.DataRow.part1 = "1";
                ((ReceptDataSet.RPPSTMINFORow)this.DataRow).SetChkfg(
                    ReceptDataSet.RPPSTMINFORow.ChkfgTypes.不明4,
                    true);
                this.DataRow.keyi = "1";
            }

            this.DataRow.part2 = "0";

            this.DataRow.tukinuketen = "0";

            // Bit flags over the drugs: 1 for any 麻薬, 2 for any 向精神薬, 4 for any generic. A
            // narcotic plus a generic gives 1 | 4 = 5, stored as "5".
            var chkk1 = 0;
            if (処方.Children.Any(医薬品 => 医薬品.麻毒覚向 == 麻毒覚向コード.麻薬)) { chkk1 |= 0x0001; }
            if (処方.Children.Any(医薬品 => 医薬品.麻毒覚向 == 麻毒覚向コード.向精神薬)) { chkk1 |= 0x0002; }
            if (処方.Children.Any(医薬品 => 医薬品.Is後発品)) { chkk1 |= 0x0004; }
            this.DataRow.chkk1 = chkk1.ToString();
            this.DataRow.chkk2 = "0";
            // Taken through the row relations from this row to its RPPSTMBYOINRow and then its
            // RPPSTMHISTRow.
            this.DataRow.i_patcod = (short)this.DataRow.RPPSTMBYOINRow.RPPSTMHISTRow.patcod;

            // The drug lines are the 処方's children, not this model's: they write their patient
            // code (p_patcod) here.
            処方.Calc依存フィールド();
        }
        #endregion
        #region "全点数計算から移す"

        /// <summary>
        /// False when the 加算料's code is not among the calculation's 加算料List_計算上. Otherwise the
        /// same-剤 list is walked in 薬剤調製料 priority order.
        /// </summary>
        public bool Is同一剤のうちこの調剤で薬剤調製料算定(
            I加算料 加算料)
        {
            if (null == this.全点数計算.加算料List_計算上.FirstOrDefault(
                item => item.調剤行為.調剤行為コード.Equals(加算料.調剤行為.調剤行為コード))) {
                return false;
            }
            // Reaching this entry gives true. An earlier entry that also qualifies takes it
            // instead when its merged quantity equals this one's, or when the 加算料 is allowed only
            // with 薬剤調製料. The recursive call applies the same test to that earlier entry. Throws
            // when this entry is not in the list.
            foreach (var 調剤 in this.全点数計算.同一剤List_薬剤調製料算定優先順) {
                if (調剤 == this) { return true; }
                if (調剤.Is同一剤のうちこの調剤で薬剤調製料算定(加算料)) {
                    if (調剤.全点数計算.調剤数量_合算後 == this.全点数計算.調剤数量_合算後) { return false; }
                    if (加算料.Is薬剤調製料を算定する場合のみ算定可()) { return false; }
                }
            }
            throw new NotSupportedException();
        }
        #endregion

        #region "算定優先順"

        /// <summary>
        /// 薬剤調製料算定の優先順。小さな値の方が、対象に選ばれる。
        /// </summary>
        internal static int 薬剤調製料算定優先順(
            I調剤 x,
            I調剤 y)
        {
            // Comparer that puts the higher 基準点数 first, because it computes y − x. For example, x
            // = 24 and y = 11 give −13, so x is chosen. Ties go to the entry with more
            // non-excluded 公費.
            var result = (y.全点数計算.薬剤調製料算定基準点数 - x.全点数計算.薬剤調製料算定基準点数);
            if (result != 0) { return result; }

            result = y.Get公費数() - x.Get公費数();
            return result;
        }

        /// <summary>
        /// 調剤管理料の優先順。小さな値の方が、対象に選ばれる。
        /// </summary>
        internal static int 調剤管理料算定優先順(
            I調剤 x,
            I調剤 y)
        {
            // Same ordering as 薬剤調製料算定優先順, but based on the 調剤管理料 基準点数.
            var result = (y.全点数計算.調剤管理料算定基準点数 - x.全点数計算.調剤管理料算定基準点数);
            if (result != 0) { return result; }
            result = y.Get公費数() - x.Get公費数();
            return result;
        }
        #endregion

        #region "処方せん子For保険"
        /// <summary>
        /// The setter stores the date locally and also writes it to the 受付, so changing one entry's
        /// date changes it for the whole 受付. The getter prefers the 受付's date.
        /// </summary>
        public DateTime 調剤日
        {
            get {
                var 受付 = this.Get受付();
                if (受付 != null) {
                    return 受付.調剤日;
                }
                return m_調剤日;
            }
            set {
                m_調剤日 = value;
                var 受付 = this.Get受付();
                if (受付 != null) {
                    受付.調剤日 = value;
                }
            }
        }

        /// <summary>
        /// Forwards to the 処方; nothing happens when no 処方 is linked.
        /// </summary>
        public void 薬価更新(
            DateTime 調剤日)
        {
            if (this.処方 != null) {
                this.処方.薬価更新(調剤日);
            }
        }
        #endregion
        #region "Dump"
        /// <summary>
        /// The first line joins the input quantity, the unit and "分", e.g. 14 and "日" give "14日分".
        /// A null unit prints as empty. The 処方's dump follows.
        /// </summary>
        public override string Dump()
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(string.Format("{0}{1}分",
                this.調剤数量_入力値, Get数量単位()));
            result.Append(this.処方.Dump());

            return result.ToString();
        }

        /// <summary>
        /// Identity gives true. Otherwise both must be the same 剤, and this 処方 must not be merged,
        /// incompatible or continued. 公費除外 and input quantity must be equal; when this entry has a
        /// 受付, the other needs one with the same 調剤日.
        /// </summary>
        public bool Is医薬品を同一処方欄にまとめられる(
            I調剤 other)
        {
            if (this == other) { return true; }
            if (!this.処方.Is同一剤(other.処方)) { return false; }
            if (this.処方.Is合算あり()) { return false; }
            if (this.処方.Is配合不適()) { return false; }
            if (this.処方.Is継続()) { return false; }
            if (!this.公費除外.Equals(other.公費除外)) { return false; }
            var 受付 = this.Get受付();
            if (受付 == null) {
                if (false == this.調剤数量_入力値.Equals(other.調剤数量_入力値)) { return false; }
            } else {
                var other_受付 = other.Get受付();
                if (other_受付 == null) { return false; }
                if (受付.調剤日 != other_受付.調剤日) { return false; }
                if (false == this.調剤数量_入力値.Equals(other.調剤数量_入力値)) { return false; }
            }

            return true;
        }

        #endregion
        #region "移す予定"

        /// <summary>
        /// Null gives false, and so does a payer not among the 受付's dispensing payers. A 保険者 is
        /// always covered. A 公費 is covered unless its 1-based position among the list's I公費 has its
        /// exclusion bit set. A matching 公費 at position 5 or later throws ArgumentException.
        /// </summary>
        public bool Is負担対象(
            [SuppressMessage("Microsoft.Reliability", "CA2000:このスコープ内で再利用するため、オブジェクトを削除しないでください。")]I公的負担 対象負担者)
        {
            var 受付 = this.Get受付();
            if (null == 対象負担者) { return false; }
            if (false == 受付.GetAny調剤負担者(受付.全点数計算.公的負担List).Contains(対象負担者)) { return false; }
            if (対象負担者 is I保険者) { return true; }
            var 公費s = 受付.全点数計算.公的負担List.OfType<I公費>();
            int seq = 1;
            foreach (var 公費 in 公費s) {
                if (公費.Equals(対象負担者)) {
                    switch (seq) {
                        case 1: return ((this.公費除外 & 公費除外Flags.First) == 公費除外Flags.None);
                        case 2: return ((this.公費除外 & 公費除外Flags.Second) == 公費除外Flags.None);
                        case 3: return ((this.公費除外 & 公費除外Flags.Third) == 公費除外Flags.None);
                        case 4: return ((this.公費除外 & 公費除外Flags.Fourth) == 公費除外Flags.None);
                        default: throw new ArgumentException();
                    }
                }
                ++seq;
            }
            return false;
        }

        /// <summary>
        /// Stored as an int in hoken_only; the First to Fourth flags refer to 公費 positions 1 to 4
        /// in the 受付's payer list.
        /// </summary>
        public 公費除外Flags 公費除外
        {
            get { return (公費除外Flags)this.DataRow.hoken_only; }
            set {
                this.DataRow.hoken_only = (int)value;
                OnPropertyChanged("公費除外");
            }
        }

        /// <summary>
        /// Counts the non-excluded 公費 from Get負担者; the priority comparers use it as a tie-breaker.
        /// </summary>
        public int Get公費数()
        {
            var 負担者list = this.Get負担者();
            var 公費s = 負担者list.OfType<I公費>();
            return 公費s.Count();
        }

        /// <summary>
        /// 処方全体で算定する際の負担者を列挙する。
        /// </summary>
        /// <remarks>
        /// 公費除外は考慮するが、有効期限、有効期間、患者氏名不一致、負担者番号誤り等は考慮しない
        /// </remarks>
        public IEnumerable<I公的負担> Get負担者()
        {
            // Lazy iterator: the 受付 is read when enumeration starts, not at the call. Every 保険者 is
            // yielded; 公費 are yielded by position unless excluded. For example, 公費除外 = Second over
            // [保険者, A, B] yields 保険者 and A. Positions past 4 match no case and are never yielded.
            var 受付 = this.Get受付();
            var 公費番号 = 1;
            var it = 受付.全点数計算.公的負担List.GetEnumerator();
            while (it.MoveNext()) {
                if (it.Current is I保険者) {
                    yield return it.Current;
                    continue;
                }
                if (it.Current is I公費) {
                    switch (公費番号) {
                        case 1:
                            if ((this.公費除外 & 公費除外Flags.First) == 公費除外Flags.None) {
                                yield return it.Current;
                            }
                            break;
                        case 2:
                            if ((this.公費除外 & 公費除外Flags.Second) == 公費除外Flags.None) {
                                yield return it.Current;
                            }
                            break;
                        case 3:
                            if ((this.公費除外 & 公費除外Flags.Third) == 公費除外Flags.None) {
                                yield return it.Current;
                            }
                            break;
                        case 4:
                            if ((this.公費除外 & 公費除外Flags.Fourth) == 公費除外Flags.None) {
                                yield return it.Current;
                            }
                            break;
                    }
                    ++公費番号;
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty sequence when no 調剤管理料 code applies. Otherwise it uses
        /// the same payers as 薬剤調製料.
        /// </summary>
        public IEnumerable<I公的負担> Get調剤管理料_負担者(
            [SuppressMessage("Microsoft.Reliability", "CA2000:このスコープ内で再利用するため、オブジェクトを削除しないでください。")]IEnumerable<I公的負担> 公的負担List)
        {
            var coed = this.Get調剤管理料_コード();
            if (false == coed.HasValue) { return null; }
            return this.Get薬剤調製料_負担者(公的負担List);
        }
        #endregion

        #region "危うい２"

        /// <summary>
        /// Null when the 受付's count for the お薬手帳 addition is 0, or when the master has no matching
        /// 調剤管理料 for the form, merged quantity and date. The master's 調剤行為コード is cast to 薬学管理料コード.
        /// </summary>
        public 薬学管理料コード? Get調剤管理料_コード()
        {
            if (Get受付().Get薬学管理料回数(薬学管理料Types.患者がお薬手帳を持参している場合の加算) == 0) {
                return null;
            }
            var m = C調剤行為マスター.Get調剤行為_調剤管理料(this.全点数計算.剤形_算定, this.全点数計算.Get調剤数量_合算対象(), this.調剤日);
            if (m == null) { return null; }
            return (薬学管理料コード)m.調剤行為コード;
        }

        /// <summary>
        /// Null when there is no 調剤管理料 code. Otherwise it follows the same order as Get薬剤調製料_算定先No,
        /// except that for 一剤 it uses the highest-priority 調剤管理料 entry.
        /// </summary>
        public int? Get調剤管理料_算定先No(
            I調剤報酬明細 調剤報酬明細)
        {
            if (false == this.Get調剤管理料_コード().HasValue) { return null; }
            if (this.全点数計算.薬剤調製料_合算算定先 != null) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.薬剤調製料_合算算定先);
            }
            if (this.全点数計算.薬剤調製料_同一有効成分剤形算定先 != null) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.薬剤調製料_同一有効成分剤形算定先);
            }
            if (this.全点数計算.剤形_算定 == 剤形コード.一剤) {
                return 調剤報酬明細.Get処方番号(this.全点数計算.同一剤のうち調剤管理料最優先調剤.処方);
            }
            return 調剤報酬明細.Get処方番号(this.処方);
        }
        #endregion
   }
}
