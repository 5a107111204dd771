/*
 * Defines the returned-receipt records (pharmacy header, reasons, totals) and a record-management
 * and a history record, each a ReceptRecord tagged with a レコード識別情報 identifier. Every field
 * property carries a 項目 attribute giving its ordinal, character mode, length and fixed or variable
 * form, and ordinals start at 2 in each class. Settable properties store into a private field and
 * then call OnTextChanged. Properties without setters return a constant or null. The remarks on
 * the header record give the order: header, zero or more reasons, then totals.
 */
using System;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
	/// <summary>
	/// 本ファイルは、返戻情報の定義を規程する。
	/// </summary>

	/// <summary>
    /// 返戻薬局を格納するクラス
	/// </summary>
	/// <remarks>
    /// 返戻薬局単位ファイルは、当該薬局のレセプトに対する返戻に関する情報を規程する。
	/// 
    /// 返戻が存在した場合は、
	/// 返戻薬局
	/// 返戻理由 0件以上
	/// 返戻合計
	/// の順に並ぶ
	/// </remarks>
	[レコード識別情報("HY")]
    public class 返戻薬局Record : ReceptRecord
    {

        #region メンバ
        /// <summary>
        /// These fields keep their defaults (0 for the enums and the integer, DateTime.MinValue for
        /// the month) until a setter runs.
        /// </summary>
        private 審査支払機関コード m_審査支払機関;
        private DateTime m_請求年月;
        private 都道府県コード m_都道府県;
        private Int32 m_薬局コード;
        #endregion
        #region プロパティ

        /// <summary>
        /// 審査支払機関
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定
        /// 1:社会保険診療報酬支払基金
        /// 3:国民健康保険団体連合会
        /// </remarks>
        [項目(2, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public 審査支払機関コード 審査支払機関
        {
            get { return m_審査支払機関; }
            set
            {
                // The field is assigned before OnTextChanged, so the getter already returns the
                // new value while the notification runs. Every setter in this file keeps this
                // order.
                this.m_審査支払機関 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// 請求年月
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定 YYYYMM
        /// </remarks>
        [項目(3, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定, true)]
        public DateTime 請求年月
        {
            get { return m_請求年月; }
            set
            {
                this.m_請求年月 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// 都道府県
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定
        /// 01:北海道、
        /// 02:青森、
        /// 03:岩手
        /// 04:宮城
        /// 05:秋田
        /// 06:山形
        /// 07:福島
        /// 08:茨城
        /// 09:栃木
        /// 10:群馬
        /// 11:埼玉
        /// 12:千葉
        /// 13:東京
        /// 14:神奈川
        /// 15:新潟
        /// 16:富山
        /// 17:石川
        /// 18:福井
        /// 19:山梨
        /// 20:長野
        /// 21:岐阜
        /// 22:静岡
        /// 23:愛知
        /// 24:三重
        /// 25:滋賀
        /// 26:京都
        /// 27:大阪
        /// 28:兵庫
        /// 29:奈良
        /// 30:和歌山
        /// 31:鳥取
        /// 32:島根
        /// 33:岡山
        /// 34:広島
        /// 35:山口
        /// 36:徳島
        /// 37:香川
        /// 38:愛媛
        /// 39:高知
        /// 40:福岡
        /// 41:佐賀
        /// 42:長崎
        /// 43:熊本
        /// 44:大分
        /// 45:宮崎
        /// 46:鹿児島
        /// 47:沖縄
        /// </remarks>
        [項目(4, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public 都道府県コード 都道府県
        {
            // The attribute declares two digits, matching the codes 01 to 47 listed in the
            // remarks.
            get { return m_都道府県; }
            set
            {
                this.m_都道府県 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// 点数表コード
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定
        /// 4:薬局調剤報酬請求書
        /// </remarks>
        [項目(5, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public Int32 点数表コード { get { return (Int32)RPPMAN.Enums.点数表コード.薬局調剤; } }

        /// <summary>
        /// 薬局コード
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定 
        /// 薬局の個別の番号。
        /// </remarks>
        [項目(6, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.固定, true)]
        public Int32 薬局コード
        {
            get { return m_薬局コード; }
            set
            {
                this.m_薬局コード = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// マルチボリューム識別情報
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定
        /// 00:マルチボリューム対象外
        /// </remarks>
        [項目(7, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public Int32 マルチボリューム識別情報 { get { return (Int32)0; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Adds nothing to the base constructor. 点数表コード and マルチボリューム識別情報 need no fields because
        /// they return constants.
        /// </summary>
        public 返戻薬局Record()
            : base()
        {
        }
        #endregion
    }


    /// <summary>
    /// 返戻合計情報を格納するクラス
	/// </summary>
	/// <remarks>
    /// 返戻合計情報ファイルは、当該薬局のレセプトに対する返戻の件数、点数の合計を規程する。
    /// このファイルは、返戻が存在する場合にのみ出力されます。
	/// </remarks>
	[レコード識別情報("HG")]
    public class 返戻合計Record : ReceptRecord
    {
        #region メンバ
        /// <summary>
        /// The totals are plain Int32 values; the attribute gives 総合計点数 a length of ten.
        /// </summary>
        private Int32 m_総件数;
        private Int32 m_総合計点数;
        #endregion
        #region プロパティ

        /// <summary>
        /// 総件数
        /// </summary>
        /// <returns></returns>
        /// <remarks>可変</remarks>
        [項目(2, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public Int32 総件数
        {
            // Returns the stored total as it is; nothing here adds up the reason records.
            get { return m_総件数; }
            set
            {
                this.m_総件数 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// 総点数合計
        /// </summary>
        /// <returns></returns>
        /// <remarks>可変</remarks>
        [項目(3, 項目Attribute.Modes.数字, 10, 項目Attribute.項目形式Types.可変)]
        public Int32 総合計点数
        {
            get { return m_総合計点数; }
            set
            {
                this.m_総合計点数 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// マルチボリューム識別情報
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定
        /// 99
        /// </remarks>
        [項目(4, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
        public Int32 マルチボリューム識別情報 { get { return (Int32)99; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Unlike the header, this record fixes マルチボリューム識別情報 at 99 instead of 0, and its 項目
        /// attributes omit the trailing true argument that the header's fields pass.
        /// </summary>
        public 返戻合計Record()
            : base()
        {
        }
        #endregion
    }



    /// <summary>
    /// 返戻理由を格納するクラス
	/// </summary>
	/// <remarks>
    /// 返戻理由ファイルは、当該薬局のレセプトについての返戻の理由を規程する。
    /// このファイルは、なんらかの返戻レセプトが存在する場合にのみ出力されます。
	/// </remarks>
	[レコード識別情報("HR")]
    public class 返戻理由Record : ReceptRecord
    {
        #region メンバ
        private DateTime m_処理年月; //厳密にはこのレセプトの作成月
        /// <summary>
        /// Holds the enum's zero value until it is set.
        /// </summary>
        private 返戻区分コード m_返戻区分;
        private String m_返戻事由コード;
        private String m_返戻理由;
        private String m_補足事項;
        /// <summary>
        /// Nullable, so an absent correction value or 増減点連絡書 month stays null instead of 0 or
        /// DateTime.MinValue.
        /// </summary>
        private Int32? m_補正情報;
        private DateTime? m_増減点連絡書年月;
        /// <summary>
        /// Both search numbers are strings even though their attributes declare 数字 mode with length
        /// 30, so the number text, including any leading zeros, is kept exactly as assigned.
        /// </summary>
        private String m_検索番号;
        private String m_複数レセプト検索番号;
        #endregion
        #region プロパティ

        /// <summary>
        /// 処理年月
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定 YYYYMM
        /// このレセプトの作成月
        /// </remarks>
        [項目(2, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定, true)]
        public DateTime 処理年月
        {
            get { return m_処理年月; }
            set
            {
                this.m_処理年月 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 返戻区分
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 固定 
        /// </remarks>
        [項目(3, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public 返戻区分コード 返戻区分
        {
            get { return m_返戻区分; }
            set
            {
                this.m_返戻区分 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 返戻事由コード
        /// </summary>
        /// <returns></returns>
        [項目(4, 項目Attribute.Modes.英数, 5, 項目Attribute.項目形式Types.可変)]
        public String 返戻事由コード
        {
            // Uses 英数 mode with length 5, so letters are allowed here, unlike the numeric fields
            // around it.
            get { return m_返戻事由コード; }
            set
            {
                this.m_返戻事由コード = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 返戻理由
        /// </summary>
        /// <returns></returns>
        [項目(5, 項目Attribute.Modes.漢字, 1000, 項目Attribute.項目形式Types.可変)]
        public String 返戻理由
        {
            get { return m_返戻理由; }
            set
            {
                // 返戻理由 and 補足事項 are the only fields in this class in 漢字 mode, each declared with
                // length 1000.
                this.m_返戻理由 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 補足事項
        /// </summary>
        /// <returns></returns>
        [項目(6, 項目Attribute.Modes.漢字, 1000, 項目Attribute.項目形式Types.可変)]
        public String 補足事項
        {
            get { return m_補足事項; }
            set
            {
                this.m_補足事項 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 補正情報
        /// </summary>
        /// <returns></returns>
        [項目(7, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
        public Int32? 補正情報
        {
            get { return m_補正情報; }
            set
            {
                // Assigning null clears the value and still calls OnTextChanged.
                this.m_補正情報 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 増減点連絡書年月
        /// </summary>
        /// <returns></returns>
        [項目(8, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定)]
        public DateTime? 増減点連絡書年月
        {
            // Null means no 増減点連絡書 month is set, even though the attribute declares it fixed with
            // length 5.
            get { return m_増減点連絡書年月; }
            set
            {
                this.m_増減点連絡書年月 = value;
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// 検索番号
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 仕様に記述はないが レセプト全体を検索
        /// </remarks>
        [項目(9, 項目Attribute.Modes.数字, 30, 項目Attribute.項目形式Types.可変)]
        public String 検索番号
        {
            get { return m_検索番号; }
            set
            {
                this.m_検索番号 = value;
                this.OnTextChanged();
            }
        }


        /// <summary>
        /// 複数レセプト検索番号
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// 仕様に記述はないが 同一の返戻理由を含む複数のレセプトを検索するための番号
        /// </remarks>
        [項目(10, 項目Attribute.Modes.数字, 30, 項目Attribute.項目形式Types.可変)]
        public String 複数レセプト検索番号
        {
            get { return m_複数レセプト検索番号; }
            set
            {
                this.m_複数レセプト検索番号 = value;
                this.OnTextChanged();
            }
        }

        /// <summary>
        /// 予備１
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        [項目(11, 項目Attribute.Modes.英数, 5, 項目Attribute.項目形式Types.可変)]
        public Object 予備1 { get { return null; } }

        /// <summary>
        /// 予備２
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        [項目(12, 項目Attribute.Modes.英数または漢字, 10, 項目Attribute.項目形式Types.可変)]
        public Object 予備2 { get { return null; } }

        /// <summary>
        /// 予備３
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        [項目(13, 項目Attribute.Modes.英数または漢字, 30, 項目Attribute.項目形式Types.可変)]
        public Object 予備3 { get { return null; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The three 予備 properties need no fields because they have no setters and always return
        /// null.
        /// </summary>
        public 返戻理由Record()
            : base()
        {
        }
        #endregion
    }

    /// <summary>
    /// レコード管理情報格納するクラス
	/// </summary>
	/// <remarks>
	/// </remarks>
	[レコード識別情報("RC")]
    public class レコード管理情報Record : ReceptRecord
    {
        #region メンバ

        /// <summary>
        /// The single free-text field; its attribute declares 英数 mode with length 100.
        /// </summary>
        private String m_管理情報;
        #endregion
        #region プロパティ
        /// <summary>
        /// 管理情報
        /// </summary>
        /// <returns></returns>
        [項目(2,項目Attribute.Modes.英数,100, 項目Attribute.項目形式Types.可変)]
        public String 管理情報 { 
            get{return m_管理情報;}
            set
            {
                this.m_管理情報 = value;

                this.OnTextChanged();
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Like the other records, adds nothing beyond the base constructor, so 管理情報 starts as
        /// null.
        /// </summary>
        public レコード管理情報Record()
            : base()
        {
        }
        #endregion
    }

    /// <summary>
    /// 履歴管理情報保存クラス
    /// </summary>
    [レコード識別情報("8")]
    public class 履歴管理情報Record : ReceptRecord
    {
        #region メンバ
        /// <summary>
        /// 行番号 and 枝番号 are declared five and three digits wide, and both start at 0.
        /// </summary>
        private Int32 m_行番号;
        private Int32 m_枝番号;
        /// <summary>
        /// A one-element array created with the record. readonly fixes the array but not its slot,
        /// so RecordList returns this same array, and the element at index 0, which starts null,
        /// can be replaced through it.
        /// </summary>
        private readonly RPPMAN.Records.ReceptRecord[] m_レコード = new RPPMAN.Records.ReceptRecord[1];
        #endregion


        #region プロパティ

        #region 部品保存用

        /// <summary>
        /// 行番号
        /// </summary>
        /// <returns></returns>
        [項目(2, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.可変)]
        public Int32 行番号
        {
            get { return m_行番号; }
            set
            {
                this.m_行番号 = value;
                this.OnTextChanged();
            }
        }


        /// <summary>
        /// 枝番号
        /// </summary>
        /// <returns></returns>
        [項目(3, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
        public Int32 枝番号
        {
            get { return m_枝番号; }
            set
            {
                this.m_枝番号 = value;
                this.OnTextChanged();
            }
        }
        #endregion

        /// <summary>
        /// レセプトのレコードリスト
        /// </summary>
        /// <returns></returns>
        [項目(4)]
        public ReceptRecord[] RecordList { get { return m_レコード; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The only field needing setup is the array, which its initializer creates before this
        /// body runs.
        /// </summary>
        public 履歴管理情報Record()
            : base()
        {
        }
        #endregion
    }
}
