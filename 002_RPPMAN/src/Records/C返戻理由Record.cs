/*
 * Defines the HR record as attributed properties; each setter stores its value and then calls
 * OnTextChanged. Only items 2 and 3 carry the trailing true argument. Items 11 to 13 are
 * getter-only 予備 properties that always return null. Accept dispatches to the visitor's overload
 * for this type.
 */
using System;

namespace RPPMAN.Records
{
	/// <summary>
	/// 返戻理由（HR）レコード
	/// </summary>
	[レコード識別情報("HR")]
	public class C返戻理由Record : ReceptRecord, I返戻理由Record
	{
		#region メンバー変数
		private DateTime m_処理年月;
		private 返戻区分コード m_返戻区分;
		private string m_返戻事由コード;
		private string m_返戻理由;
		private string? m_補足事項;
		private int? m_補正情報;
		/// <summary>
		/// Nullable, so item 8 can be left unset even though its attribute declares the 固定 format.
		/// </summary>
		private DateTime? m_増減点連絡書年月;
		private string? m_検索番号;
		private string? m_複数レセプト検索番号;
		#endregion

		#region プロパティ

		/// <summary>
		/// 処理年月
		/// </summary>
		[項目(2, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 処理年月
		{
			get { return m_処理年月; }
			set
			{
				m_処理年月 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 返戻区分
		/// </summary>
		[項目(3, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
		public 返戻区分コード 返戻区分
		{
			get { return m_返戻区分; }
			set
			{
				m_返戻区分 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 返戻事由コード
		/// </summary>
		[項目(4, 項目Attribute.Modes.英数, 5, 項目Attribute.項目形式Types.可変)]
		public string 返戻事由コード
		{
			get { return m_返戻事由コード; }
			set
			{
				m_返戻事由コード = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 返戻理由
		/// </summary>
		[項目(5, 項目Attribute.Modes.漢字, 1000, 項目Attribute.項目形式Types.可変)]
		public string 返戻理由
		{
			get { return m_返戻理由; }
			set
			{
				m_返戻理由 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 補足事項
		/// </summary>
		[項目(6, 項目Attribute.Modes.漢字, 1000, 項目Attribute.項目形式Types.可変)]
		public string? 補足事項
		{
			get { return m_補足事項; }
			set
			{
				m_補足事項 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 補正情報
		/// </summary>
		[項目(7, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public int? 補正情報
		{
			get { return m_補正情報; }
			set
			{
				m_補正情報 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 増減点連絡書年月
		/// </summary>
		[項目(8, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定)]
		public DateTime? 増減点連絡書年月
		{
			get { return m_増減点連絡書年月; }
			set
			{
				m_増減点連絡書年月 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 検索番号
		/// </summary>
		[項目(9, 項目Attribute.Modes.数字, 30, 項目Attribute.項目形式Types.可変)]
		public string? 検索番号
		{
			get { return m_検索番号; }
			set
			{
				m_検索番号 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 複数レセプト検索番号
		/// </summary>
		[項目(10, 項目Attribute.Modes.数字, 30, 項目Attribute.項目形式Types.可変)]
		public string? 複数レセプト検索番号
		{
			get { return m_複数レセプト検索番号; }
			set
			{
				m_複数レセプト検索番号 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 予備1
		/// </summary>
		[項目(11, 項目Attribute.Modes.英数, 5, 項目Attribute.項目形式Types.可変)]
		public object? 予備1
		{
			// 予備1, 予備2 and 予備3 have no setter or backing field, so items 11 to 13 always hold no
			// value.
			get { return null; }
		}
		/// <summary>
		/// 予備2
		/// </summary>
		[項目(12, 項目Attribute.Modes.英数または漢字, 10, 項目Attribute.項目形式Types.可変)]
		public object? 予備2
		{
			get { return null; }
		}
		/// <summary>
		/// 予備3
		/// </summary>
		[項目(13, 項目Attribute.Modes.英数または漢字, 30, 項目Attribute.項目形式Types.可変)]
		public object? 予備3
		{
			get { return null; }
		}
		#endregion

		/// <summary>
		/// ビジター
		/// </summary>
		/// <param name="visitor">ビジター</param>
		public override void Accept(IReceptRecordVisitor visitor)
		{
			// The visitor's Visit overload for C返戻理由Record is picked by the static type of this.
			visitor.Visit(this);
		}
	}
}
