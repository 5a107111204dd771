/*
 * Fills one dispensing-information record from a dispensing entry, its points calculation and the
 * statement, and derives per-split point values for divided dispensing. Calc調剤 must run first: it
 * writes the record through the write-through properties and also stores the private split count
 * that the 分割後点数 members read. Every burden category is built by C負担区分.Get from the statement's
 * public-burden list and the burden list of the item being written. C調剤情報List is the typed list of
 * these models.
 */
using System;
using System.Collections.Generic;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
	public class C調剤情報Model : ReceptModelBase<I調剤情報Record, I処方基本Model>, I調剤情報Model
	{
		/// <summary>
		/// The revision enum value is cast to int so that a dispense date's revision can be
		/// compared by numeric order.
		/// </summary>
		private const int 令和６年度 = (int)Enums.改定.R06_04;

		/// <summary>
		/// This value is kept only in the model, not in the record. It stays null until Calc調剤
		/// runs, and also when the prescription is not a split instruction; in that case the 分割後点数
		/// members return undivided values.
		/// </summary>
		private int? 分割指示回数;

		public C調剤情報Model(I調剤情報Record data, I処方基本Model parent) : base(data, parent) { }

		public IList<C調剤情報Record.加算料> 加算料List { get { return Record.加算料List; } }

		public void Calc調剤(I調剤 調剤, I調剤報酬明細 調剤報酬明細)
		{
			var 処方せん = 調剤.処方せん;
			var 計算 = 調剤.全点数計算;

			医師番号 = 調剤報酬明細.Get医師番号(処方せん.医師);
			処方月日 = 処方せん.処方日;
			調剤月日 = 処方せん.処方せん受付.調剤日;
			処方せん受付回 = 調剤報酬明細.Get処方せん受付回(処方せん.処方せん受付);
			調剤数量 = 計算.調剤数量_合算前;

			var 公的負担List = 調剤.Get薬剤調製料_負担者(処方せん.処方せん受付.Get公的負担List());
			薬剤調製料_負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担List);
			薬剤調製料_算定区分 = 計算.薬剤調製料_算定区分_算定分;
			薬剤調製料_算定先No = 調剤.Get薬剤調製料_算定先No(調剤報酬明細);
			薬剤調製料_コード = 調剤.Get薬剤調製料_コード();
			分割調剤_分割区分 = 調剤.分割調剤_分割区分;
			薬剤料_点数 = 計算.薬剤料;
			分割調剤種類 = 調剤.分割調剤_種類;
			// Material forms get no preparation points, and a null value here also makes
			// 薬剤調製料_分割後点数 null.
			薬剤調製料_点数 = 調剤.処方.剤形 == 剤形コード.材料 ? null : new Nullable<int>(計算.薬剤調製料);
			// Only two forms set 一包化日数. 内用剤 takes it from the reception-level calculation, and 内滴剤
			// takes it from this calculation only when it was calculated as another form. All
			// other forms leave the earlier value in place.
			switch (調剤.処方.剤形)
			{
				case 剤形コード.内用剤:
					一包化日数 = 処方せん.処方せん受付.全点数計算.一包化日数;
					break;
				case 剤形コード.内滴剤:
					if (計算.剤形_算定 != 剤形コード.内滴剤)
					{
						一包化日数 = 計算.一包化日数;
					}
					break;
			}

			// The quantity up to the previous dispense is written only when a previous split
			// dispense exists.
			if (調剤.分割調剤_前回 != null) { 分割調剤_前回までの数量 = 計算.調剤数量_前回まで; }

			// index counts only the add-on fees placed in 加算料List, so an 外来服薬支援料２ entry takes no
			// slot.
			int index = 0;
			foreach (var 加算料 in 計算.加算料List_算定分)
			{
				var 公的負担_加算料List = 加算料.Get負担者(処方せん.処方せん受付.Get公的負担List());
				// An 外来服薬支援料２ entry goes to its own three fields instead of the list. If more than
				// one such entry occurs, the last one wins.
				if (加算料.調剤行為.調剤行為識別区分 == 調剤行為識別区分コード.外来服薬支援料２の入力行為_調基症再)
				{
					外来服薬支援料２_負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担_加算料List);
					外来服薬支援料２_コード = (薬学管理料コード)加算料.調剤行為.調剤行為コード;
					外来服薬支援料２_点数 = 加算料.点数;
				}
				else
				{
					// Slots are overwritten in order starting from 0, and slots past the last
					// written index keep what they held.
					加算料List[index] = new C調剤情報Record.加算料(Record)
					{
						負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担_加算料List),
						コード = (加算料コード)加算料.調剤行為.調剤行為コード,
						点数 = 加算料.点数
					};
					++index;
				}
			}

			分割指示回数 = (処方せん.指示種別 == 指示種別コード.分割指示) ? 処方せん.分割指示回数 : null;
			if (分割指示回数.HasValue)
			{
				// From the R06_04 revision on, one code covers every split count. Before it, a
				// count of 2 maps to _２回分割 and 3 or more to _３回以上分割; for example, a date before
				// the revision with 3 splits gives _３回以上分割. A count below 2 before the revision
				// leaves the code unchanged, but the three fields below are still set.
				if ((int)Util.Get改定(調剤月日) >= 令和６年度)
				{
					医師の指示による分割調剤_コード = 調剤基本料加算コード.医師の指示による分割調剤;
				}
				else if (分割指示回数 == 2)
				{
					医師の指示による分割調剤_コード = 調剤基本料加算コード._２回分割;
				}
				else if (分割指示回数 >= 3)
				{
					医師の指示による分割調剤_コード = 調剤基本料加算コード._３回以上分割;
				}
				医師の指示による分割調剤_分割区分 = 処方せん.分割回;
				医師の指示による分割調剤_分割対象調剤数量 = 計算.調剤数量_全体日数;
				医師の指示による分割調剤_分割対象一包化日数 = 計算.受付計算.一包化日数;
			}

			// 包括管理料等 is written only when a reception is found.
			var 受付 = 調剤.Get受付();
			if (受付 != null) { 包括管理料等 = 受付.包括管理料等(); }

			var 公的負担調剤管理料List = 調剤.Get調剤管理料_負担者(処方せん.処方せん受付.Get公的負担List());
			// A null burden list skips all five 調剤管理料 fields and leaves them as they were.
			if (公的負担調剤管理料List != null)
			{
				調剤管理料_負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担調剤管理料List);
				調剤管理料_算定区分 = 計算.調剤管理料_算定区分_算定分;
				調剤管理料_算定先No = 調剤.Get調剤管理料_算定先No(調剤報酬明細);
				調剤管理料_コード = 調剤.Get調剤管理料_コード();
				調剤管理料_点数 = 計算.調剤管理料;
			}

			// Each iteration overwrites the same three fields, so only the last overtime add-on in
			// the list remains.
			foreach (var 調剤管理料加算_算定分 in 計算.調剤管理料加算List_算定分)
			{
				調剤管理料_時間外加算_負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 調剤管理料加算_算定分.Get負担者(処方せん.処方せん受付.Get公的負担List()));
				調剤管理料_時間外加算_コード = (薬学管理料コード)調剤管理料加算_算定分.調剤行為.調剤行為コード;
				調剤管理料_時間外加算_点数 = 調剤管理料加算_算定分.点数;
			}
		}

		/// <summary>
		/// Preparation points are divided by the split count and rounded half away from zero; for
		/// example, 25 points over 2 splits gives 12.5, which rounds to 13. Null points stay null,
		/// and with no split count the points are returned unchanged.
		/// </summary>
		public int? 薬剤調製料_分割後点数
		{
			get
			{
				return 薬剤調製料_点数 == null ? null : 分割指示回数 == null ?
						薬剤調製料_点数 : (int?)Math.Round(薬剤調製料_点数.Value / (decimal)分割指示回数.Value, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Applies the same division and rounding as 薬剤調製料_分割後点数 to 調剤管理料_点数.
		/// </summary>
		public int? 調剤管理料_分割後点数
		{
			get
			{
				return 調剤管理料_点数 == null ? null : 分割指示回数 == null ?
						調剤管理料_点数 : (int?)Math.Round(調剤管理料_点数.Value / (decimal)分割指示回数.Value, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Yields lazily, so the split count is read at enumeration time. Entries with no points,
		/// or any entry when there is no split count, are yielded as the same objects. All others
		/// are yielded as new copies with divided, rounded points.
		/// </summary>
		public IEnumerable<C調剤情報Record.加算料> 加算料List_分割後点数
		{
			get
			{
				foreach (var 加算料 in 加算料List)
				{
					if (加算料.点数 == null) { yield return 加算料; continue; }
					if (分割指示回数 == null) { yield return 加算料; continue; }
					yield return new C調剤情報Record.加算料(加算料.Outer)
					{
						負担区分 = 加算料.負担区分,
						コード = 加算料.コード,
						点数 = (int?)Math.Round(加算料.点数.Value / (decimal)分割指示回数.Value, MidpointRounding.AwayFromZero)
					};
				}
			}
		}

		public int 医師番号
		{
			get { return Record.医師番号; }
			set { Record.医師番号 = value; OnPropertyChanged(nameof(医師番号)); }
		}
		public DateTime 処方月日
		{
			get { return Record.処方月日; }
			set { Record.処方月日 = value; OnPropertyChanged(nameof(処方月日)); }
		}
		public DateTime 調剤月日
		{
			get { return Record.調剤月日; }
			set { Record.調剤月日 = value; OnPropertyChanged(nameof(調剤月日)); }
		}
		public int 処方せん受付回
		{
			get { return Record.処方せん受付回; }
			set { Record.処方せん受付回 = value; OnPropertyChanged(nameof(処方せん受付回)); }
		}
		public int 調剤数量
		{
			get { return Record.調剤数量; }
			set { Record.調剤数量 = value; OnPropertyChanged(nameof(調剤数量)); }
		}
		public I負担区分 薬剤調製料_負担区分
		{
			get { return Record.薬剤調製料_負担区分; }
			set { Record.薬剤調製料_負担区分 = value; OnPropertyChanged(nameof(薬剤調製料_負担区分)); }
		}
		public 算定区分コード 薬剤調製料_算定区分
		{
			get { return Record.薬剤調製料_算定区分; }
			set { Record.薬剤調製料_算定区分 = value; OnPropertyChanged(nameof(薬剤調製料_算定区分)); }
		}
		public int 薬剤調製料_算定先No
		{
			get { return Record.薬剤調製料_算定先No; }
			set { Record.薬剤調製料_算定先No = value; OnPropertyChanged(nameof(薬剤調製料_算定先No)); }
		}
		public 薬剤調製料コード? 薬剤調製料_コード
		{
			get { return Record.薬剤調製料_コード; }
			set { Record.薬剤調製料_コード = value; OnPropertyChanged(nameof(薬剤調製料_コード)); }
		}
		public int? 薬剤調製料_点数
		{
			get { return Record.薬剤調製料_点数; }
			set { Record.薬剤調製料_点数 = value; OnPropertyChanged(nameof(薬剤調製料_点数)); }
		}
		public int? 分割調剤_分割区分
		{
			get { return Record.分割調剤_分割区分; }
			set { Record.分割調剤_分割区分 = value; OnPropertyChanged(nameof(分割調剤_分割区分)); }
		}
		public int? 分割調剤_前回までの数量
		{
			get { return Record.分割調剤_前回までの数量; }
			set { Record.分割調剤_前回までの数量 = value; OnPropertyChanged(nameof(分割調剤_前回までの数量)); }
		}
		public int 薬剤料_点数
		{
			get { return Record.薬剤料_点数; }
			set { Record.薬剤料_点数 = value; OnPropertyChanged(nameof(薬剤料_点数)); }
		}
		public Object 薬剤料_予備 { get { return Record.薬剤料_予備; } }
		public int? 一包化日数
		{
			get { return Record.一包化日数; }
			set { Record.一包化日数 = value; OnPropertyChanged(nameof(一包化日数)); }
		}
		public 分割調剤種類コード? 分割調剤種類
		{
			get { return Record.分割調剤種類; }
			set { Record.分割調剤種類 = value; OnPropertyChanged(nameof(分割調剤種類)); }
		}
		public int? 分割調剤_前回までの一包化日数
		{
			get { return Record.分割調剤_前回までの一包化日数; }
			set { Record.分割調剤_前回までの一包化日数 = value; OnPropertyChanged(nameof(分割調剤_前回までの一包化日数)); }
		}
		public 調剤基本料加算コード? 医師の指示による分割調剤_コード
		{
			get { return Record.医師の指示による分割調剤_コード; }
			set { Record.医師の指示による分割調剤_コード = value; OnPropertyChanged(nameof(医師の指示による分割調剤_コード)); }
		}
		public int? 医師の指示による分割調剤_分割区分
		{
			get { return Record.医師の指示による分割調剤_分割区分; }
			set { Record.医師の指示による分割調剤_分割区分 = value; OnPropertyChanged(nameof(医師の指示による分割調剤_分割区分)); }
		}
		public int? 医師の指示による分割調剤_分割対象調剤数量
		{
			get { return Record.医師の指示による分割調剤_分割対象調剤数量; }
			set { Record.医師の指示による分割調剤_分割対象調剤数量 = value; OnPropertyChanged(nameof(医師の指示による分割調剤_分割対象調剤数量)); }
		}
		public int? 医師の指示による分割調剤_分割対象一包化日数
		{
			get { return Record.医師の指示による分割調剤_分割対象一包化日数; }
			set { Record.医師の指示による分割調剤_分割対象一包化日数 = value; OnPropertyChanged(nameof(医師の指示による分割調剤_分割対象一包化日数)); }
		}
		public 包括管理料等コード? 包括管理料等
		{
			get { return Record.包括管理料等; }
			set { Record.包括管理料等 = value; OnPropertyChanged(nameof(包括管理料等)); }
		}
		public 他医療機関受診コード? 他医療機関受診に係る処方せん受付
		{
			get { return Record.他医療機関受診に係る処方せん受付; }
			set { Record.他医療機関受診に係る処方せん受付 = value; OnPropertyChanged(nameof(他医療機関受診に係る処方せん受付)); }
		}
		public I負担区分 外来服薬支援料２_負担区分
		{
			get { return Record.外来服薬支援料２_負担区分; }
			set { Record.外来服薬支援料２_負担区分 = value; OnPropertyChanged(nameof(外来服薬支援料２_負担区分)); }
		}
		public 薬学管理料コード? 外来服薬支援料２_コード
		{
			get { return Record.外来服薬支援料２_コード; }
			set { Record.外来服薬支援料２_コード = value; OnPropertyChanged(nameof(外来服薬支援料２_コード)); }
		}
		public int? 外来服薬支援料２_点数
		{
			get { return Record.外来服薬支援料２_点数; }
			set { Record.外来服薬支援料２_点数 = value; OnPropertyChanged(nameof(外来服薬支援料２_点数)); }
		}
		public I負担区分 調剤管理料_負担区分
		{
			get { return Record.調剤管理料_負担区分; }
			set { Record.調剤管理料_負担区分 = value; OnPropertyChanged(nameof(調剤管理料_負担区分)); }
		}
		public 算定区分コード? 調剤管理料_算定区分
		{
			get { return Record.調剤管理料_算定区分; }
			set { Record.調剤管理料_算定区分 = value; OnPropertyChanged(nameof(調剤管理料_算定区分)); }
		}
		public int? 調剤管理料_算定先No
		{
			get { return Record.調剤管理料_算定先No; }
			set { Record.調剤管理料_算定先No = value; OnPropertyChanged(nameof(調剤管理料_算定先No)); }
		}
		public 薬学管理料コード? 調剤管理料_コード
		{
			get { return Record.調剤管理料_コード; }
			set { Record.調剤管理料_コード = value; OnPropertyChanged(nameof(調剤管理料_コード)); }
		}
		public int? 調剤管理料_点数
		{
			get { return Record.調剤管理料_点数; }
			set { Record.調剤管理料_点数 = value; OnPropertyChanged(nameof(調剤管理料_点数)); }
		}
		public I負担区分 調剤管理料_時間外加算_負担区分
		{
			get { return Record.調剤管理料_時間外加算_負担区分; }
			set { Record.調剤管理料_時間外加算_負担区分 = value; OnPropertyChanged(nameof(調剤管理料_時間外加算_負担区分)); }
		}
		public 薬学管理料コード? 調剤管理料_時間外加算_コード
		{
			get { return Record.調剤管理料_時間外加算_コード; }
			set { Record.調剤管理料_時間外加算_コード = value; OnPropertyChanged(nameof(調剤管理料_時間外加算_コード)); }
		}
		public int? 調剤管理料_時間外加算_点数
		{
			get { return Record.調剤管理料_時間外加算_点数; }
			set { Record.調剤管理料_時間外加算_点数 = value; OnPropertyChanged(nameof(調剤管理料_時間外加算_点数)); }
		}
		public 減算区分コード? 薬剤料減算_減算区分
		{
			get { return Record.薬剤料減算_減算区分; }
			set { Record.薬剤料減算_減算区分 = value; OnPropertyChanged(nameof(薬剤料減算_減算区分)); }
		}
		public int? 薬剤料減算_合計
		{
			get { return Record.薬剤料減算_合計; }
			set { Record.薬剤料減算_合計 = value; OnPropertyChanged(nameof(薬剤料減算_合計)); }
		}
		public int? 薬剤料減算_第一公費
		{
			get { return Record.薬剤料減算_第一公費; }
			set { Record.薬剤料減算_第一公費 = value; OnPropertyChanged(nameof(薬剤料減算_第一公費)); }
		}
		public int? 薬剤料減算_第二公費
		{
			get { return Record.薬剤料減算_第二公費; }
			set { Record.薬剤料減算_第二公費 = value; OnPropertyChanged(nameof(薬剤料減算_第二公費)); }
		}
		public int? 薬剤料減算_第三公費
		{
			get { return Record.薬剤料減算_第三公費; }
			set { Record.薬剤料減算_第三公費 = value; OnPropertyChanged(nameof(薬剤料減算_第三公費)); }
		}
		public int? 薬剤料減算_第四公費
		{
			get { return Record.薬剤料減算_第四公費; }
			set { Record.薬剤料減算_第四公費 = value; OnPropertyChanged(nameof(薬剤料減算_第四公費)); }
		}
	}

	public class C調剤情報List : ReceptModelList<I調剤情報Model, I処方基本Model>
	{
		public C調剤情報List(I処方基本Model parent, Func<I調剤情報Model> factory, Func<int> offset)
			: base(parent, factory, offset) { }
	}
}
