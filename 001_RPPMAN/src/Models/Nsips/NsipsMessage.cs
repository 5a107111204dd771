/*
 * Builds one NSIPS-style message from a reception (受付) and its prescriptions, as an ordered array
 * of NsipsRecord objects. The constructor first fixes the update kind code, then gives every 調剤 an
 * RP number, then materializes all records, so Records is one fixed snapshot, including the
 * header's send time. Records come out in this order: header, patient, each prescription followed
 * by each 調剤's usage record and its drug records, then the dispensing summary with one detail per
 * 調剤, then grouped 加算 totals. Values come from the reception, its point calculations and IConfig,
 * and many fields are fixed blanks or defaults.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.RecordInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RPPMAN.Models.Nsips
{
	public class NsipsMessage
	{
		private readonly IConfig config;
		private readonly Nsips更新区分 区分;
		private readonly I受付 受付;
		/// <summary>
		/// Maps each 調剤 to its RP number; the usage, drug and dispensing-detail records all read
		/// it, so they agree on numbering.
		/// </summary>
		private readonly Dictionary<I調剤, int> rpMap;

		public NsipsMessage(IConfig config, Nsips更新区分 区分, I受付 受付)
		{
			this.config = config;
			this.区分 = 区分;
			this.受付 = 受付;
			this.区分Code = this.Calc区分Code();
			// rpMap is built before the records because the record builders look up every 調剤 in
			// it; ToArray then runs the lazy iterators once, here, instead of on each enumeration
			// of Records.
			this.rpMap = this.CalcRpMap();
			this.Records = this.CalcRecords().ToArray(); ;
		}

		public string 区分Code { get; }

		public string 処方箋番号 => 受付.NsipsCode;

		public IEnumerable<NsipsRecord> Records { get; }

		private string Calc区分Code()
		{
			// Reads the CodeTextAttribute on the enum member named by 区分; a value with no matching
			// member, or a member without the attribute, makes this throw and the constructor
			// fail.
			return ((CodeTextAttribute)typeof(Nsips更新区分).GetField(区分.ToString()).GetCustomAttributes(typeof(CodeTextAttribute), false)[0]).Text;
		}

		private Dictionary<I調剤, int> CalcRpMap()
		{
			Dictionary<I調剤, int> result = new Dictionary<I調剤, int>();
			// RP numbers keep counting across prescriptions instead of restarting: prescriptions
			// with 2 and 3 調剤 give RP 1, 2, then 3, 4, 5. A 調剤 met twice keeps the later number.
			int rp = 1;
			foreach (I処方せん 処方せん in this.受付.Children)
			{
				foreach (I調剤 調剤 in 処方せん.Children)
				{
					result[調剤] = rp;
					rp++;
				}
			}
			return result;
		}

		private IEnumerable<NsipsRecord> CalcRecords()
		{
			yield return CalcHeaderRecord();
			yield return Calc患者情報Record();
			foreach (I処方せん 処方せん in this.受付.Children)
			{
				foreach (NsipsRecord record in Calc処方せんRecords(処方せん))
					yield return record;
			}
			foreach (NsipsRecord record in Calc調剤録Records())
				yield return record;
			foreach (Nsips基本料_薬学管理料情報Record record in Calc加算情報Records())
				yield return record;
			yield break;
		}

		private NsipsHeaderRecord CalcHeaderRecord()
		{
			// The pharmacy code keeps only its digits, so a config value like "12-345" is sent as
			// "12345"; the send time is taken when the message is constructed.
			return new NsipsHeaderRecord()
			{
				送信日時 = DateTime.Now,
				備考 = "",
				送信端末識別情報 = Environment.MachineName + " RPPMAN",
				都道府県番号 = config.都道府県,
				薬局コード = Regex.Replace(config.YkkCode, @"\D", ""),
				薬局名 = config.YkkName,
				薬局郵便番号 = config.郵便番号,
				薬局所在地 = config.Jusho,
				薬局電話番号 = config.YTel,
				旧ファイル名 = ""
			};
		}

		private Nsips患者情報Record Calc患者情報Record()
		{
			// Only identity, insurance and public-expense data come from the reception; every
			// check flag is sent as false and every acquisition date as null.
			return new Nsips患者情報Record()
			{
				患者コード = 受付.患者.ID.ToString(),
				患者カナ氏名 = 受付.フリガナ,
				患者漢字氏名 = 受付.氏名,
				性別 = Calc性別(),
				生年月日 = 受付.生年月日,
				郵便番号 = "",
				住所 = 受付.住所,
				自宅電話番号 = 受付.Tel,
				勤務先電話番号 = "",
				緊急連絡先 = "",
				メールアドレス = "",
				一部負担金区分 = Calc一部負担金区分(),
				保険種別 = Calc保険種別(),
				保険者番号 = 受付.保険者番号,
				保険者番号取得日 = null,
				被保険者証記号 = 受付.被保険者記号,
				被保険者証番号 = 受付.被保険者番号,
				被保険者被扶養者 = Calc被保険者被扶養者(),
				患者負担率 = Calc患者負担率(),
				保険給付率 = Calc保険給付率(),
				職務上の事由 = Calc職務上の事由(),
				第一公費負担者番号 = 受付.公費負担者1,
				第一公費受給者番号 = 受付.公費受給者1,
				第一公費負担者番号取得日 = null,
				第二公費負担者番号 = 受付.公費負担者2,
				第二公費受給者番号 = 受付.公費受給者2,
				第二公費負担者番号取得日 = null,
				第三公費負担者番号 = 受付.公費負担者3,
				第三公費受給者番号 = 受付.公費受給者3,
				第三公費負担者番号取得日 = null,
				特殊公費負担者番号 = 受付.公費負担者4,
				特殊公費受給者番号 = 受付.公費受給者4,
				特殊公費負担者番号取得日 = null,
				一包化指示 = Calc受付一包化指示(),
				粉砕指示 = false,
				注意薬あり = false,
				相互作用チェック = false,
				相互作用チェック_他薬局 = false,
				投与量オーバー_劇毒 = false,
				投与量オーバー_向 = false,
				投与量オーバー_他 = false,
				長禁 = false,
				重複投与 = false,
				重複投与_他薬局 = false,
				保険種別コード = Calc保険種別コード(),
				被保険者証枝番 = 受付.枝番
			};
		}

		private IEnumerable<NsipsRecord> Calc処方せんRecords(I処方せん 処方せん)
		{
			// Within a prescription, each 調剤 contributes its usage record immediately followed by
			// its drug records.
			yield return Calc処方せんRecord(処方せん);
			foreach (I調剤 調剤 in 処方せん.Children)
			{
				foreach (NsipsRecord record in Calc調剤Records(調剤))
					yield return record;
			}
			yield break;
		}

		private Nsips処方箋情報Record Calc処方せんRecord(I処方せん 処方せん)
		{
			// 受付番号 is the integer in NsipsCode from the eleventh character on; a code of ten
			// characters or fewer, or a non-numeric tail, throws here.
			return new Nsips処方箋情報Record()
			{
				処方箋番号 = 受付.NsipsCode,
				受付番号 = int.Parse(受付.NsipsCode.Substring(10)),
				更新区分 = 区分,
				処方箋交付年月日 = 処方せん.処方日,
				使用期限年月日 = null,
				受付年月日 = null,
				調剤年月日 = 受付.調剤日,
				妊娠授乳区分 = Nsips妊娠授乳区分.なし,
				強制監査指示フラグ = false,
				医療機関コード種別 = Calc医療機関コード種別(処方せん),
				医療機関コード = 処方せん.医療機関.ID.ToString(),
				医療機関レセプトコード = 処方せん.医療機関.医療機関コード,
				医療機関都道府県コード = 処方せん.医療機関.都道府県,
				医療機関名 = 処方せん.医療機関.名称,
				医療機関郵便番号 = 処方せん.医療機関.郵便番号,
				医療機関所在地 = 処方せん.医療機関.所在地,
				医療機関電話番号 = 処方せん.医療機関.Tel,
				診療科コード = 処方せん.医師.診療科コード,
				診療科名 = 処方せん.医師.診療科名,
				病棟コード = "",
				病棟名 = "",
				医師コード = 処方せん.医師.ID.doccode.ToString(),
				医師カナ氏名 = 処方せん.医師.フリガナ,
				医師漢字氏名 = 処方せん.医師.氏名,
				薬剤師コード = "",
				薬剤師名 = config.Name,
				医師同意変更内容 = "",
				医師疑義回答内容 = "",
				麻薬施用者免許番号 = config.Mayaku,
				麻薬施用患者住所 = "",
				麻薬施用患者電話番号 = "",
				処方箋コメント = "",
				処方箋情報部予備 = "",
				薬袋発行フラグ = Nsips発行フラグ.指定なし,
				薬情発行フラグ = Nsips発行フラグ.指定なし,
				服薬手帳発行フラグ = Nsips発行フラグ.指定なし,
				領収書発行フラグ = Nsips発行フラグ.指定なし,
				帳票A発行フラグ = Nsips発行フラグ.指定なし,
				帳票B発行フラグ = Nsips発行フラグ.指定なし,
				帳票C発行フラグ = Nsips発行フラグ.指定なし,
				明細書発行フラグ = Nsips発行フラグ.指定なし,
			};
		}

		private IEnumerable<NsipsRecord> Calc調剤Records(I調剤 調剤)
		{
			yield return Calc用法Record(調剤);
			// Drug numbers restart at 1 for each 調剤 while the RP number comes from rpMap, so a
			// drug is identified by the pair.
			int index = 1;
			foreach (I医薬品 薬品 in 調剤.処方.Children)
			{
				yield return Calc薬品Record(薬品, rpMap[調剤], index);
				index++;
			}
			yield break;
		}

		private Nsips用法Record Calc用法Record(I調剤 調剤)
		{
			// The usage code is formatted with "d" as plain decimal digits; only the first of the
			// three usage slots is filled.
			Nsips用法Record record = new Nsips用法Record()
			{
				RP番号 = rpMap[調剤],
				用法コード1 = 調剤.処方.用法.Code.ToString("d"),
				用法名1 = 調剤.処方.用法.Text,
				用法コード2 = "",
				用法名2 = "",
				用法コード3 = "",
				用法名3 = "",
				RP区分 = CalcRP区分(調剤),
				日回区分 = Calc日回区分(調剤),
				日回数 = Calc日回数(調剤),
				服用回数 = Calc服用回数(調剤),
				服用開始日 = null,
				薬品明細数 = 調剤.処方.Children.Count,
				一包化RP区分 = Calc調剤一包化区分(調剤),
				粉砕RP区分 = false,
				用法部予備 = ""
			};
			// Comments go to Set用法コメント with 1-based positions, in list order.
			int i = 1;
			foreach (Iコメント コメント in 調剤.処方.コメントList)
			{
				record.Set用法コメント(i, コメント);
				i++;
			}
			return record;
		}

		private Nsips薬品Record Calc薬品Record(I医薬品 薬品, int rp, int index)
		{
			int code = 薬品.Code;
			string name = 薬品.名称;
			// When a master exists, its base master, if present, supplies the receipt code and
			// name; otherwise the item's own Code and 名称 are sent.
			if (薬品.医薬品マスター != null)
			{
				var 医薬品マスター = 薬品.医薬品マスター;
				if (医薬品マスター.BaseMaster != null)
					医薬品マスター = 医薬品マスター.BaseMaster;
				code = 医薬品マスター.医薬品コード;
				name = 医薬品マスター.漢字名称;
			}
			// The pre-generic-change fields are filled only for generic-name prescriptions; the
			// uneven-dose fields stay zero.
			return new Nsips薬品Record()
			{
				薬品番号 = index,
				RP番号 = rp,
				情報区分 = Calc薬品情報区分(薬品),
				YJコード = 薬品.YJコード,
				レセ電算コード = code.ToString(),
				HOTコード = "",
				明細コード = 薬品.DataRow.knpplus,
				薬品名 = name,
				薬品一般名 = 薬品.一般名,
				不均等分割服用量_起床時 = 0,
				不均等分割服用量_朝 = 0,
				不均等分割服用量_昼 = 0,
				不均等分割服用量_夕 = 0,
				不均等分割服用量_寝る前 = 0,
				不均等分割服用量_予備 = 0,
				服用量 = 薬品.処方せんに記載の使用量,
				力価フラグ = Nsips力価フラグ.薬価単位,
				服用単位 = 薬品.数量単位?.ToString(),
				一包化区分 = Calc薬品一包化区分(薬品),
				粉砕区分 = false,
				表示区分 = true,
				薬価 = 薬品.単位薬価,
				棚番号 = "",
				ロット番号 = "",
				薬品コメント1 = "",
				混合区分 = 薬品.Is混合,
				一般名処方フラグ = 薬品.Is一般名処方,
				後発品変更前薬品_YJコード = 薬品.Is一般名処方 ? 薬品.一般名マスタ?.一般名コード : "",
				後発品変更前薬品_レセ電算コード = "",
				後発品変更前薬品_HOTコード = "",
				後発品変更前薬品名 = 薬品.Is一般名処方 ? 薬品.一般名 : "",
				後発品変更前薬品_服用単位 = 薬品.Is一般名処方 ? 薬品.一般名マスタ?.Get数量単位() : null,
				後発品変更前薬品_服用量 = null,
				一回服用量 = 薬品.一回分使用量,
				薬品コメント2 = "",
				薬品コメント3 = "",
				薬品コメント4 = "",
				薬品コメント5 = "",
			};
		}

		private IEnumerable<NsipsRecord> Calc調剤録Records()
		{
			// The summary record comes before one detail per 調剤, walked in the same order in which
			// rpMap was built.
			yield return Calc調剤録Record();
			foreach (I処方せん 処方せん in this.受付.Children)
			{
				foreach (I調剤 調剤 in 処方せん.Children)
				{
					yield return Calc調剤録明細Record(調剤, rpMap[調剤]);
				}
			}
			yield break;
		}

		private Nsips調剤録Record Calc調剤録Record()
		{
			I受付全点数計算 全点数計算 = 受付.全点数計算;
			// 加算等 is the pharmaceutical management total minus its 服薬管理指導料 part: 100 points of
			// which 45 are such items gives 薬歴 45 and 加算等 55.
			return new Nsips調剤録Record()
			{
				薬剤料の合計 = 全点数計算.薬剤料,
				薬剤調製料の合計 = 全点数計算.薬剤調製料_基本点,
				薬学管理料の合計 = 全点数計算.薬学管理料,
				特定保健医療材料料 = null,
				保険請求点数 = null,
				基本加算 = null,
				調剤基本料 = 全点数計算.調剤技術料_加算込み,
				加算の合計 = 全点数計算.加算料,
				薬歴 = Calc薬歴点数(全点数計算.薬学管理料List),
				その他の指導料 = null,
				加算等 = 全点数計算.薬学管理料 - Calc薬歴点数(全点数計算.薬学管理料List),
				合計点数 = 全点数計算.合計,
				一部負担金 = 受付.患者負担金額計算.患者負担金額_10円単位,
				容器金額 = null,
				その他金額 = null,
				前回迄未収金 = null,
				今回請求額 = null,
				合計請求額 = null,
				今回入金額 = null,
				未収金 = null,
			};
		}

		private Nsips調剤録明細Record Calc調剤録明細Record(I調剤 調剤, int rp)
		{
			I調剤全点数計算 全点数計算 = 調剤.全点数計算;
			Nsips調剤録明細Record nsips調剤録明細 = new Nsips調剤録明細Record()
			{
				RP番号 = rp,
				薬剤調製料 = 全点数計算.薬剤調製料,
				薬剤料 = 全点数計算.薬剤料,
				数量 = 全点数計算.調剤数量_合算前,
				小計 = 全点数計算.薬剤調製料 + 全点数計算.薬剤料,
				薬剤加算 = 全点数計算.加算料,
				合計 = 全点数計算.合計,
			};
			// Each counted 加算 fills the next 1-based code and content slot, in list order.
			int i = 1;
			foreach (I加算料 加算料 in 全点数計算.加算料List_算定分)
			{
				nsips調剤録明細.Set薬剤加算コード(i, (加算料コード)加算料.調剤行為.調剤行為コード);
				nsips調剤録明細.Set薬剤加算の内容(i, 加算料.調剤行為.漢字名称);
				i++;
			}
			// 調剤管理料 is set after the initializer as the fee plus its own 加算.
			nsips調剤録明細.調剤管理料 = 全点数計算.調剤管理料 + 全点数計算.調剤管理料加算;
			return nsips調剤録明細;
		}

		private IEnumerable<Nsips基本料_薬学管理料情報Record> Calc加算情報Records()
		{
			// Flattens the counted 加算 of every 調剤 and groups them by 調剤行為 master; GroupBy keeps
			// first-appearance order, which sets each 加算番号.
			var grouping = this.受付.Children.SelectMany(処方せん => 処方せん.Children).SelectMany(調剤 => 調剤.全点数計算.加算料List_算定分).GroupBy(加算料 => 加算料.調剤行為);
			int i = 1;
			foreach (var grouped in grouping)
			{
				yield return Calc加算情報Record(grouped.Key, grouped, i);
				i++;
			}
			yield break;
		}

		private Nsips基本料_薬学管理料情報Record Calc加算情報Record(I調剤行為マスター master, IEnumerable<I加算料> list, int i)
		{
			// A group's size and point sum become 回数 and 点数: the same 10-point 加算 on two 調剤 gives
			// 回数 2 and 点数 20.
			return new Nsips基本料_薬学管理料情報Record()
			{
				加算番号 = i,
				算定コード = (加算料コード)master.調剤行為コード,
				算定名称 = master.漢字名称,
				回数 = list.Count(),
				点数 = list.Sum(x => x.点数)
			};
		}

		private Nsips性別 Calc性別()
		{
			switch (this.受付.性別)
			{
				case 男女区分コード.男: return Nsips性別.男;
				case 男女区分コード.女: return Nsips性別.女;
				default: return Nsips性別.不明;
			}
		}

		private Nsips一部負担金区分 Calc一部負担金区分()
		{
			// Only the preschool and elderly categories map to a value; an elderly general patient
			// needs a 一部負担金の割合 of 1 or 2, anything else gives 不明.
			本人_家族コード 本人_家族 = Cレセプト種別.Get本人_家族(受付.Get保険(), 受付.生年月日, 受付.調剤日);
			switch (本人_家族)
			{
				case 本人_家族コード.未就学者:
					return Nsips一部負担金区分.義務教育就学前;
				case 本人_家族コード.高齢者_一般:
					switch (this.受付.一部負担金の割合)
					{
						case 1:
							return Nsips一部負担金区分.高齢者9割;
						case 2:
							return Nsips一部負担金区分.高齢者8割;
						default:
							return Nsips一部負担金区分.不明;
					}
				case 本人_家族コード.高齢者_現役なみ所得者:
					return Nsips一部負担金区分.高齢者7割;
				default:
					return Nsips一部負担金区分.不明;
			}
		}

		private Nsips保険種別 Calc保険種別()
		{
			// The billing destination decides the kind: the payment fund maps to 医療_公費, the
			// national health insurance federation to 国保_後期高齢者, any other to 不明.
			審査支払機関コード 提出先 = Cレセプト種別.Get提出先(受付.Get公的負担List(), Get保険給付割合);
			switch (提出先)
			{
				case 審査支払機関コード.社会保険診療報酬支払基金: return Nsips保険種別.医療_公費;
				case 審査支払機関コード.国保連合会: return Nsips保険種別.国保_後期高齢者;
				default: return Nsips保険種別.不明;
			}
		}

		private decimal Get保険給付割合(I保険者 保険)
		{
			// Handed to Get提出先 as a callback by Calc保険種別.
			return 1 - 受付.一部負担金の割合 / 10;
		}

		private Nsips被保険者被扶養者 Calc被保険者被扶養者()
		{
			if (受付.Is被保険者) return Nsips被保険者被扶養者.被保険者;
			if (受付.Is被扶養者) return Nsips被保険者被扶養者.被扶養者;
			return Nsips被保険者被扶養者.不明;
		}

		private int Calc患者負担率()
		{
			// 給付 counts tenths covered: insurance gives 10 minus the patient's share, and each 公費
			// may raise it, the largest winning. A share of 3 with no 公費 gives 7 and a rate of 30;
			// a 公費 paying in full gives 10 and 0.
			decimal 給付 = 0;
			I公的負担List 負担List = this.受付.Get公的負担List();
			if (負担List.保険 != null)
				給付 = 10 - this.受付.一部負担金の割合;
			foreach (I公費 公費 in 負担List.OfType<I公費>())
			{
				// Any 生活保護 public expense returns a patient rate of 0 at once, wherever it sits in
				// the list.
				if (公費.Get種別() == 法別番号Types.公費_12_生活保護法１５条医療扶助)
					return 0;
				給付 = Math.Max(給付, 公費.Get給付割合(false, 受付.調剤日) * 10);
			}
			return Decimal.ToInt32(100 - 給付 * 10);
		}

		public int Calc保険給付率()
		{
			// A 一部負担金の割合 of 3 gives 70.
			return Decimal.ToInt32(100 - this.受付.一部負担金の割合 * 10);
		}

		private Nsips職務上の事由 Calc職務上の事由()
		{
			// Every message reports this reason as 不明.
			return Nsips職務上の事由.不明;
		}

		private Iレセプト種別 Calc保険種別コード()
		{
			// The insurance type code is a Cレセプト種別 built from the whole reception.
			return new Cレセプト種別(this.受付);
		}

		private Nsips医療機関コード種別? Calc医療機関コード種別(I処方せん 処方せん)
		{
			// Only the medical and dental point tables map; any other table leaves the code type
			// null.
			switch (処方せん.医療機関.点数表)
			{
				case 点数表コード.医科: return Nsips医療機関コード種別.医科;
				case 点数表コード.歯科: return Nsips医療機関コード種別.歯科;
				default: return null;
			}
		}

		private NsipsRP区分 CalcRP区分(I調剤 調剤)
		{
			switch (調剤.処方.剤形)
			{
				// A missing dosage form is reported as oral medicine.
				case 剤形コード.None:
				// fall through
				case 剤形コード.内服: return NsipsRP区分.内服;
				case 剤形コード.内服用滴剤: return NsipsRP区分.内滴;
				case 剤形コード.屯服: return NsipsRP区分.頓服;
				case 剤形コード.注射: return NsipsRP区分.注射;
				case 剤形コード.外用: return NsipsRP区分.外用;
				case 剤形コード.浸煎: return NsipsRP区分.浸煎;
				case 剤形コード.湯: return NsipsRP区分.湯薬;
				case 剤形コード.一包: return NsipsRP区分.一包;
				default: return NsipsRP区分.不明;
			}
		}

		private Nsips日回区分 Calc日回区分(I調剤 調剤)
		{
			switch (調剤.処方.剤形)
			{
				// Day-based forms report a day count, 屯服 a dose count, and all other forms その他.
				case 剤形コード.None:
				// fall through
				case 剤形コード.内服:
				// fall through
				case 剤形コード.浸煎:
				// fall through
				case 剤形コード.湯:
				// fall through
				case 剤形コード.一包: return Nsips日回区分.日数;
				case 剤形コード.屯服: return Nsips日回区分.回数;
				default: return Nsips日回区分.その他;
			}
		}

		private int Calc日回数(I調剤 調剤)
		{
			switch (調剤.処方.剤形)
			{
				// Both day- and dose-based forms send the prescribed quantity; other forms send 0.
				case 剤形コード.None:
				// fall through
				case 剤形コード.内服:
				// fall through
				case 剤形コード.浸煎:
				// fall through
				case 剤形コード.湯:
				// fall through
				case 剤形コード.一包: return 調剤.処方せん上の数量;
				case 剤形コード.屯服: return 調剤.処方せん上の数量;
				default: return 0;
			}
		}

		private int Calc服用回数(I調剤 調剤)
		{
			// The cast to int drops any fractional part of the daily count.
			return (int)調剤.処方.用法.一日に服用する回数;
		}

		private Nsips薬品情報区分 Calc薬品情報区分(I医薬品 薬品)
		{
			// Classifies by the first digit of the item's own Code, not the master code: 6 is a
			// drug, 7 a material, anything else non-insurance.
			switch (薬品.Code.ToString().Substring(0, 1))
			{
				case "6": return Nsips薬品情報区分.医薬品;
				case "7": return Nsips薬品情報区分.医療材料;
				default: return Nsips薬品情報区分.非保険薬;
			}
		}

		private int Calc薬歴点数(IEnumerable<I薬学管理料> list)
		{
			// Counts as medication history only items whose name begins with 服薬管理指導料.
			return list.Where(x => x.調剤行為.漢字名称.StartsWith("服薬管理指導料")).Sum(x => x.点数);
		}

		private Nsips一包化区分 Calc受付一包化指示()
		{
			// One 一包 調剤 anywhere in the reception is enough to send the configured direction for
			// the whole reception.
			foreach (I処方せん 処方せん in this.受付.Children)
			{
				foreach (I調剤 調剤 in 処方せん.Children)
				{
					if (調剤.処方.剤形 == 剤形コード.一包)
						return this.config.Nsips一包化方向;
				}
			}
			return Nsips一包化区分.一包化なし;
		}

		private Nsips一包化区分 Calc調剤一包化区分(I調剤 調剤)
		{
			if (調剤.処方.剤形 == 剤形コード.一包)
				return this.config.Nsips一包化方向;
			return Nsips一包化区分.一包化なし;
		}

		private Nsips一包化区分 Calc薬品一包化区分(I医薬品 薬品)
		{
			// Reads the form of the drug's own prescription.
			if (薬品.処方.剤形 == 剤形コード.一包)
				return this.config.Nsips一包化方向;
			return Nsips一包化区分.一包化なし;
		}
	}
}
