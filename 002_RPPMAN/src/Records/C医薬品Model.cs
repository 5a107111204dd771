/*
 * Turns one drug entry into an IY drug record under a prescription-basic parent. Calc医薬品 derives
 * every field from the drug, its prescription and the statement. Each property reads the record,
 * and each setter writes the record and then raises OnPropertyChanged. C医薬品List is the typed list
 * of these models.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
	public class C医薬品Model : ReceptModelBase<I医薬品Record, I処方基本Model>, I医薬品Model
	{
		public C医薬品Model(I医薬品Record data, I処方基本Model parent) : base(data, parent) { }

		public void Calc医薬品(I医薬品 医薬品, I調剤報酬明細 調剤報酬明細)
		{
			var 薬評 = 医薬品.Code;
			// Codes whose text begins with 9 are replaced by a fixed code chosen by dosage form.
			// For example, a 9-leading code under 外用剤 becomes 薬評_外用薬, and any form other than 注射剤
			// or 外用剤 gets 薬評_内服薬.
			if (薬評.ToString().StartsWith("9"))
			{
				switch (医薬品.処方.剤形)
				{
					case 剤形コード.注射剤:
						薬評 = C医薬品Record.薬評_注射薬;
						break;
					case 剤形コード.外用剤:
						薬評 = C医薬品Record.薬評_外用薬;
						break;
					default:
						薬評 = C医薬品Record.薬評_内服薬;
						break;
				}
			}
			var 公的負担List = 医薬品.Get負担者();

			// The burden category compares the statement's public-burden list with this drug's own
			// burden list.
			負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担List);
			医薬品コード = 薬評;
			使用量 = 医薬品.調剤報酬明細に出力する使用量;
			混合区分_コード = 医薬品.Get混合区分();
			// The branch number is cleared on every calculation.
			混合区分_枝 = null;
			配合不適区分 = 医薬品.配合不適区分;
			// 一回用量 is set only for 屯服剤; for every other form the value already in the record stays
			// as it is.
			if (医薬品.処方.剤形 == 剤形コード.屯服剤)
			{
				一回用量 = 医薬品.処方せんに記載の使用量;
			}
		}

		public I負担区分 負担区分
		{
			get { return Record.負担区分; }
			set { Record.負担区分 = value; OnPropertyChanged(nameof(負担区分)); }
		}
		public int 医薬品コード
		{
			get { return Record.医薬品コード; }
			set { Record.医薬品コード = value; OnPropertyChanged(nameof(医薬品コード)); }
		}
		public decimal 使用量
		{
			get { return Record.使用量; }
			set { Record.使用量 = value; OnPropertyChanged(nameof(使用量)); }
		}
		public object 予備1 { get { return Record.予備1; } }
		public object 予備2 { get { return Record.予備2; } }
		public 混合区分コード? 混合区分_コード
		{
			get { return Record.混合区分_コード; }
			set { Record.混合区分_コード = value; OnPropertyChanged(nameof(混合区分_コード)); }
		}
		public int? 混合区分_枝
		{
			get { return Record.混合区分_枝; }
			set { Record.混合区分_枝 = value; OnPropertyChanged(nameof(混合区分_枝)); }
		}
		public int? 配合不適区分
		{
			get { return Record.配合不適区分; }
			set { Record.配合不適区分 = value; OnPropertyChanged(nameof(配合不適区分)); }
		}
		public decimal? 一回用量
		{
			get { return Record.一回用量; }
			set { Record.一回用量 = value; OnPropertyChanged(nameof(一回用量)); }
		}
	}

	public class C医薬品List : ReceptModelList<I医薬品Model, I処方基本Model>
	{
		public C医薬品List(C処方基本Model parent, System.Func<I医薬品Model> factory, System.Func<int> offset)
			: base(parent, factory, offset) { }
	}
}
