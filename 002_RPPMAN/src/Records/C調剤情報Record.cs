/*
 * Holds one CZ-tagged 調剤情報 record. Its values live in plain fields exposed through properties, and
 * each property attribute gives an item number, character mode, width and 固定 or 可変 form. Every
 * setter calls OnTextChanged. Ten 加算料 slots sit in a SubFieldCollection owned by the record, and
 * each 加算料 reports its own edits through the outer record it was built with. ToString trims the
 * tail of the base text when run before a cutoff date. Accept passes the record to a visitor's
 * Visit overload.
 */
using System;
using System.Collections.Generic;
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
	/// <summary>
	/// 調剤情報レコードモデルを表します。
	/// </summary>
	[レコード識別情報("CZ")]
	public class C調剤情報Record : ReceptRecord, I調剤情報Record
	{
		public C調剤情報Record()
		{
			// Ten slots owned by this record; the 加算料List setter writes into these same slots and
			// never replaces the collection.
			m_加算料 = new SubFieldCollection<加算料>(10, this);
		}

		public override string ToString()
		{
			var result = base.ToString();
			// The test uses the machine's current date, not 処方月日 or 調剤月日, so the same record
			// prints differently on either side of the cutoff.
			if (DateTime.Today < new DateTime(2024, 7, 1))
			{ //2024/6月までは、項目18以降はないものとして扱う
				// Cuts a fixed six characters from the end; base output shorter than six
				// characters makes Substring throw ArgumentOutOfRangeException.
				result = result.Substring(0, result.Length - 6);
			}
			return result;
		}

		/// <summary>
		/// Assigned only in the constructor; the property setter overwrites its slots and leaves
		/// the collection object in place.
		/// </summary>
		readonly SubFieldCollection<加算料> m_加算料;

		int m_医師番号;
		/// <summary>
		/// Dates that are never set hold DateTime.MinValue, because non-nullable fields cannot
		/// start as null.
		/// </summary>
		DateTime m_処方月日;
		DateTime m_調剤月日;
		int m_処方せん受付回;
		int m_調剤数量;
		I負担区分 m_薬剤調製料_負担区分;
		算定区分コード m_薬剤調製料_算定区分;
		int m_薬剤調製料_算定先No;
		薬剤調製料コード? m_薬剤調製料_コード;
		int? m_薬剤調製料_点数;
		int? m_分割調剤_分割区分;
		int? m_分割調剤_前回までの数量;
		int m_薬剤料_点数;
		int? m_一包化日数;
		分割調剤種類コード? m_分割調剤種類;
		int? m_分割調剤_前回までの一包化日数;
		調剤基本料加算コード? m_医師の指示による分割調剤_コード;
		int? m_医師の指示による分割調剤_分割区分;
		int? m_医師の指示による分割調剤_分割対象調剤数量;
		int? m_医師の指示による分割調剤_分割対象一包化日数;
		包括管理料等コード? m_包括管理料等;
		他医療機関受診コード? m_他医療機関受診に係る処方せん受付;
		I負担区分 m_外来服薬支援料２_負担区分;
		薬学管理料コード? m_外来服薬支援料２_コード;
		int? m_外来服薬支援料２_点数;
		I負担区分 m_調剤管理料_負担区分;
		算定区分コード? m_調剤管理料_算定区分;
		int? m_調剤管理料_算定先No;
		薬学管理料コード? m_調剤管理料_コード;
		int? m_調剤管理料_点数;
		I負担区分 m_調剤管理料_時間外加算_負担区分;
		薬学管理料コード? m_調剤管理料_時間外加算_コード;
		int? m_調剤管理料_時間外加算_点数;
		減算区分コード? m_薬剤料減算_減算区分;
		int? m_薬剤料減算_合計;
		int? m_薬剤料減算_第一公費;
		int? m_薬剤料減算_第二公費;
		int? m_薬剤料減算_第三公費;
		int? m_薬剤料減算_第四公費;

		/// <summary>
		/// 加算料のコレクションオブジェクトを取得または設定します。
		/// </summary>
		[項目(16)]
		public IList<加算料> 加算料List
		{
			// Returns the live collection, so changes made through the getter alter this record
			// directly.
			get { return m_加算料; }
			set
			{
				// Copies are made before anything is cleared, so assigning the list its own
				// contents survives the clearing loop. Each copy is bound to this record as its
				// outer, and null entries stay null.
				var copies = new 加算料[value.Count];
				for (int i = 0; i < value.Count; i++)
				{ copies[i] = value[i] == null ? null : new 加算料(this, value[i]); }
				// Every slot is cleared first, so slots past value.Count end up null; e.g.
				// assigning three entries leaves only the first three filled.
				for (int i = 0; i < m_加算料.Count; i++)
				{ m_加算料[i] = null; }
				for (int i = 0; i < copies.Length; i++)
				{ m_加算料[i] = copies[i]; }
			}
		}

		/// <summary>
		/// 2024/6月までの互換性のためのNULL値を返します。
		/// </summary>
		public int? 不明な項目
		{ get { return null; } }

		/// <summary>
		/// 医師番号を取得または設定します。
		/// </summary>
		[項目(2, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
		public int 医師番号
		{
			// Properties whose attribute ends with the extra true argument use non-nullable types
			// here; those without it are nullable value types, object, or the I負担区分 interface.
			get { return m_医師番号; }
			set { m_医師番号 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 処方月日を取得または設定します。
		/// </summary>
		[項目(3, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 処方月日
		{
			get { return m_処方月日; }
			set { m_処方月日 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤月日を取得または設定します。
		/// </summary>
		[項目(4, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 調剤月日
		{
			get { return m_調剤月日; }
			set { m_調剤月日 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 処方せん受付回を取得または設定します。
		/// </summary>
		[項目(5, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変, true)]
		public int 処方せん受付回
		{
			get { return m_処方せん受付回; }
			set { m_処方せん受付回 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤数量を取得または設定します。
		/// </summary>
		[項目(6, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変, true)]
		public int 調剤数量
		{
			get { return m_調剤数量; }
			set { m_調剤数量 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤調製料_負担区分を取得または設定します。
		/// </summary>
		[項目(7, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定, true)]
		public I負担区分 薬剤調製料_負担区分
		{
			// I負担区分 is an interface, so an unset value is null rather than any default code.
			get { return m_薬剤調製料_負担区分; }
			set { m_薬剤調製料_負担区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤調製料_算定区分を取得または設定します。
		/// </summary>
		[項目(8, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
		public 算定区分コード 薬剤調製料_算定区分
		{
			// A non-nullable enum, so an unset value is the enum's zero value rather than null.
			get { return m_薬剤調製料_算定区分; }
			set { m_薬剤調製料_算定区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤調製料_算定先Noを取得または設定します。
		/// </summary>
		[項目(9, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
		public int 薬剤調製料_算定先No
		{
			get { return m_薬剤調製料_算定先No; }
			set { m_薬剤調製料_算定先No = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤調製料_コードを取得または設定します。
		/// </summary>
		[項目(10, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
		public 薬剤調製料コード? 薬剤調製料_コード
		{
			get { return m_薬剤調製料_コード; }
			set { m_薬剤調製料_コード = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤調製料_点数を取得または設定します。
		/// </summary>
		[項目(11, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤調製料_点数
		{
			get { return m_薬剤調製料_点数; }
			set { m_薬剤調製料_点数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 分割調剤_分割区分を取得または設定します。
		/// </summary>
		[項目(12, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public int? 分割調剤_分割区分
		{
			get { return m_分割調剤_分割区分; }
			set { m_分割調剤_分割区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 分割調剤_前回までの数量を取得または設定します。
		/// </summary>
		[項目(13, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 分割調剤_前回までの数量
		{
			get { return m_分割調剤_前回までの数量; }
			set { m_分割調剤_前回までの数量 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料_点数を取得または設定します。
		/// </summary>
		[項目(14, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変, true)]
		public int 薬剤料_点数
		{
			// Item 14 is a plain int, so a zero score cannot be told apart from one that was never
			// set.
			get { return m_薬剤料_点数; }
			set { m_薬剤料_点数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料_予備を取得します。
		/// </summary>
		[項目(15, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public object  薬剤料_予備
		{ get { return null; } }

		/// <summary>
		/// 一包化日数を取得または設定します。
		/// </summary>
		[項目(46, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 一包化日数
		{
			// Numbering resumes at 46, which fits ten 加算料 slots of three sub-items each filling
			// items 16 through 45.
			get { return m_一包化日数; }
			set { m_一包化日数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 分割調剤種類を取得または設定します。
		/// </summary>
		[項目(47, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public 分割調剤種類コード? 分割調剤種類
		{
			get { return m_分割調剤種類; }
			set { m_分割調剤種類 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 分割調剤_前回までの一包化日数を取得または設定します。
		/// </summary>
		[項目(48, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 分割調剤_前回までの一包化日数
		{
			get { return m_分割調剤_前回までの一包化日数; }
			set { m_分割調剤_前回までの一包化日数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 医師の指示による分割調剤_コードを取得または設定します。
		/// </summary>
		[項目(49, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
		public 調剤基本料加算コード? 医師の指示による分割調剤_コード
		{
			get { return m_医師の指示による分割調剤_コード; }
			set { m_医師の指示による分割調剤_コード = value; OnTextChanged(); }
		}
		/// <summary>
		/// 医師の指示による分割調剤_分割区分を取得または設定します。
		/// </summary>
		[項目(50, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
		public int? 医師の指示による分割調剤_分割区分
		{
			get { return m_医師の指示による分割調剤_分割区分; }
			set { m_医師の指示による分割調剤_分割区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 医師の指示による分割調剤_分割対象調剤数量を取得または設定します。
		/// </summary>
		[項目(51, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 医師の指示による分割調剤_分割対象調剤数量
		{
			get { return m_医師の指示による分割調剤_分割対象調剤数量; }
			set { m_医師の指示による分割調剤_分割対象調剤数量 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 医師の指示による分割調剤_分割対象一包化日数を取得または設定します。
		/// </summary>
		[項目(52, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 医師の指示による分割調剤_分割対象一包化日数
		{
			get { return m_医師の指示による分割調剤_分割対象一包化日数; }
			set { m_医師の指示による分割調剤_分割対象一包化日数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 包括管理料等を取得または設定します。
		/// </summary>
		[項目(53, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
		public 包括管理料等コード? 包括管理料等
		{
			get { return m_包括管理料等; }
			set { m_包括管理料等 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 他医療機関受診に係る処方せん受付を取得または設定します。
		/// </summary>
		[項目(54, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
		public 他医療機関受診コード? 他医療機関受診に係る処方せん受付
		{
			get { return m_他医療機関受診に係る処方せん受付; }
			set { m_他医療機関受診に係る処方せん受付 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 外来服薬支援料２_負担区分を取得または設定します。
		/// </summary>
		[項目(55, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
		public I負担区分 外来服薬支援料２_負担区分
		{
			get { return m_外来服薬支援料２_負担区分; }
			set { m_外来服薬支援料２_負担区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 外来服薬支援料２_コードを取得または設定します。
		/// </summary>
		[項目(56, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
		public 薬学管理料コード? 外来服薬支援料２_コード
		{
			get { return m_外来服薬支援料２_コード; }
			set { m_外来服薬支援料２_コード = value; OnTextChanged(); }
		}
		/// <summary>
		/// 外来服薬支援料２_点数を取得または設定します。
		/// </summary>
		[項目(57, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
		public int? 外来服薬支援料２_点数
		{
			get { return m_外来服薬支援料２_点数; }
			set { m_外来服薬支援料２_点数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_負担区分を取得または設定します。
		/// </summary>
		[項目(58, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
		public I負担区分 調剤管理料_負担区分
		{
			get { return m_調剤管理料_負担区分; }
			set { m_調剤管理料_負担区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_算定区分を取得または設定します。
		/// </summary>
		[項目(59, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定)]
		public 算定区分コード? 調剤管理料_算定区分
		{
			// Nullable here, unlike 薬剤調製料_算定区分 at item 8, so this 調剤管理料 group can stay empty.
			get { return m_調剤管理料_算定区分; }
			set { m_調剤管理料_算定区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_算定先Noを取得または設定します。
		/// </summary>
		[項目(60, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
		public int? 調剤管理料_算定先No
		{
			get { return m_調剤管理料_算定先No; }
			set { m_調剤管理料_算定先No = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_コードを取得または設定します。
		/// </summary>
		[項目(61, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
		public 薬学管理料コード? 調剤管理料_コード
		{
			get { return m_調剤管理料_コード; }
			set { m_調剤管理料_コード = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_点数を取得または設定します。
		/// </summary>
		[項目(62, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
		public int? 調剤管理料_点数
		{
			get { return m_調剤管理料_点数; }
			set { m_調剤管理料_点数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_時間外加算_負担区分を取得または設定します。
		/// </summary>
		[項目(63, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
		public I負担区分 調剤管理料_時間外加算_負担区分
		{
			get { return m_調剤管理料_時間外加算_負担区分; }
			set { m_調剤管理料_時間外加算_負担区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_時間外加算_コードを取得または設定します。
		/// </summary>
		[項目(64, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
		public 薬学管理料コード? 調剤管理料_時間外加算_コード
		{
			get { return m_調剤管理料_時間外加算_コード; }
			set { m_調剤管理料_時間外加算_コード = value; OnTextChanged(); }
		}
		/// <summary>
		/// 調剤管理料_時間外加算_点数を取得または設定します。
		/// </summary>
		[項目(65, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
		public int? 調剤管理料_時間外加算_点数
		{
			get { return m_調剤管理料_時間外加算_点数; }
			set { m_調剤管理料_時間外加算_点数 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_減算区分を取得または設定します。
		/// </summary>
		[項目(66, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
		public 減算区分コード? 薬剤料減算_減算区分
		{
			get { return m_薬剤料減算_減算区分; }
			set { m_薬剤料減算_減算区分 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_合計を取得または設定します。
		/// </summary>
		[項目(67, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤料減算_合計
		{
			get { return m_薬剤料減算_合計; }
			set { m_薬剤料減算_合計 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_第一公費を取得または設定します。
		/// </summary>
		[項目(68, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤料減算_第一公費
		{
			get { return m_薬剤料減算_第一公費; }
			set { m_薬剤料減算_第一公費 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_第二公費を取得または設定します。
		/// </summary>
		[項目(69, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤料減算_第二公費
		{
			get { return m_薬剤料減算_第二公費; }
			set { m_薬剤料減算_第二公費 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_第三公費を取得または設定します。
		/// </summary>
		[項目(70, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤料減算_第三公費
		{
			get { return m_薬剤料減算_第三公費; }
			set { m_薬剤料減算_第三公費 = value; OnTextChanged(); }
		}
		/// <summary>
		/// 薬剤料減算_第四公費を取得または設定します。
		/// </summary>
		[項目(71, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public int? 薬剤料減算_第四公費
		{
			get { return m_薬剤料減算_第四公費; }
			set { m_薬剤料減算_第四公費 = value; OnTextChanged(); }
		}

		//---------------

		public override void Accept(IReceptRecordVisitor visitor)
		{
			// Overload resolution uses the static type C調剤情報Record, so the visitor's best-matching
			// overload for this class is called.
			visitor.Visit(this);
		}

		/// <summary>
		/// One 加算料 sub-item with three fields; its edits reach the owning record's OnTextChanged
		/// when an outer record is set.
		/// </summary>
		public class 加算料
		{
			readonly I調剤情報Record m_outer;

			/// <summary>
			/// With no outer record the setters change values but notify nobody; the list setter
			/// rebinds such items by copying them.
			/// </summary>
			public 加算料() 
			{
				m_outer = null;
			}

			public 加算料(I調剤情報Record outer)
			{
				m_outer = outer;
			}
			/// <summary>
			/// m_outer is set before the three assignments, so each copy goes through a notifying
			/// setter and the outer record receives three OnTextChanged calls.
			/// </summary>
			public 加算料(I調剤情報Record outer, 加算料 src) : this(outer)
			{
				負担区分 = src.負担区分;
				コード = src.コード;
				点数 = src.点数;
			}

			/// <summary>
			/// The record that this item notifies; null for items built with the parameterless
			/// constructor.
			/// </summary>
			internal I調剤情報Record Outer
			{
				get { return m_outer; }
			}

			I負担区分 m_負担区分;
			加算料コード? m_コード;
			int? m_点数;

			/// <summary>
			/// 負担区分を取得または設定します。
			/// </summary>
			[項目(1, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.可変)]
			public I負担区分 負担区分
			{
				get { return m_負担区分; }
				// Notifies on every set, equal values included, but only when an outer record is
				// present.
				set { m_負担区分 = value; if (m_outer != null) { m_outer.OnTextChanged(); } }
			}
			/// <summary>
			/// コードを取得または設定します。
			/// </summary>
			[項目(2, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.可変)]
			public 加算料コード? コード
			{
				get { return m_コード; }
				set { m_コード = value; if (m_outer != null) { m_outer.OnTextChanged(); } }
			}
			/// <summary>
			/// 点数を取得または設定します。
			/// </summary>
			[項目(3, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
			public int? 点数
			{
				get { return m_点数; }
				set { m_点数 = value; if (m_outer != null) { m_outer.OnTextChanged(); } }
			}
		}
	}
}
