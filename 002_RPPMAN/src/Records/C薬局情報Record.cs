/*
 * Defines the YK pharmacy record as attributed properties; the settable ones store the value and
 * call OnTextChanged. Two getter-only items are constants, 点数表コード and マルチボリューム識別情報. Accept
 * dispatches to the visitor's overload for this type.
 */
using System;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
	/// <summary>
	/// 薬局情報（YK）レコード
	/// </summary>
	[レコード識別情報("YK")]
	public class C薬局情報Record : ReceptRecord, I薬局情報Record
	{
		#region メンバー変数
		private 審査支払機関コード m_審査支払機関;
		private 都道府県コード m_都道府県;
		private int m_薬局コード;
		private string m_薬局連絡先名称;
		private DateTime m_請求年月;
		private string? m_電話番号;
		#endregion

		#region プロパティ

		/// <summary>
		/// 審査支払機関
		/// </summary>
		[項目(2, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
		public 審査支払機関コード 審査支払機関
		{
			get { return m_審査支払機関; }
			set
			{
				m_審査支払機関 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 都道府県
		/// </summary>
		[項目(3, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
		[System.ComponentModel.ReadOnly(true)]
		public 都道府県コード 都道府県
		{
			// ReadOnly(true) only affects ComponentModel consumers such as property grids; code
			// can still assign through this setter.
			get { return m_都道府県; }
			set
			{
				m_都道府県 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 点数表コード
		/// </summary>
		[項目(4, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
		public int 点数表コード
		{
			// Getter-only constant, so item 4 is always 4 whatever data the record was built from.
			get { return 4; }
		}
		/// <summary>
		/// 薬局コード
		/// </summary>
		[項目(5, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.固定, true)]
		[System.ComponentModel.ReadOnly(true)]
		public int 薬局コード
		{
			get { return m_薬局コード; }
			set
			{
				m_薬局コード = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 薬局連絡先名称
		/// </summary>
		[項目(6, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変, true)]
		[System.ComponentModel.ReadOnly(true)]
		public string 薬局連絡先名称
		{
			get { return m_薬局連絡先名称; }
			set
			{
				m_薬局連絡先名称 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 請求年月
		/// </summary>
		[項目(7, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 請求年月
		{
			get { return m_請求年月; }
			set
			{
				m_請求年月 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// マルチボリューム識別情報
		/// </summary>
		[項目(8, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
		public int マルチボリューム識別情報
		{
			// Getter-only constant, so item 8 is always 0.
			get { return 0; }
		}
		/// <summary>
		/// 電話番号
		/// </summary>
		[項目(9, 項目Attribute.Modes.英数, 15, 項目Attribute.項目形式Types.可変, true)]
		public string? 電話番号
		{
			get { return m_電話番号; }
			set
			{
				m_電話番号 = value;
				OnTextChanged();
			}
		}

		#endregion

		/// <summary>
		/// ビジター
		/// </summary>
		/// <param name="visitor">ビジター</param>
		public override void Accept(IReceptRecordVisitor visitor)
		{
			// The visitor's Visit overload for C薬局情報Record is picked by the static type of this.
			visitor.Visit(this);
		}
	}
}
