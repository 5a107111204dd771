/*
 * Builds an editable reception record from a prescription read from a CSV file, gathering the
 * prescriptions being edited together and working out which patient they belong to. The
 * constructor copies the prescriptions already held by the file's reception in progress, appends
 * the new prescription, loads the MEDMAS and MEDDOC tables into a private ReceptDataSet, and then
 * resolves the patient. The patient lookup narrows the file's patient list with insurance, birth
 * date, kanji name and kana name filters in turn, skipping any filter that would leave no
 * candidates. 同一内容で新規作成 later turns this state into a new reception under the resolved patient,
 * copying the reason fields and asking each child prescription to copy itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Properties;
using SimpleInjector;



namespace RPPMAN.Models.PrescriptionCSV {
    /// <summary>
    /// Reception used while a CSV prescription is being edited; its state is the child prescription
    /// list, the loaded master tables, the resolved patient and the two 先発理由 fields.
    /// </summary>
    public class 受付ForEdit : I受付 {

        #region Private

        /// <summary>
        /// Prescription passed to the constructor; it is also the last entry of children.
        /// </summary>
        private readonly I処方せん 処方せん;
        /// <summary>
        /// Prescriptions of this reception, in order: those copied from the file's reception in
        /// progress first, then the constructor's prescription last. BindingList raises list-change
        /// events, so bound controls follow additions and removals.
        /// </summary>
        private readonly BindingList<I処方せん> children;
        /// <summary>
        /// Dataset owned by this instance and filled once in the constructor; the MEDMAS and MEDDOC
        /// properties hand out its tables.
        /// </summary>
        private readonly ReceptDataSet dataSet;

        #endregion
        #region Constructor

        /// <summary>
        /// prescriptionFile must not be null because it is read before anything else. The database
        /// tables are filled on every construction, so each new instance reads MEDMAS and MEDDOC
        /// again.
        /// </summary>
        public 受付ForEdit(I処方せん 処方せん, PrescriptionCSV prescriptionFile) {
            this.処方せん = 処方せん;
            this.children = new BindingList<I処方せん>();
            // The earlier prescriptions go into a new list, so adding to or removing from this
            // reception's Children does not change the list of the reception in progress, though
            // both lists refer to the same prescription objects.
            if (prescriptionFile.編集中の受付 != null) {
                foreach(I処方せん pre in prescriptionFile.編集中の受付.Children) {
                    this.children.Add(pre);
                }
            }
            this.children.Add(処方せん);
            this.dataSet = new ReceptDataSet();
            // The using block disposes each table adapter as soon as its Fill has loaded rows into
            // the matching typed table.
            using (var tableAdapter = new ReceptDataSetTableAdapters.MEDMASTableAdapter()) {
                tableAdapter.Fill(dataSet.MEDMAS);
            }
            using (var tableAdapter = new ReceptDataSetTableAdapters.MEDDOCTableAdapter()) {
                tableAdapter.Fill(dataSet.MEDDOC);
            }
            // The patient may be null here when the file's patient list is null or the filters do
            // not end on a single, well-supported candidate.
            this.患者 = this.Find患者(prescriptionFile);
            // The text starts as an empty string, while 先発理由Code keeps its default value.
            this.先発理由Text = "";
        }

        /// <summary>
        /// Returns the patient of the file's reception in progress when there is one, without any
        /// matching. Otherwise the four filters are applied one after another to the file's patient
        /// list, and the result is accepted only if exactly one patient remains and at least two
        /// filters actually narrowed the set. Example: of three patients, the insurance filter
        /// keeps two (count 1), the birth date filter keeps none and is skipped, the kanji name
        /// filter keeps one (count 2), and the kana filter keeps it (count 3), so that patient is
        /// returned.
        /// </summary>
        private I患者 Find患者(PrescriptionCSV prescriptionFile) {
            if (prescriptionFile.編集中の受付 != null) {
                return prescriptionFile.編集中の受付.患者;
            }
            // Order matters: the insurance filter runs first, so the later filters only choose
            // among insured matches whenever at least one insurance match exists.
            IEnumerable<Func<I患者, bool>> predicates = new[] {
                new Func<I患者, bool>(x => x.保険者番号.EqualsIgnoreKind(prescriptionFile.保険者番号) &&
                    x.被保険者記号.EqualsIgnoreKind(prescriptionFile.被保険者証記号) &&
                    x.被保険者番号.EqualsIgnoreKind(prescriptionFile.被保険者証番号)),
                new Func<I患者, bool>(x => x.生年月日 == prescriptionFile.患者生年月日),
                new Func<I患者, bool>(x => x.氏名.EqualsIgnoreKind(prescriptionFile.患者漢字氏名)),
                new Func<I患者, bool>(x => x.フリガナ.EqualsIgnoreKind(prescriptionFile.患者カナ氏名)),
            };
            IEnumerable<I患者> list = prescriptionFile.患者List;
            IEnumerable<I患者> prev = list;
            int count = 0;
            // A null list ends the search with no patient. An empty list makes every filter find
            // nothing, so count stays 0 and null is returned.
            if (list == null) {
                return null;
            }
            foreach (var pred in predicates) {
                // Where is deferred, so each Any and the final Count enumerate the original list
                // again through every filter kept so far.
                list = list.Where(pred);
                if (!list.Any()) {
                    // Restoring the previous set throws away a filter that matched no one, and
                    // continue keeps it out of count.
                    list = prev;
                    continue;
                }
                prev = list;
                count++;
            }
            // Requiring two applied filters means a single matching filter alone never selects a
            // patient, even when it leaves exactly one candidate.
            if (list.Count() == 1 && count >= 2) {
                return list.First();
            }
            return null;
        }
        #endregion
        #region ICompositeModelBase<IRPPSTMHISTRow,IRPPSTMBYOINRow,I処方せん>

        /// <summary>
        /// Returns the same table instance that the constructor filled, not a fresh copy per call.
        /// </summary>
        public ReceptDataSetInterfaces.IMEDMASDataTable MEDMAS {
            get {
                return this.dataSet.MEDMAS;
            }
        }
        public ReceptDataSetInterfaces.IMEDDOCDataTable MEDDOC {
            get {
                return this.dataSet.MEDDOC;
            }
        }
        #endregion
        #region IPersonModelBase

        /// <summary>
        /// Set by the constructor from Find患者; 資格確認Text and 同一内容で新規作成 read it.
        /// </summary>
        public I患者 患者 { get; set; }
        #endregion
        #region I受付

        public int ID => throw new NotImplementedException();

        public DateTime 調剤日 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public 時間加算区分コード 受付時間区分 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public BindingList<I摘要> 摘要List => throw new NotImplementedException();

        public int 患者負担金額_入力値 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// Unlike most members of this class, the two 先発理由 properties are plain stored values, and
        /// 同一内容で新規作成 copies both into the new reception.
        /// </summary>
        public コメントコード 先発理由Code { get; set; }
        public string 先発理由Text { get; set; }
        public DateTime? 時間加算日時 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public I調剤行為マスター 調剤基本料 => throw new NotImplementedException();

        public I受付レセプト一部負担金額計算 レセプト一部負担金額計算 => throw new NotImplementedException();

        public I受付患者負担金額計算 患者負担金額計算 => throw new NotImplementedException();

        public I受付国公費一部負担金額計算 国公費一部負担金額計算 => throw new NotImplementedException();

        public I受付全点数計算 全点数計算 => throw new NotImplementedException();

        public I受付保険一部負担金額計算 保険一部負担金額計算 => throw new NotImplementedException();

        public I受付保険単独分点数計算 保険単独分点数計算 => throw new NotImplementedException();

        public int 基準調剤種別 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public 調剤基本料加算コード 後発医薬品調剤体制 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int 合計金額 => throw new NotImplementedException();

        public ReadOnlyCollection<I薬学管理料> 薬学管理料List => throw new NotImplementedException();

        #endregion
        #region ICompositeModelBase<IRPPSTMHISTRow, IRPPSTMBYOINRow, I処方せん>

        /// <summary>
        /// Returns the internal list itself, so callers that add or remove prescriptions change
        /// this reception directly.
        /// </summary>
        public BindingList<I処方せん> Children { get { return children; } }

        public ReceptDataSetInterfaces.IRPPSTMHISTRow DataRow => throw new NotImplementedException();
        #endregion

        #region IModelBase

        public IModelSet ModelSet => throw new NotImplementedException();

        public IModelBase Parent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        #endregion
        #region IPersonModelBase

        public string フリガナ { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 氏名 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public 男女区分コード 性別 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Is男 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Is女 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public DateTime 生年月日 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Tel { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 住所1 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 住所2 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Is被保険者 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Is被扶養者 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 本人_家族 => throw new NotImplementedException();

        public string 保険者番号 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 保険者名 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 被保険者記号 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 被保険者番号 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string 公費負担者1 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費受給者1 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public decimal? 公費負担割合1 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費負担者2 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費受給者2 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public decimal? 公費負担割合2 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費負担者3 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費受給者3 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public decimal? 公費負担割合3 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費負担者4 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 公費受給者4 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public decimal? 公費負担割合4 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string 乳障母傷 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int 情報レベル { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool 先発品印字 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public decimal 一部負担金の割合 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Iレセプト特記事項List レセプト特記事項 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public 一部負担金区分コード 一部負担金区分 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool 多数回該当 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public 減免区分コード 減免区分 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 減免割合 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string 減免金額 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string 生年月日String => throw new NotImplementedException();

        public string 住所 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public DateTime 判定基準日 => throw new NotImplementedException();

        public 服薬管理指導料種別 服薬管理指導料種別 => throw new NotImplementedException();

        public string 枝番 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string NsipsCode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// Passes through the patient's text, or gives null when no patient was resolved.
        /// </summary>
        public string 資格確認Text { get { return this.患者?.資格確認Text; } }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the handlers with this instance as sender; when no handler is attached, the
        /// null-conditional call does nothing.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs e) {
            this.PropertyChanged?.Invoke(this, e);
        }

        public void Calc依存フィールド() {
            throw new NotImplementedException();
        }

        public int CompareTo(I受付 other) {
            throw new NotImplementedException();
        }

        public void Delete() {
            throw new NotImplementedException();
        }

        public string Dump() {
            throw new NotImplementedException();
        }

        public I処方せん FindChild(ReceptDataSetInterfaces.IRPPSTMBYOINRow row) {
            throw new NotImplementedException();
        }

        public I摘要 Find摘要(ReceptDataSetInterfaces.IRPPSTMTEKIYOURow tekiyou) {
            throw new NotImplementedException();
        }

        public IEnumerable<I公的負担> GetAny調剤負担者(IEnumerable<I公的負担> 公的負担List) {
            throw new NotImplementedException();
        }

        public string GetWarningText() {
            throw new NotImplementedException();
        }
        public string GetErrorText() {
            throw new NotImplementedException();
        }

        public I保険者 Get保険() {
            throw new NotImplementedException();
        }
        public string Get先発理由簡略Text() {
            throw new NotImplementedException();
        }

        public IEnumerable<I医薬品> Get全医薬品() {
            throw new NotImplementedException();
        }

        public IEnumerable<I相互作用> Get全相互作用() {
            throw new NotImplementedException();
        }

        public IEnumerable<I調剤> Get全調剤() {
            throw new NotImplementedException();
        }

        public IEnumerable<I調剤> Get全調剤_自動生成込み() {
            throw new NotImplementedException();
        }

        public I公的負担List Get公的負担List() {
            throw new NotImplementedException();
        }

        public I公費 Get公費1() {
            throw new NotImplementedException();
        }

        public I公費 Get公費2() {
            throw new NotImplementedException();
        }

        public I公費 Get公費3() {
            throw new NotImplementedException();
        }

        public I公費 Get公費4() {
            throw new NotImplementedException();
        }

        public int? Get分割指示回数() {
            throw new NotImplementedException();
        }

        public DateTime Get前回使用日(string knpplus) {
            throw new NotImplementedException();
        }

        public DateTime Get前回調剤日(I薬価基準コード 薬価基準) {
            throw new NotImplementedException();
        }

        public int Get合計点数(I公的負担 公的負担) {
            throw new NotImplementedException();
        }

        public IEnumerable<I受付> Get最近の受付List() {
            throw new NotImplementedException();
        }

        public int Get服薬期間() {
            throw new NotImplementedException();
        }

        public int Get薬学管理料回数(薬学管理料Types type) {
            throw new NotImplementedException();
        }

        public string Get薬学管理料記号(薬学管理料Types type) {
            throw new NotImplementedException();
        }

        public IEnumerable<I公的負担> Get調剤基本料_負担者(IEnumerable<I公的負担> 公的負担List) {
            throw new NotImplementedException();
        }

        public IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List, Predicate<I公費> pred) {
            throw new NotImplementedException();
        }

        public I受付負担者別点数計算 Get負担者別点数計算(I公的負担 負担者) {
            throw new NotImplementedException();
        }

        public bool Has居宅療養管理指導() {
            throw new NotImplementedException();
        }

        public bool Has相互作用() {
            throw new NotImplementedException();
        }

        public bool Is七十五歳到達月() {
            throw new NotImplementedException();
        }

        public bool Is先発理由摘要が必要() {
            throw new NotImplementedException();
        }

        public bool Is公費上限額入力が必要() {
            throw new NotImplementedException();
        }

        public bool Is受付回数にカウント(I公的負担 公的負担) {
            throw new NotImplementedException();
        }

        public bool Is同一医療機関(I受付 other) {
            throw new NotImplementedException();
        }

        public bool Is後期高齢者() {
            throw new NotImplementedException();
        }

        public bool Is後期高齢者点数適用() {
            throw new NotImplementedException();
        }

        public bool Is現役並み所得者() {
            throw new NotImplementedException();
        }

        public bool Is高齢受給者() {
            throw new NotImplementedException();
        }

        public bool Is高齢受給者(DateTime 判定基準日) {
            throw new NotImplementedException();
        }

        public bool Is後期高齢者窓口負担２割() {
            throw new NotImplementedException();
        }

        public void Load(ReceptDataSetInterfaces.IRPPSTMHISTRow row) {
            throw new NotImplementedException();
        }

        public I処方せん NewChild() {
            throw new NotImplementedException();
        }

        public I摘要 New摘要() {
            throw new NotImplementedException();
        }

        public void ResetCalc() {
            throw new NotImplementedException();
        }

        public void SetPersonData(IPersonModelBase from) {
            throw new NotImplementedException();
        }

        public void Set薬学管理料回数(薬学管理料Types type, int 回数) {
            throw new NotImplementedException();
        }
        public IEnumerable<I公的負担> 公費上限金額対象() {
            throw new NotImplementedException();
        }

        public int 前回までの月内居宅療養管理指導回数() {
            throw new NotImplementedException();
        }

        public DateTime 前回居宅療養管理指導日() {
            throw new NotImplementedException();
        }

        public 包括管理料等コード? 包括管理料等() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Needs a resolved 患者, because the new reception is created through 患者.NewChild and the
        /// code dereferences it with no null check. The steps run in this order: person data and
        /// the dispensing date first, then the reason fields, then the configured management fee
        /// counts, then the prescriptions. 薬価更新 and ResetCalc run last, after every prescription
        /// has been copied, so they work on the complete set.
        /// </summary>
        public I受付 同一内容で新規作成() {
            var 受付 = this.患者.NewChild();
            // The new reception is expected to start with no prescriptions, so that the loop below
            // adds only copies of this reception's children.
            RPPMAN.Logger.Assert(受付.Children.Count == 0);
            受付.SetPersonData(this.患者);
            // The dispensing date is today's date, not the date of the source reception.
            受付.調剤日 = DateTime.Today;
            受付.先発理由Code = this.先発理由Code;
            受付.先発理由Text = this.先発理由Text;
            // When the configuration's HisFlag is on, the new reception starts with a count of 1
            // for both the ordinary medication history fee and the photo medication guidance fee.
            if (RPPCFG.Instance.HisFlag) {
                受付.Set薬学管理料回数(薬学管理料Types.薬剤服用歴管理料_通常, 1);
                受付.Set薬学管理料回数(薬学管理料Types.写真付き服薬管理指導料, 1);
            }
            // A separate configuration switch decides whether the 調剤管理料 count also starts at 1.
            if (RPPCFG.Instance.新規受付調剤管理料) {
                受付.Set薬学管理料回数(薬学管理料Types.調剤管理料, 1);
            }
            // Each prescription receives the new reception and copies itself into it, so the
            // copies follow the order of Children.
            foreach (var 処方せん in this.Children) {
                処方せん.同一内容で新規作成(受付);
            }
            受付.薬価更新();
            受付.ResetCalc();
            return 受付;
        }

        public void 薬価更新() {
            throw new NotImplementedException();
        }
    }
}
