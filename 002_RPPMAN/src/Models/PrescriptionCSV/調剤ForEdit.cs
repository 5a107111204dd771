/*
 * Wraps a 剤情報 and its owning 処方せん as an I調剤 that can be edited. The constructor keeps both objects
 * and builds a 処方ForEdit and an RPPSTMINFORowForEdit, each bound to this instance. It then derives
 * 処方せん上の数量 and 全体日数 from the 剤情報 quantities. The quantities, memos, 公費除外, 処方 and DataRow are
 * stored values, while 公費併用 is always false and Get公費 returns null. 同一内容で新規作成 copies the editable
 * values and every medicine into a new 調剤 created under another prescription.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using RPPMAN.Enums;
using RPPMAN.Helpers;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models.PrescriptionCSV
{
    /// <summary>
    /// 編集中の調剤情報クラスです
    /// </summary>
    public class 調剤ForEdit : I調剤
    {
        // フィールド
        private readonly I剤情報 剤情報;
        /// <summary>
        /// The owning prescription, set once in the constructor. It is returned by 処方せん and used by
        /// Get受付 to reach the reception.
        /// </summary>
        private readonly I処方せん _処方せん;
        /// <summary>
        /// Built once in the constructor and readonly afterwards, so DataRow always returns this
        /// same row object for the life of the instance.
        /// </summary>
        private readonly IRPPSTMINFORow datarow;

        /// <summary>
        /// 調剤インスタンスを初期化します
        /// </summary>
        /// <param name="処方せん"></param>
        public 調剤ForEdit(I剤情報 剤情報, I処方せん 処方せん)
        {
            this.剤情報 = 剤情報;
            _処方せん = 処方せん;
            // 処方 and the row receive this instance while the constructor is still running. _処方せん
            // is already set at this point, but 処方せん上の数量 and 全体日数 still read 0 and 公費除外 still
            // holds its default, so anything these objects read from this during construction sees
            // those values.
            this.処方 = new 処方ForEdit(this, 剤情報);
            datarow = new RPPSTMINFORowForEdit(this);

            // Prefers the per-split quantity when the 剤情報 has one and falls back to the whole 調剤数量
            // otherwise. For example, 分割回ごと調剤数量 = 7 with 調剤数量 = 28 gives 7, and a null 分割回ごと調剤数量
            // with 調剤数量 = 28 gives 28.
            this.処方せん上の数量 = 剤情報.分割回ごと調剤数量.HasValue
                    ? 剤情報.分割回ごと調剤数量.Value
                    : 剤情報.調剤数量;

            // A null 総調剤数量 becomes 0, so after construction a missing value and a real 0 look the
            // same in 全体日数.
            this.全体日数 = 剤情報.総調剤数量.HasValue
                    ? 剤情報.総調剤数量.Value
                    : 0;

            // Starts with no flags set; 同一内容で新規作成 later copies whatever value this property holds
            // at that time.
            this.公費除外 = 公費除外Flags.NONE;
        }

        #region I調剤 の実装

        /// <summary>
        /// Initialized in the constructor to a 処方ForEdit built from the same 剤情報. 同一内容で新規作成 reads
        /// its 剤形, 用法, 剤判定 and Children to build the copy.
        /// </summary>
        public I処方 処方 { get; set; }

        /// <summary>
        /// Filled from 剤情報 in the constructor and copied unchanged by 同一内容で新規作成.
        /// </summary>
        public int 処方せん上の数量 { get; set; }

        /// <summary>
        /// 印刷用メモを<see cref="string" />型の値として取得および設定します
        /// </summary>
        public string 印刷用メモ { get; set; }

        /// <summary>
        /// 調剤数量_入力値を取得します
        /// </summary>
        public int 調剤数量_入力値
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 調剤日を取得および設定します
        /// </summary>
        public DateTime 調剤日
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 分割調剤_分割区分を取得および設定します
        /// </summary>
        public int? 分割調剤_分割区分
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 分割調剤_種類を取得および設定します
        /// </summary>
        public 分割調剤種類コード? 分割調剤_種類
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 分割調剤_前回を取得および設定します
        /// </summary>
        public I調剤 分割調剤_前回
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 加算料を取得および設定します
        /// </summary>
        public 加算料コード? 製剤
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 全体日数を取得および設定します
        /// </summary>
        public int 全体日数 { get; set; }

        /// <summary>
        /// 製剤日数を取得および設定します
        /// </summary>
        public int 製剤日数
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 公費併用を取得します
        /// </summary>
        public bool 公費併用
        {
            // Fixed at false; this model holds no public expense data, and Get公費 returns null to
            // match.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 管理用メモを取得および設定します
        /// </summary>
        public string 管理用メモ { get; set; }

        /// <summary>
        /// Read-only view of the prescription passed to the constructor. If that argument was null,
        /// this returns null and Get受付 throws.
        /// </summary>
        public I処方せん 処方せん
        {
            get
            {
                return this._処方せん;
            }
        }

        /// <summary>
        /// 全点数計算を取得します
        /// </summary>
        public I調剤全点数計算 全点数計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// レセプト一部負担金額計算を取得します
        /// </summary>
        public I調剤負担金額計算Base レセプト一部負担金額計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 保険一部負担金額計算を取得します
        /// </summary>
        public I調剤負担金額計算Base 保険一部負担金額計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 国公費一部負担金額計算を取得します
        /// </summary>
        public I調剤負担金額計算Base 国公費一部負担金額計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 患者負担金額計算を取得します
        /// </summary>
        public I調剤負担金額計算Base 患者負担金額計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public I調剤保険単独分点数計算 保険単独分点数計算
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IRPPSTMINFORow DataRow
        {
            get
            {
                return this.datarow;
            }
        }

        public IModelSet ModelSet
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IModelBase Parent
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The constructor sets NONE, and 同一内容で新規作成 copies the current value to the new 調剤
        /// unchanged.
        /// </summary>
        public 公費除外Flags 公費除外 { get; set; }

        #endregion I調剤 の実装

        #region INotifyPropertyChanged メンバ

        /// <summary>
        /// プロパティの値が変更されたときに発生します
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this instance as sender and does nothing when no handler is
        /// subscribed.
        /// </summary>
        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        #endregion INotifyPropertyChanged メンバ

        /// <summary>
        /// 依存フィールドを計算します
        /// </summary>
        public void Calc依存フィールド()
        {
            throw new NotImplementedException();
        }

        public I調剤 Clone()
        {
            throw new NotImplementedException();
        }

        public int CompareTo(I調剤 other)
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public string Dump()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// エラーの内容を文字列型で取得します
        /// </summary>
        /// <returns>エラーが無ければ<c>null</c>か空を返します</returns>
        public string GetWarningText()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// エラーの内容を文字列型で取得します
        /// </summary>
        /// <returns>エラーが無ければ<c>null</c>か空を返します</returns>
        public string GetErrorText()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null for every index v, which matches 公費併用 being false.
        /// </summary>
        public I公費 Get公費(int v)
        {
            return null;
        }

        /// <summary>
        /// Reaches the reception through the owning prescription, so a null 処方せん causes a
        /// NullReferenceException here.
        /// </summary>
        public I受付 Get受付()
        {
            return this.処方せん.処方せん受付;
        }

        public string Get数量単位()
        {
            throw new NotImplementedException();
        }

        public 混合区分コード? Get混合区分()
        {
            throw new NotImplementedException();
        }

        public 薬剤調製料コード? Get薬剤調製料_コード()
        {
            throw new NotImplementedException();
        }

        public int Get薬剤調製料_算定先No(I調剤報酬明細 調剤報酬明細)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<I公的負担> Get薬剤調製料_負担者(IEnumerable<I公的負担> enumerable)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<I公的負担> Get薬剤料_負担者(IEnumerable<I公的負担> enumerable)
        {
            throw new NotImplementedException();
        }

        public I調剤負担者別点数計算 Get負担者別点数計算(I公的負担 対象負担者)
        {
            throw new NotImplementedException();
        }

        public bool Is医薬品を同一処方欄にまとめられる(I調剤 other調剤)
        {
            throw new NotImplementedException();
        }

        public bool Is同一剤のうちこの調剤で薬剤調製料算定(I加算料 加算料)
        {
            throw new NotImplementedException();
        }

        public bool Is算定可能数判定において同一種別扱い(I調剤 other_調剤)
        {
            throw new NotImplementedException();
        }

        public void Load(IRPPSTMINFORow row)
        {
            throw new NotImplementedException();
        }

        public void ResetCalc()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// このインスタンスと同一内容の新しい Child インスタンスを、指定した <see cref="I処方せん" /> インスタンスの Children に登録したうえで返します
        /// </summary>
        /// <param name="dest_処方せん">新規作成する処方を、Childrenに追加すべき処方せんインスタンス</param>
        /// <returns><paramref name="dest_処方せん" />のChildrenに登録された新規調剤インスタンス</returns>
        public I調剤 同一内容で新規作成(I処方せん dest_処方せん)
        {
            // The copy comes from dest_処方せん.NewChild(), so its concrete type is whatever that
            // prescription creates, and it is already registered before any value is copied into
            // it.
            I調剤 同一内容の調剤 = dest_処方せん.NewChild();

            // Copies only 剤形, 用法, 公費除外, 剤判定 and 処方せん上の数量. Other values such as 全体日数, 印刷用メモ and
            // 管理用メモ keep whatever defaults the new child has.
            同一内容の調剤.処方.剤形 = this.処方.剤形;
            同一内容の調剤.処方.用法 = this.処方.用法;
            同一内容の調剤.公費除外 = this.公費除外;
            同一内容の調剤.処方.剤判定 = this.処方.剤判定;
            同一内容の調剤.処方せん上の数量 = this.処方せん上の数量;

            // Each medicine creates its own copy under the new 調剤's 処方, in the order Children
            // enumerates them.
            foreach (var 医薬品 in this.処方.Children)
            {
                医薬品.同一内容で新規作成(同一内容の調剤.処方);
            }

            return 同一内容の調剤;
        }

        public void 薬価更新(DateTime 調剤日)
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public bool Is負担対象(I公的負担 対象負担者)
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public int Get公費数()
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public IEnumerable<I公的負担> Get負担者()
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public IEnumerable<I公的負担> Get調剤管理料_負担者(IEnumerable<I公的負担> enumerable)
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public 薬学管理料コード? Get調剤管理料_コード()
        {
            throw new NotImplementedException();
        }

        [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "VB6からのポーティングプロジェクトにおけるリスク軽減のためです")]
        public int? Get調剤管理料_算定先No(I調剤報酬明細 調剤報酬明細)
        {
            throw new NotImplementedException();
        }
    }
}
