/*
 * Wraps one 処方基本 record and owns four child lists, 調剤情報, 医薬品, 特定器材 and コメント, in a fixed order used
 * for offsets, enumeration and clearing. Each list's offset callback adds up the record counts of
 * the lists before it, so offsets follow the current contents. CreateChild routes incoming records
 * to a list by interface. Calc処方 fills this record from a 処方 and a 調剤報酬明細, then appends children
 * list by list. The scalar properties read and write the wrapped record and raise a change
 * notification on each set.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
	/// <summary>
	/// 処方基本レコードモデルを表します。
	/// </summary>
	public class C処方基本Model : ReceptModelBase<I処方基本Record, Iレセプト共通Model>, I処方基本Model
	{
		public C処方基本Model(I処方基本Record data, Iレセプト共通Model parent)
			: base(data, parent)
		{
			// Each factory gives AddNew a blank record wrapped in a model whose parent is this
			// object.
			m_調剤List = new C調剤情報List(
				this,
				() => new C調剤情報Model(new C調剤情報Record(), this),
				() => 1);
			m_医薬品List = new C医薬品List(
				this,
				() => new C医薬品Model(new C医薬品Record(), this),
				() => 1 + 調剤List.RecordCount);
			// The offsets are lambdas, read only when the base asks for them; e.g. with 2 調剤 and 3
			// 医薬品 records the 特定器材 offset is 1 + 2 + 3 = 6.
			m_特定器材List = new C特定器材List(
				this,
				() => new C特定器材Model(new C特定器材Record(), this),
				() => 1 + 調剤List.RecordCount + 医薬品List.RecordCount);
			m_コメントList = new CコメントList(
				this,
				() => new CコメントModel(new CコメントRecord(), this),
				() => 1 + 調剤List.RecordCount + 医薬品List.RecordCount + 特定器材List.RecordCount);
		}

		readonly C調剤情報List m_調剤List;
		readonly C医薬品List m_医薬品List;
		readonly C特定器材List m_特定器材List;
		readonly CコメントList m_コメントList;

		/// <summary>
		/// 調剤情報モデルの一覧をを取得します。
		/// </summary>
		public C調剤情報List 調剤List
		{ get { return m_調剤List; } }

		/// <summary>
		/// 医薬品モデルの一覧をを取得します。
		/// </summary>
		public C医薬品List 医薬品List
		{ get { return m_医薬品List; } }

		/// <summary>
		/// 特定器材モデルの一覧をを取得します。
		/// </summary>
		public C特定器材List 特定器材List
		{ get { return m_特定器材List; } }

		/// <summary>
		/// コメントモデルの一覧をを取得します。
		/// </summary>
		public CコメントList コメントList
		{ get { return m_コメントList; } }

		//--------------------------

		protected override System.Collections.Generic.IEnumerable<IReceptModelBase> GetChildrenEnumerable()
		{
			// Children come out in the same order the offsets are laid out: 調剤, 医薬品, 特定器材, then
			// コメント.
			foreach (I調剤情報Model child in m_調剤List)
			{ yield return child; }
			foreach (I医薬品Model child in m_医薬品List)
			{ yield return child; }
			foreach (I特定器材Model child in m_特定器材List)
			{ yield return child; }
			foreach (IコメントModel child in m_コメントList)
			{ yield return child; }
		}

		public override void ClearChildren()
		{
			調剤List.Clear();
			医薬品List.Clear();
			特定器材List.Clear();
			コメントList.Clear();
		}

		/// <summary>
		/// The first matching interface test wins, and any other record type falls through to the
		/// base implementation.
		/// </summary>
		public override IReceptModelBase CreateChild(IReceptRecord record)
		{
			if (record is I調剤情報Record)
			{ return Add調剤(record); }
			else if (record is I医薬品Record)
			{ return Add医薬品(record); }
			else if (record is I特定器材Record)
			{ return Add特定器材(record); }
			else if (record is IコメントRecord)
			{ return Addコメント(record); }
			else
			{ return base.CreateChild(record); }
		}

		/// <summary>
		/// The tests are independent ifs with no base call, so a child matching none of the four
		/// interfaces is ignored.
		/// </summary>
		public override void RemoveChild(IReceptModelBase child)
		{
			if (child is I調剤情報Model)
			{ m_調剤List.Remove(child as I調剤情報Model); }
			if (child is I医薬品Model)
			{ m_医薬品List.Remove(child as I医薬品Model); }
			if (child is I特定器材Model)
			{ m_特定器材List.Remove(child as I特定器材Model); }
			if (child is IコメントModel)
			{ m_コメントList.Remove(child as IコメントModel); }
		}

		/// <summary>
		/// These helpers are private and are called only from CreateChild after its is test, so the
		/// as cast here never yields null.
		/// </summary>
		private ReceptModelBase Add調剤(IReceptRecord record)
		{
			var model = new C調剤情報Model(record as I調剤情報Record, this);
			m_調剤List.Add(model);
			return model;
		}
		private ReceptModelBase Add医薬品(IReceptRecord record)
		{
			var model = new C医薬品Model(record as I医薬品Record, this);
			m_医薬品List.Add(model);
			return model;
		}
		private ReceptModelBase Add特定器材(IReceptRecord record)
		{
			var model = new C特定器材Model(record as I特定器材Record, this);
			m_特定器材List.Add(model);
			return model;
		}
		private ReceptModelBase Addコメント(IReceptRecord record)
		{
			var model = new CコメントModel(record as IコメントRecord, this);
			m_コメントList.Add(model);
			return model;
		}

		/// <summary>
		/// 処方.調剤List needs at least one entry, because 剤形コード is read from index 0. Children are
		/// appended with AddNew, and entries already in the lists are kept.
		/// </summary>
		public void Calc処方(I処方 処方, I調剤報酬明細 調剤報酬明細)
		{
			// No stores the 処方番号 unchanged, while コメント処方番号調整 writes one less than it into comment
			// text.
			No = 調剤報酬明細.Get処方番号(処方);
			剤形コード = 処方.調剤List[0].全点数計算.剤形_算定;
			用法_用法コード = 処方.用法.Code;
			用法_特別指示 = 処方.用法.特別指示;
			単位薬剤料_合計 = 処方.Get単位薬剤料();
			// A 公費 share is written only when it is positive; zero or less leaves the property as
			// it was, which is null on a new record. Each getter runs twice, once for the test and
			// once for the assignment.
			if (処方.Get単位薬剤料_第一公費(調剤報酬明細) > 0)
			{ 単位薬剤料_第一公費 = 処方.Get単位薬剤料_第一公費(調剤報酬明細); }
			if (処方.Get単位薬剤料_第二公費(調剤報酬明細) > 0)
			{ 単位薬剤料_第二公費 = 処方.Get単位薬剤料_第二公費(調剤報酬明細); }
			if (処方.Get単位薬剤料_第三公費(調剤報酬明細) > 0)
			{ 単位薬剤料_第三公費 = 処方.Get単位薬剤料_第三公費(調剤報酬明細); }
			if (処方.Get単位薬剤料_第四公費(調剤報酬明細) > 0)
			{ 単位薬剤料_第四公費 = 処方.Get単位薬剤料_第四公費(調剤報酬明細); }

			foreach (I調剤 item in 処方.調剤List)
			{
				// 調剤 items that the 明細 does not contain are skipped, so this list can be shorter
				// than 処方.調剤List.
				if (!調剤報酬明細.Contains(item))
				{ continue; }
				var record = 調剤List.AddNew();
				record.Calc調剤(item, 調剤報酬明細);
			}

			foreach (I医薬品 item in 処方.医薬品List_同一処方欄にまとめられるものを含む)
			{
				// Items whose 処方 has the 特定保険医療材料 dosage form go to the 特定器材 list; all others go
				// to 医薬品.
				if (item.処方.剤形 == 剤形コード.特定保険医療材料)
				{
					var record = 特定器材List.AddNew();
					record.Calc特定器材(item, 調剤報酬明細);
				}
				else
				{
					var record = 医薬品List.AddNew();
					record.Calc医薬品(item, 調剤報酬明細);
				}
			}

			foreach (Iコメント item in 処方.コメントList)
			{
				// Rewrites the source comment's 文字データ in place before it is copied, so the 処方's
				// own comment object changes too.
				コメント処方番号調整(item, 処方, 調剤報酬明細);
				var コメント = コメントList.AddNew();
				コメント.Calcコメント(item);
			}
			// Runs after the loop, so the 麻薬 comment is always the last one appended.
			自動付加コメント(処方);
		}

		private static void コメント処方番号調整(Iコメント コメント, I処方 処方, I調剤報酬明細 調剤報酬明細)
		{
			var no = 調剤報酬明細.Get処方番号(処方) - 1; //'Noは二割目から
			// Each full-width Ｎｏ followed by full-width digits becomes Ｎｏ plus the full-width form
			// of the number, converted by StrConv with the Japanese locale 1041; e.g. 処方番号 11
			// turns Ｎｏ３ into Ｎｏ１０.
			コメント.文字データ = System.Text.RegularExpressions.Regex.Replace(コメント.文字データ, "Ｎｏ[０-９]+", "Ｎｏ" + Microsoft.VisualBasic.Strings.StrConv(no.ToString(), Microsoft.VisualBasic.VbStrConv.Wide, 1041));
		}

		private void 自動付加コメント(I処方 処方)
		{
			// Only the 麻薬 dosage form adds a comment; its text is 投薬日数 padded to three digits, so
			// 7 becomes 007 while 1234 stays 1234.
			if (処方.剤形 == 剤形コード.麻薬)
			{
				var item = 処方.ModelSet.Createコメント();
				item.コメントコード = コメントコード.麻薬投薬日数;
				item.文字データ = $"{処方.投薬日数:000}";
				var newItem = コメントList.AddNew();
				newItem.Calcコメント(item);
			}
		}

		//------

		/// <summary>
		/// Noを取得または設定します。
		/// </summary>
		public int No
		{
			// The setters notify even when the new value equals the old one.
			get { return Record.No; }
			set { Record.No = value; OnPropertyChanged(nameof(No)); }
		}
		/// <summary>
		/// 剤形コードを取得または設定します。
		/// </summary>
		public 剤形コード 剤形コード
		{
			get { return Record.剤形コード; }
			set { Record.剤形コード = value; OnPropertyChanged(nameof(剤形コード)); }
		}
		/// <summary>
		/// 用法_用法コードを取得または設定します。
		/// </summary>
		public 用法コード 用法_用法コード
		{
			get { return Record.用法_用法コード; }
			set { Record.用法_用法コード = value; OnPropertyChanged(nameof(用法_用法コード)); }
		}
		/// <summary>
		/// 用法_特別指示を取得または設定します。
		/// </summary>
		public string 用法_特別指示
		{
			get { return Record.用法_特別指示; }
			set { Record.用法_特別指示 = value; OnPropertyChanged(nameof(用法_特別指示)); }
		}
		/// <summary>
		/// 単位薬剤料_合計を取得または設定します。
		/// </summary>
		public int 単位薬剤料_合計
		{
			get { return Record.単位薬剤料_合計; }
			set { Record.単位薬剤料_合計 = value; OnPropertyChanged(nameof(単位薬剤料_合計)); }
		}
		/// <summary>
		/// 単位薬剤料_第一公費を取得または設定します。
		/// </summary>
		public int? 単位薬剤料_第一公費
		{
			get { return Record.単位薬剤料_第一公費; }
			set { Record.単位薬剤料_第一公費 = value; OnPropertyChanged(nameof(単位薬剤料_第一公費)); }
		}
		/// <summary>
		/// 単位薬剤料_第二公費を取得または設定します。
		/// </summary>
		public int? 単位薬剤料_第二公費
		{
			get { return Record.単位薬剤料_第二公費; }
			set { Record.単位薬剤料_第二公費 = value; OnPropertyChanged(nameof(単位薬剤料_第二公費)); }
		}
		/// <summary>
		/// 単位薬剤料_第三公費を取得または設定します。
		/// </summary>
		public int? 単位薬剤料_第三公費
		{
			get { return Record.単位薬剤料_第三公費; }
			set { Record.単位薬剤料_第三公費 = value; OnPropertyChanged(nameof(単位薬剤料_第三公費)); }
		}
		/// <summary>
		/// 単位薬剤料_第四公費を取得または設定します。
		/// </summary>
		public int? 単位薬剤料_第四公費
		{
			get { return Record.単位薬剤料_第四公費; }
			set { Record.単位薬剤料_第四公費 = value; OnPropertyChanged(nameof(単位薬剤料_第四公費)); }
		}
	}
}
