/*
 * Models one dispensing reception: a patient's visit record held in a data row, with the
 * prescriptions (処方せん) below it, the dispensing items below those, and a list of 摘要 entries.
 * Properties read and write row columns directly, and a few delegate to the parent patient. Load
 * builds the children, fills configuration-derived values, and adds data-entry warnings to the
 * model set. A group of calculator objects is built from this instance's current state, and
 * ResetCalc must rebuild them whenever the underlying data changes. One static per-month cache of
 * the 後発医薬品調剤体制 setting is shared by every instance and is cleared only through Reset後発品調剤体制Map.
 */
using Microsoft.VisualBasic;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Models.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
	/// <summary>
	/// Sits between a parent patient (reached through Parent) and its prescription children. Most
	/// persistent state lives in DataRow as text columns, so getters parse that text and setters
	/// format it back before raising PropertyChanged.
	/// </summary>
	public class C受付 : PersonModelBase<IRPPSTMHISTRow, C処方せん, IRPPSTMBYOINRow, I処方せん>, IUseDefaultTypeConverter, ModelInterfaces.I受付, ICompositeModelBase<IRPPSTMHISTRow, IRPPSTMBYOINRow, I処方せん>, IModelBase<IRPPSTMHISTRow>, IModelBase, IPersonModelBase, IComparable<I受付>, INotifyPropertyChanged
	{
		/// <summary>
		/// Held only in memory and never written to the row. 地域支援体制加算更新 sets it from configuration
		/// whenever 調剤日 is set or Load runs.
		/// </summary>
		private int m_基準調剤種別;
		/// <summary>
		/// Keyed by the first day of a month, so every reception dated in the same month shares one
		/// database lookup. It is static, so it holds values across all model sets until
		/// Reset後発品調剤体制Map clears it.
		/// </summary>
		private static readonly Dictionary<DateTime, Enums.調剤基本料加算コード> m_後発品調剤体制Map = new Dictionary<DateTime, Enums.調剤基本料加算コード>();
		/// <summary>
		/// Read back by the getter only when this instance belongs to a ModelSetForCalc. Otherwise
		/// the getter ignores it and uses the cached database value.
		/// </summary>
		private Enums.調剤基本料加算コード m_後発医薬品調剤体制;
		private readonly BindingList<ModelInterfaces.I摘要> m_摘要List;
		private I受付全点数計算 _全点数計算;
		/// <summary>
		/// Calculator for the case with no payer, kept apart because a Dictionary cannot take a
		/// null key. It is created lazily and dropped by ResetCalc.
		/// </summary>
		private I受付負担者別点数計算 none負担者点数計算;
		private I受付保険単独分点数計算 _保険単独分点数計算;
		private I受付患者負担金額計算 _患者負担金額計算;
		private I受付レセプト一部負担金額計算 _レセプト一部負担金額計算;
		private I受付国公費一部負担金額計算 _国公費一部負担金額計算;
		private I受付保険一部負担金額計算 _保険一部負担金額計算;
		// The subsidies with a monthly cap on the patient's share, kept on a 上限額管理票: 自立支援医療
		// (更生・育成・精神通院), the hepatitis treatment grant, 小児慢性特定疾病 and 難病.
		private static readonly Enums.法別番号Types[] 公費上限金額対象法別番号 = {
			Enums.法別番号Types.公費_15_障害者自立支援法５８条自立支援医療_更正医療,
			Enums.法別番号Types.公費_16_障害者自立支援法５８条自立支援医療_育成医療,
			Enums.法別番号Types.公費_21_障害者自立支援法５８条自立支援医療_精神通院医療,
			Enums.法別番号Types.公費_38_B型C型ウイルス肝炎インターフェロン治療医療費助成制度,
			Enums.法別番号Types.公費_52_小児慢性特定疾患治療研究に係る医療の給付,
			Enums.法別番号Types.公費_54_難病法,
		};

		/// <summary>
		/// Null when the parent is missing or is not an I患者. Members that dereference it without a
		/// check will throw in that case.
		/// </summary>
		public ModelInterfaces.I患者 患者
		{
			get
			{
				return this.Parent as ModelInterfaces.I患者;
			}
		}
		/// <summary>
		/// The value is stored on the patient, but the setter also writes it as text into this
		/// row's inflev column so that both copies match.
		/// </summary>
		public override int 情報レベル
		{
			get
			{
				return this.患者.情報レベル;
			}
			set
			{
				// Skipping unchanged values keeps the patient and row untouched and avoids a
				// redundant change notification.
				if (value == this.情報レベル)
				{
					return;
				}

				this.患者.情報レベル = value;
				((IPersonRow)this.DataRow).inflev = value.ToString();
				this.OnPropertyChanged("情報レベル");
			}
		}
		/// <summary>
		/// Only the patient holds this flag; no column of this reception's row is written.
		/// </summary>
		public override bool 先発品印字
		{
			get
			{
				return this.患者.先発品印字;
			}
			set
			{
				if (value == this.先発品印字)
				{
					return;
				}

				this.患者.先発品印字 = value;
				this.OnPropertyChanged("先発品印字");
			}
		}
		/// <summary>
		/// A positive 検査等実施料加算 count overrides the stored flag and always reads as 夜間等. Otherwise
		/// timfg "0" to "5" maps in order to 時間内, 休日時間外, 休日, 夜間, 夜間等 and 深夜; null or any other text
		/// reads as 時間内. For example, timfg "3" with a zero count gives 夜間.
		/// </summary>
		public Enums.時間加算区分コード 受付時間区分
		{
			get
			{
				if (this.Get薬学管理料回数(Enums.薬学管理料Types.検査等実施料加算) > 0)
				{
					return Enums.時間加算区分コード.夜間等;
				}

				string l_row_key_timfg = this.DataRow.timfg;
				if (l_row_key_timfg != null)
				{
					if (!(l_row_key_timfg == "0"))
					{
						if (!(l_row_key_timfg == "1"))
						{
							if (!(l_row_key_timfg == "2"))
							{
								if (!(l_row_key_timfg == "3"))
								{
									if (!(l_row_key_timfg == "4"))
									{
										if (l_row_key_timfg == "5")
										{
											return Enums.時間加算区分コード.深夜;
										}
									}
									else
									{
										return Enums.時間加算区分コード.夜間等;
									}
								}
								else
								{
									return Enums.時間加算区分コード.夜間;
								}
							}
							else
							{
								return Enums.時間加算区分コード.休日;
							}
						}
						else
						{
							return Enums.時間加算区分コード.休日時間外;
						}
					}
					else
					{
						return Enums.時間加算区分コード.時間内;
					}
				}

				return Enums.時間加算区分コード.時間内;
			}
			// The setter writes the matching digit and then clears the 検査等実施料加算 count, because a
			// leftover count would make the getter return 夜間等 in place of the value just set. A
			// value outside the six cases leaves timfg unchanged but still clears the count.
			set
			{
				Enums.時間加算区分コード l_timfg = value;
				switch (l_timfg)
				{
					case Enums.時間加算区分コード.時間内:
						this.DataRow.timfg = "0";
						break;
					case Enums.時間加算区分コード.休日時間外:
						this.DataRow.timfg = "1";
						break;
					case Enums.時間加算区分コード.休日:
						this.DataRow.timfg = "2";
						break;
					case Enums.時間加算区分コード.夜間:
						this.DataRow.timfg = "3";
						break;
					case Enums.時間加算区分コード.夜間等:
						this.DataRow.timfg = "4";
						break;
					case Enums.時間加算区分コード.深夜:
						this.DataRow.timfg = "5";
						break;
				}

				this.Set薬学管理料回数(Enums.薬学管理料Types.検査等実施料加算, 0);
				this.OnPropertyChanged("受付時間区分");
			}
		}
		/// <summary>
		/// The stored text is free-form, so it is first converted from full-width to half-width
		/// characters using the Japanese locale 1041, then parsed.
		/// </summary>
		public DateTime? 時間加算日時
		{
			get
			{
				if (string.IsNullOrEmpty(this.DataRow.時間加算日時))
				{
					return null;
				}

				string l_str = Strings.StrConv(this.DataRow.時間加算日時, VbStrConv.Narrow, 1041);
				DateTime l_res;
				if (!DateTime.TryParse(l_str, out l_res))
				{
					return null;
				}

				// A parsed year above 3000 triggers a second parse with the culture from
				// Util.Get西暦Culture; if that parse fails too, the result is null.
				if (DateAndTime.Year(l_res) > 3000)
				{
					CultureInfo l_culture = Util.Get西暦Culture();
					if (!DateTime.TryParse(l_str, l_culture, DateTimeStyles.AssumeLocal, out l_res))
					{
						return null;
					}
				}

				// When the text has no 年 or no 月, the missing part is taken from 調剤日. For example,
				// a value entered without a year becomes that day and time in the year of 調剤日.
				// Seconds are always dropped to zero.
				if (!this.DataRow.時間加算日時.Contains("年"))
				{
					l_res = new DateTime(this.調剤日.Year, DateAndTime.Month(l_res), DateAndTime.Day(l_res), l_res.Hour, l_res.Minute, 0);
				}

				if (!this.DataRow.時間加算日時.Contains("月"))
				{
					l_res = new DateTime(DateAndTime.Year(l_res), this.調剤日.Month, DateAndTime.Day(l_res), l_res.Hour, l_res.Minute, 0);
				}

				return l_res;
			}
			// Writing in the full 年月日時分 pattern means a later read finds 年 and 月 and keeps the
			// stored year and month, and Has時間加算時刻 sees 時. Null is stored as an empty string.
			set
			{
				if (value != null)
				{
					this.DataRow.時間加算日時 = ((DateTime)value).ToString("yyyy年MM月dd日HH時mm分", Util.Get西暦Culture());
				}
				else
				{
					this.DataRow.時間加算日時 = "";
				}

				this.OnPropertyChanged("時間加算日時");
			}
		}
		/// <summary>
		/// Only checks whether the raw text contains 時; the parsed value is not consulted.
		/// </summary>
		private bool Has時間加算時刻
		{
			get
			{
				return this.DataRow.時間加算日時.Contains("時");
			}
		}
		public int 基準調剤種別
		{
			get
			{
				return this.m_基準調剤種別;
			}
			set
			{
				this.m_基準調剤種別 = value;
				this.OnPropertyChanged("基準調剤種別");
			}
		}
		/// <summary>
		/// Maps straight onto collected_amount with no validation, so any integer the caller
		/// supplies is stored as-is.
		/// </summary>
		public int 患者負担金額_入力値
		{
			get
			{
				return this.DataRow.collected_amount;
			}
			set
			{
				this.DataRow.collected_amount = value;
				this.OnPropertyChanged("患者負担金額_入力値");
			}
		}
		public override string 資格確認Text
		{
			get
			{
				return this.患者?.資格確認Text;
			}
		}
		/// <summary>
		/// Reports 療養情報等提供料 only when its count is positive and the action master has that code for
		/// 調剤日. Otherwise it returns a nullable with no value.
		/// </summary>
		public Enums.包括管理料等コード? 包括管理料等()
		{
			if (this.Get薬学管理料回数(Enums.薬学管理料Types.療養情報等提供料1) > 0)
			{
				if (C調剤行為マスター.FromCode(Enums.薬学管理料コード.療養情報等提供料01, this.調剤日) != null)
				{
					return new Enums.包括管理料等コード?(Enums.包括管理料等コード.療養情報等提供料);
				}
			}

			return new Enums.包括管理料等コード?();
		}
		/// <summary>
		/// After clearing, the next read of 後発医薬品調剤体制 outside a calc model set queries the database
		/// again for its month.
		/// </summary>
		internal static void Reset後発品調剤体制Map()
		{
			C受付.m_後発品調剤体制Map.Clear();
		}
		public Enums.調剤基本料加算コード 後発医薬品調剤体制
		{
			get
			{
				// In a calc model set the value comes from Load, which takes it from the first
				// KOUMODE row of the loaded dataset, or from the setter.
				if (this.ModelSet is ModelSetForCalc)
				{
					return this.m_後発医薬品調剤体制;
				}

				// The cache key is day 1 of the dispensing month. For example, any 調剤日 in the same
				// month produces the same key and reuses the first query's result.
				var l_yyyyMMdd = new DateTime(this.調剤日.Year, this.調剤日.Month, 1);
				if (!C受付.m_後発品調剤体制Map.ContainsKey(l_yyyyMMdd))
				{
					// A connection is opened only on a cache miss, using the configured
					// ReceptConnectionString, and is closed by the using block before returning.
					using (var l_conn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
					{
						l_conn.Open();
						using (var l_command = new OleDbCommand("SELECT enabled FROM KOUMODE WHERE year_month = @YearMonth", l_conn))
						{
							l_command.Parameters.AddWithValue("@YearMonth", l_yyyyMMdd);
							// ExecuteScalar returns null when no row matches. That month is then
							// cached as なし, so it is not queried again until the map is reset.
							object obj = l_command.ExecuteScalar();
							if (obj != null)
							{
								C受付.m_後発品調剤体制Map[l_yyyyMMdd] = ReceptDataSet.KOUMODERow.EnabledToCode((int)obj, l_yyyyMMdd);
							}
							else
							{
								C受付.m_後発品調剤体制Map[l_yyyyMMdd] = Enums.調剤基本料加算コード.なし;
							}
						}
					}
				}

				return C受付.m_後発品調剤体制Map[l_yyyyMMdd];
			}
			// The setter updates only the field. Outside a calc model set the getter still returns
			// the cached database value, so a set there is not visible on read.
			set
			{
				this.m_後発医薬品調剤体制 = value;
				this.OnPropertyChanged("後発医薬品調剤体制");
			}
		}
		/// <summary>
		/// Recomputed on every access from configuration and 調剤日; see Get調剤基本料.
		/// </summary>
		public I調剤行為マスター 調剤基本料
		{
			get
			{
				return this.Get調剤基本料();
			}
		}
		/// <summary>
		/// With no dispensing items, every payer passed in counts. Otherwise the result is the
		/// union of the payers returned by each item's prescription, with duplicates removed
		/// through the dictionary keys.
		/// </summary>
		public IEnumerable<ModelInterfaces.I公的負担> GetAny調剤負担者(IEnumerable<ModelInterfaces.I公的負担> 公的負担List)
		{
			if (!this.Get全調剤().Any<ModelInterfaces.I調剤>())
			{
				return this.Get受付外行為負担者(公的負担List);
			}

			Dictionary<ModelInterfaces.I公的負担, bool> dictionary = new Dictionary<ModelInterfaces.I公的負担, bool>();
			foreach (ModelInterfaces.I調剤 l_item in this.Get全調剤())
			{
				foreach (ModelInterfaces.I公的負担 l_負担者 in l_item.処方.Get負担者(公的負担List))
				{
					dictionary[l_負担者] = true;
				}
			}

			return dictionary.Keys;
		}

		/// <summary>
		/// Returns the input list unchanged, so a reception with no dispensing counts every payer.
		/// </summary>
		public IEnumerable<ModelInterfaces.I公的負担> Get受付外行為負担者(IEnumerable<ModelInterfaces.I公的負担> 公的負担List)
		{
			return 公的負担List;
		}

		/// <summary>
		/// Passes a predicate that accepts every 公費, so only the 国公費 selection rules in Get負担者
		/// apply.
		/// </summary>
		public IEnumerable<ModelInterfaces.I公的負担> Get調剤基本料_負担者(IEnumerable<ModelInterfaces.I公的負担> 公的負担List)
		{
			return this.Get負担者(公的負担List, (ModelInterfaces.I公費 _) => true);
		}

		/// <summary>
		/// Entries that are not I公費, such as insurers, always pass. A 公費 passes only if it is among
		/// the dispensing payers, satisfies pred, and either is not a 国公費 or is one of the 国公費
		/// chosen below.
		/// </summary>
		public IEnumerable<ModelInterfaces.I公的負担> Get負担者(IEnumerable<ModelInterfaces.I公的負担> 公的負担List, Predicate<ModelInterfaces.I公費> pred)
		{
			IEnumerable<ModelInterfaces.I公的負担> Any調剤負担者 = this.GetAny調剤負担者(公的負担List);
			List<ModelInterfaces.I公費> l_国公費List = new List<ModelInterfaces.I公費>();
			foreach (ModelInterfaces.I公的負担 l_公的負担 in 公的負担List)
			{
				ModelInterfaces.I公費 l_公費 = l_公的負担 as ModelInterfaces.I公費;
				if (l_公費 != null)
				{
					if (Any調剤負担者.Contains(l_公費))
					{
						if (pred(l_公費))
						{
							if (l_公費.Is国公費())
							{
								// From the cutoff date in this check onward, a 子育て負担軽減 entry is
								// never chosen. Because it is then absent from 有効国公費List, the
								// final filter drops it as well.
								if (!(this.調剤日 >= new DateTime(2023, 5, 8) && l_公費.Get種別() == Enums.法別番号Types.子育て負担軽減))
								{
									l_国公費List.Add(l_公費);
								}
							}
						}
					}
				}
			}

			List<ModelInterfaces.I公費> 有効国公費List = new List<ModelInterfaces.I公費>();

			ModelInterfaces.I公費 生活保護 = l_国公費List.FirstOrDefault(x => x.Get種別() == Enums.法別番号Types.生活保護);
			ModelInterfaces.I公費 結核 = l_国公費List.FirstOrDefault(x => x.Get種別() == Enums.法別番号Types.結核 || x.Get種別() == Enums.法別番号Types.感染症_新感染症);

			// When both 生活保護 and 結核/感染症 are present, the first other 国公費 in list order is used
			// alone; if there is none, both are kept. Without that pair, only the first 国公費 is
			// kept. For example, [生活保護, 結核, X] keeps X, [生活保護, 結核] keeps both, and [A, B] keeps
			// only A.
			if (生活保護 != null && 結核 != null)
			{
				ModelInterfaces.I公費 その他国公費 = l_国公費List.FirstOrDefault(x => x != 生活保護 && x != 結核);
				if (その他国公費 != null)
				{
					有効国公費List.Add(その他国公費);
				}
				else
				{
					有効国公費List.Add(結核);
					有効国公費List.Add(生活保護);
				}
			}
			else if (l_国公費List.Count > 0)
			{
				有効国公費List.Add(l_国公費List[0]);
			}

			// The result is a deferred Where, evaluated each time it is enumerated against the
			// captured lists and predicate. Input order is preserved.
			return 公的負担List.Where(公的負担 =>
			{
				ModelInterfaces.I公費 l_国公費 = 公的負担 as ModelInterfaces.I公費;
				if (l_国公費 == null)
				{
					return true;
				}

				if (!Any調剤負担者.Contains(l_国公費))
				{
					return false;
				}

				if (!pred(l_国公費))
				{
					return false;
				}

				if (!l_国公費.Is国公費())
				{
					return true;
				}

				if (有効国公費List.Contains(l_国公費))
				{
					return true;
				}

				return false;
			});
		}
		public BindingList<ModelInterfaces.I摘要> 摘要List
		{
			get
			{
				return this.m_摘要List;
			}
		}
		/// <summary>
		/// A missing row reads as DateTime.MinValue, which other members treat as "no date".
		/// </summary>
		public DateTime 調剤日
		{
			get
			{
				if (this.DataRow == null)
				{
					return DateTime.MinValue;
				}

				DateTime result;
				this.DataRow.TryGet調剤日(out result);
				return result;
			}
			set
			{
				// After storing the new date, drug prices and 基準調剤種別 are recalculated for it.
				// 調剤基本料 is also announced, because the base fee depends on the date.
				this.DataRow.stmday = Util.DateToShortString(value);
				this.薬価更新();
				this.地域支援体制加算更新(value);
				this.OnPropertyChanged("調剤日");
				this.OnPropertyChanged("調剤基本料");
			}
		}
		/// <summary>
		/// Returns -1 when stmcode is DBNull. CompareTo and Is同一日2回目以降の受付 compare this number, so
		/// such a reception sorts before any stored one on the same date.
		/// </summary>
		public int ID
		{
			get
			{
				if (((DataRow)this.DataRow)["stmcode"] == DBNull.Value)
				{
					return -1;
				}

				return this.DataRow.stmcode;
			}
		}
		/// <summary>
		/// The four coded reasons read back as their _コードなし variants, and other codes pass through
		/// unchanged. The setter stores whatever code it is given as an int, without this mapping.
		/// </summary>
		public Enums.コメントコード 先発理由Code
		{
			get
			{
				if (this.DataRow == null)
				{
					return Enums.コメントコード.なし;
				}

				Enums.コメントコード l_結果 = (Enums.コメントコード)this.DataRow.先発理由code;
				switch (l_結果)
				{
					case Enums.コメントコード.し_患者の意向:
						return Enums.コメントコード.し_患者の意向_コードなし;
					case Enums.コメントコード.し_保険薬局の備蓄:
						return Enums.コメントコード.し_保険薬局の備蓄_コードなし;
					case Enums.コメントコード.し_後発医薬品なし:
						return Enums.コメントコード.し_後発医薬品なし_コードなし;
					case Enums.コメントコード.し_その他:
						return Enums.コメントコード.し_その他_コードなし;
					default:
						return l_結果;
				}
			}
			set
			{
				this.DataRow.先発理由code = (int)value;
				this.OnPropertyChanged("先発理由Code");
			}
		}
		public string 先発理由Text
		{
			get
			{
				if (this.DataRow == null)
				{
					return "";
				}

				return this.DataRow.先発理由text;
			}
			set
			{
				this.DataRow.先発理由text = value;
				this.OnPropertyChanged("先発理由Text");
			}
		}
		public string NsipsCode
		{
			get
			{
				if (this.DataRow == null)
				{
					return "";
				}

				return this.DataRow.nsips_code;
			}
			set
			{
				this.DataRow.nsips_code = value;
				this.OnPropertyChanged("NsipsCode");
			}
		}
		/// <summary>
		/// Passes the current 調剤日 to each prescription, so it must run after the date has been
		/// stored.
		/// </summary>
		public void 薬価更新()
		{
			foreach (I処方せん processingTask in this.Children)
			{
				processingTask.薬価更新(this.調剤日);
			}
		}
		/// <summary>
		/// The configuration key depends on the revision in force on the given date. From 令和4 the
		/// H30 setting is used unchanged. Under 平成30 up to 令和4, values 1, 2 and 4 collapse to 1 and
		/// anything else to 0. Earlier revisions use the H28 setting or the oldest setting. For
		/// example, YkkModeH30 = 2 gives 1 for a 平成30 date but 2 for a 令和4 date.
		/// </summary>
		public void 地域支援体制加算更新(DateTime 調剤日)
		{
			Enums.改定 l_改定 = Util.Get改定(調剤日);
			if (l_改定 >= Enums.改定.令和4年度改定)
			{
				this.基準調剤種別 = RPPCFG.Instance.YkkModeH30;
				return;
			}

			if (l_改定 >= Enums.改定.平成30年度改定)
			{
				int ykkModeH = RPPCFG.Instance.YkkModeH30;
				if (ykkModeH == 1 || ykkModeH == 2 || ykkModeH == 4)
				{
					this.基準調剤種別 = 1;
					return;
				}

				this.基準調剤種別 = 0;
				return;
			}
			else if (l_改定 >= Enums.改定.平成28年度改定)
			{
				this.基準調剤種別 = RPPCFG.Instance.YkkModeH28;
				return;
			}
			else
			{
				this.基準調剤種別 = RPPCFG.Instance.YkkMode;
				return;
			}
		}
		public override DateTime 判定基準日
		{
			get
			{
				return this.調剤日;
			}
		}
		/// <summary>
		/// Converts the point total of the whole-reception calculator into money through the shared
		/// helper.
		/// </summary>
		public int 合計金額
		{
			get
			{
				return C受付負担金額計算Base.Get合計金額(this.全点数計算.合計);
			}
		}
		public int Get合計点数(ModelInterfaces.I公的負担 公的負担)
		{
			return this.Get負担者別点数計算(公的負担).合計;
		}
		/// <summary>
		/// Among prescriptions marked 分割, the largest 分割指示回数 wins, and prescriptions without a
		/// value are skipped. For example, values 2, null and 3 give 3. The result is null when
		/// none has a value.
		/// </summary>
		public int? Get分割指示回数()
		{
			int? l_res = null;
			foreach (I処方せん item in this.Children)
			{
				if (item.指示種別 == Enums.指示種別コード.分割)
				{
					int? l_回 = item.分割指示回数;
					if (l_回 != null)
					{
						if (l_res == null || l_res.Value < l_回.Value)
						{
							l_res = l_回;
						}
					}
				}
			}

			return l_res;
		}
		public override string ToString()
		{
			return this.調剤日.ToString();
		}
		/// <summary>
		/// Per-payer calculators, created on first request and emptied by ResetCalc, so each payer
		/// has one calculator between resets.
		/// </summary>
		private readonly Dictionary<ModelInterfaces.I公的負担, I受付負担者別点数計算> _負担者別点数計算 = new Dictionary<ModelInterfaces.I公的負担, I受付負担者別点数計算>();
		/// <summary>
		/// manual is set to "0" on the row prepared by the base constructor. ResetCalc runs at once
		/// so every calculator property is non-null before any use.
		/// </summary>
		public C受付(IModelSet modelset) : base(modelset)
		{
			this.m_摘要List = new BindingList<I摘要>();
			this.DataRow.manual = "0";
			this.ResetCalc();
		}
		/// <summary>
		/// Load order matters. Prescriptions are loaded first, ordered by paycode, then
		/// configuration-derived values, then 摘要 ordered by id. Only after that do the warning
		/// checks read the calculators, and a final ResetCalc follows.
		/// </summary>
		public override void Load(IRPPSTMHISTRow hist)
		{
			base.Load(hist);

			DateTime l_受付日;
			// A malformed date only adds a warning and loading continues; the out value is then
			// used for 地域支援体制加算更新 and the ratio check.
			if (!hist.TryGet調剤日(out l_受付日))
			{
				this.ModelSet.AddWarning(string.Format("調剤日「{0}」の書式が間違っています", hist.stmday), hist);
			}

			var l_ds = ((DataRow)hist).Table.DataSet as ReceptDataSet;
			foreach (IRPPSTMBYOINRow item in from b in hist.GetRPPSTMBYOINRows()
											 orderby b.paycode
											 select b)
			{
				I処方せん l_nested = this.ModelSet.Create処方せん();
				this.Children.Add(l_nested);
				l_nested.Load(item);
			}

			// 地域支援体制加算更新 uses the parsed date directly, because children were added before this
			// and the 調剤日 setter is not called here.
			this.地域支援体制加算更新(l_受付日);
			// Defaults to なし, and takes the first KOUMODE row when the dataset has one. Only a
			// calc model set reads this field back.
			this.後発医薬品調剤体制 = Enums.調剤基本料加算コード.なし;
			if (l_ds.KOUMODE.Count > 0)
			{
				this.後発医薬品調剤体制 = l_ds.KOUMODE[0].Code;
			}

			if (!string.IsNullOrEmpty(hist.ntenum))
			{
				if (hist.ntenum.Contains(' ') || hist.ntenum.Contains('　'))
				{
					this.ModelSet.AddWarning("被保険者証の記号・番号に空白が含まれています", hist);
				}
			}

			foreach (IRPPSTMTEKIYOURow item2 in from t in hist.GetRPPSTMTEKIYOURows()
												orderby t.id
												select t)
			{
				I摘要 l_nested = this.ModelSet.Create摘要();
				this.摘要List.Add(l_nested);
				l_nested.Load(item2);
			}

			// The standard ratio is computed here only to fill the warning text.
			decimal l_标准 = this.Get標準一部負担金の割合(l_受付日);
			if (this.Is負担割合警告が必要())
			{
				this.ModelSet.AddWarning(string.Format("(公費適用前の)一部負担金の割合は通常{0:#0.#}割ですが、入力にある{1:#0.#}割で計算しました。", l_标准, this.一部負担金の割合), hist);
			}

			if (this.全点数計算.Is特記事項が必要)
			{
				// The reception's own 特記事項 is checked first, then the patient's. Only in a calc
				// model set is the patient's list copied onto the reception, with a warning.
				// Elsewhere a patient-level value simply suppresses the missing-entry warning.
				var l_受付特記事項 = this.レセプト特記事項;
				if (l_受付特記事項 == null || l_受付特記事項.Count == 0)
				{
					var l_患者特記事項 = this.患者.レセプト特記事項;
					if (l_患者特記事項 == null || l_患者特記事項.Count == 0)
					{
						this.ModelSet.AddWarning("特記事項が必要ですが、入力されていません", hist);
					}
					else if (this.ModelSet is ModelSetForCalc)
					{
						this.レセプト特記事項 = l_患者特記事項;
						this.ModelSet.AddWarning("受付データに特記事項が無いため、患者データのものを使用しました", hist);
					}
				}
			}

			// The 時刻 check runs only once a 日時 exists, so a missing value produces a single
			// warning.
			if (this.全点数計算.Is日時が必要)
			{
				if (this.時間加算日時 == null)
				{
					this.ModelSet.AddWarning("日時が必要ですが、入力されていません", hist);
				}
				else if (this.全点数計算.Is時刻が必要 && !this.Has時間加算時刻)
				{
					this.ModelSet.AddWarning("時刻が必要ですが、入力されていません", hist);
				}
			}

			// Rebuilds the calculators after all children, 摘要 and the possible 特記事項 copy above, so
			// later reads start from objects built against the fully loaded state.
			this.ResetCalc();
		}
		public I受付全点数計算 全点数計算
		{
			get
			{
				return this._全点数計算;
			}
		}
		/// <summary>
		/// A null payer is served by the separate lazy field, and any other payer by the
		/// dictionary. Repeated calls for the same payer return the same instance until ResetCalc.
		/// </summary>
		public I受付負担者別点数計算 Get負担者別点数計算(ModelInterfaces.I公的負担 負担者)
		{
			if (負担者 == null)
			{
				if (this.none負担者点数計算 == null)
				{
					this.none負担者点数計算 = new C受付負担者別点数計算(this, null);
				}

				return this.none負担者点数計算;
			}

			if (!this._負担者別点数計算.ContainsKey(負担者))
			{
				this._負担者別点数計算[負担者] = new C受付負担者別点数計算(this, 負担者);
			}

			return this._負担者別点数計算[負担者];
		}

		public I受付保険単独分点数計算 保険単独分点数計算
		{
			get
			{
				return this._保険単独分点数計算;
			}
		}
		public I受付患者負担金額計算 患者負担金額計算
		{
			get
			{
				return this._患者負担金額計算;
			}
		}
		public I受付レセプト一部負担金額計算 レセプト一部負担金額計算
		{
			get
			{
				return this._レセプト一部負担金額計算;
			}
		}
		public I受付国公費一部負担金額計算 国公費一部負担金額計算
		{
			get
			{
				return this._国公費一部負担金額計算;
			}
		}
		public I受付保険一部負担金額計算 保険一部負担金額計算
		{
			get
			{
				return this._保険一部負担金額計算;
			}
		}
		/// <summary>
		/// Replaces every calculator with a new one bound to this instance, forgets the per-payer
		/// and null-payer calculators, and resets each dispensing item's calculators. Call it after
		/// any change that feeds the calculations, as Load and 同一内容で新規作成 do.
		/// </summary>
		public void ResetCalc()
		{
			this._全点数計算 = new C受付全点数計算(this);
			this._負担者別点数計算.Clear();
			this.none負担者点数計算 = null;
			this._保険単独分点数計算 = new C受付保険単独分点数計算(this);
			this._患者負担金額計算 = new C受付患者負担金額計算(this);
			this._レセプト一部負担金額計算 = new C受付レセプト一部負担金額計算(this);
			this._国公費一部負担金額計算 = new C受付国公費一部負担金額計算(this);
			this._保険一部負担金額計算 = new C受付保険一部負担金額計算(this);
			foreach (I調剤 l_調剤 in this.Get全調剤())
			{
				l_調剤.ResetCalc();
			}
		}
		/// <summary>
		/// Checks run in a fixed priority order, and only the first matching message is returned.
		/// An empty string means no warning.
		/// </summary>
		public override string GetWarningText()
		{
			if (this.調剤日 > DateTime.Today)
			{
				return "調剤日が未来の日付になっています。";
			}

			if (this.全点数計算.Is日時が必要)
			{
				if (this.時間加算日時 == null)
				{
					return "日時が入力されていません。";
				}
			}

			// Runs even when 日時 is not required, so it can fire on its own.
			if (this.全点数計算.Is時刻が必要 && !this.Has時間加算時刻)
			{
				return "時刻が入力されていません。";
			}

			if (this.Is重複投薬相互作用等防止加算の摘要不足())
			{
				return "重複投薬・相互作用等防止加算に必要な摘要がありません";
			}

			if (this.Is在宅患者重複投薬相互作用等防止管理料の摘要不足())
			{
				return "在宅患者重複投薬・相互作用等防止管理料に必要な摘要がありません";
			}

			// 外来服薬支援料 and 退院時共同指導料 are flagged only when the reception also holds dispensing
			// items.
			if (this.Get全調剤().Count<I調剤>() > 0)
			{
				if (this.薬学管理料List.Any((I薬学管理料 y) => y.コード == Enums.薬学管理料コード.外来服薬支援料01))
				{
					return "外来服薬支援料は処方せん分とは別の受付にしてください。";
				}

				if (this.薬学管理料List.Any((I薬学管理料 y) => y.コード == Enums.薬学管理料コード.退院時共同指導料02))
				{
					return "退院時共同指導料は処方せん分とは別の受付にしてください。";
				}
			}

			// Is加算が付く時間帯 is true only for a reception dated today, so this warning appears only on
			// the day of entry.
			if (this.Is加算が付く時間帯 && this.受付時間区分 == Enums.時間加算区分コード.時間内)
			{
				return "時間加算が付いていません";
			}

			// A later reception on the same day must carry the 同一日別医療機関受診区分 flag, and the first
			// one must not.
			if (this.Is同一日2回目以降の受付)
			{
				if (this.Get薬学管理料回数(Enums.薬学管理料Types.同一日別医療機関受診区分) == 0)
				{
					return "同一日で2回目以降の受付です。同時受付かどうか確認願います。";
				}
			}
			else if (this.Get薬学管理料回数(Enums.薬学管理料Types.同一日別医療機関受診区分) > 0)
			{
				return "同一日で1回目の受付ですが同時受付フラグが付いています。";
			}

			return "";
		}
		public override string GetErrorText()
		{
			return "";
		}
		/// <summary>
		/// Appending 0 makes an empty reception return 0 and keeps the result from going below 0.
		/// For example, quantities 7 and 14 give 14.
		/// </summary>
		public int Get服薬期間()
		{
			return this.Get全調剤().Select((I調剤 調剤) => 調剤.全点数計算.調剤数量_合算後)
				.Concat(new int[]
				{
					0
				}).Max();
		}
		/// <summary>
		/// Flattens prescriptions and then their dispensing items. The query is lazy, so each
		/// enumeration reflects current children.
		/// </summary>
		public IEnumerable<ModelInterfaces.I調剤> Get全調剤()
		{
			return from 処方せん in this.Children
				   from 調剤 in 処方せん.Children
				   select 調剤;
		}

		public IEnumerable<ModelInterfaces.I医薬品> Get全医薬品()
		{
			return from 調剤 in this.Get全調剤()
				   from 医薬品 in 調剤.処方.Children
				   select 医薬品;
		}

		/// <summary>
		/// Each interaction is listed once per drug that reports it, so duplicates are kept. The
		/// list is sorted by the interaction value with the default comparer.
		/// </summary>
		public IEnumerable<ModelInterfaces.I相互作用> Get全相互作用()
		{
			return (from t in (from 医薬品 in this.Get全医薬品()
							   from 相互作用 in 医薬品.Get相互作用List()
							   select new
							   {
								   医薬品 = 医薬品,
								   相互作用 = 相互作用
							   }
						   ).OrderBy(a => a.相互作用)
					select t).Select(a => a.相互作用);
		}

		/// <summary>
		/// Stops at the first drug reporting an interaction.
		/// </summary>
		public bool Has相互作用()
		{
			using (IEnumerator<ModelInterfaces.I医薬品> enumerator = this.Get全医薬品().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current.Has相互作用())
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Same flattening as Get全調剤 but through Get調剤List_自動生成込み, so automatically generated items
		/// are included.
		/// </summary>
		public IEnumerable<I調剤> Get全調剤_自動生成込み()
		{
			return from 処方せん in this.Children
				   from 調剤 in 処方せん.Get調剤List_自動生成込み()
				   select 調剤;
		}
		/// <summary>
		/// Returns false when there are no dispensing items, when the base fee is either of the two
		/// codes tested below, or when every prescription is a 分割 with 分割回 of 2 or more. A null
		/// payer or an insurer then counts. A 公費 counts only if it appears among the non-insurer
		/// entries of 全点数計算.公的負担List and its per-payer total is positive.
		/// </summary>
		public bool Is受付回数にカウント(ModelInterfaces.I公的負担 公的負担)
		{
			if (this.Get全調剤().Count<ModelInterfaces.I調剤>() == 0)
			{
				return false;
			}

			ModelInterfaces.I調剤行為マスター 調剤基本料 = this.調剤基本料;
			if (調剤基本料 != null)
			{
				Enums.調剤基本料コード l_code = (Enums.調剤基本料コード)調剤基本料.調剤行為コード;
				if (l_code == (Enums.調剤基本料コード)410002570) //410002570
				{
					return false;
				}

				if (l_code == (Enums.調剤基本料コード)410002670)//410002670
				{
					return false;
				}
			}

			// Children.Count > 0 is needed because All returns true on an empty sequence.
			if (this.Children.Count > 0 && this.Children.All((I処方せん 処方せん) => 処方せん.指示種別 == Enums.指示種別コード.分割 && 処方せん.分割回.HasValue &&
				処方せん.分割回 >= 2))
			{
				return false;
			}

			if (公的負担 == null)
			{
				return true;
			}

			if (公的負担 is ModelInterfaces.I保険者)
			{
				return true;
			}

			int l_index = 1;
			foreach (ModelInterfaces.I公的負担 l_i in this.全点数計算.公的負担List)
			{
				if (!(l_i is ModelInterfaces.I保険者))
				{
					if (l_i.Equals(公的負担))
					{
						return this.Get負担者別点数計算(公的負担).合計 > 0;
					}

					l_index++;
				}
			}

			return false;
		}
		/// <summary>
		/// Matches by reference to the row object, and returns null when no 摘要 wraps that row.
		/// </summary>
		public ModelInterfaces.I摘要 Find摘要(IRPPSTMTEKIYOURow tekiyou)
		{
			foreach (ModelInterfaces.I摘要 l_摘要 in this.摘要List)
			{
				if (l_摘要.DataRow == tekiyou)
				{
					return l_摘要;
				}
			}

			return null;
		}
		/// <summary>
		/// The configured code is chosen by revision: the H30 setting from 平成30 onward, the H28
		/// setting under 平成28, the oldest before that. Codes 0 and 1 are looked up by date as 基本料1
		/// and 基本料2; any other code is looked up by code and revision.
		/// </summary>
		private C調剤行為マスター Get調剤基本料()
		{
			Enums.改定 l_改定 = Util.Get改定(this.調剤日);
			int l_code;
			if (l_改定 >= Enums.改定.平成30年度改定)
			{
				l_code = RPPCFG.Instance.BasModeH30;
			}
			else if (l_改定 >= Enums.改定.平成28年度改定)
			{
				l_code = RPPCFG.Instance.BasModeH28;
			}
			else
			{
				l_code = RPPCFG.Instance.BasMode;
			}

			switch (l_code)
			{
				case 0:
					return C調剤行為マスター.FromCode(Enums.調剤基本料コード.調剤基本料1, this.調剤日);
				case 1:
					return C調剤行為マスター.FromCode(Enums.調剤基本料コード.調剤基本料2, this.調剤日);
				default:
					// Under 平成24 only, the listed configured codes resolve to 基本料1, 2 or 3. Codes
					// outside the list fall through to the remapping below.
					if (l_改定 == Enums.改定.平成24年度改定)
					{
						switch (l_code)
						{
							case 410002910:
							case 410003010:
							case 410003110:
							case 410003210:
							case 410003310:
							case 410003710:
							case 410003810:
							case 410003910:
							case 410004010:
								return C調剤行為マスター.FromCode(Enums.調剤基本料コード.調剤基本料1, l_改定);
							case 410003510:
								return C調剤行為マスター.FromCode(Enums.調剤基本料コード.調剤基本料2, l_改定);
							case 410003610:
								return C調剤行為マスター.FromCode(Enums.調剤基本料コード.調剤基本料3, l_改定);
						}
					}

					// Codes are translated between revisions before the lookup. For example,
					// 410004310 with a 令和4 date is looked up as 410005510, and 410005610 with an
					// earlier date as 410004810.
					if (l_改定 >= Enums.改定.令和4年度改定)
					{
						switch (l_code)
						{
							case 410004310:
							case 410005410:
								l_code = 410005510;
								break;
							case 410004810:
								l_code = 410005610;
								break;
						}
					}
					else
					{
						switch (l_code)
						{
							case 410005510:
								l_code = 410005410;
								break;
							case 410005610:
							case 410005710:
								l_code = 410004810;
								break;
						}
					}

					return C調剤行為マスター.FromCode(l_code, l_改定);
			}
		}
		/// <summary>
		/// Returns an empty string when the action master has no entry for this code on 調剤日.
		/// Get薬学管理料コード can still throw NotSupportedException first.
		/// </summary>
		public string Get薬学管理料記号(Enums.薬学管理料Types type)
		{
			C調剤行為マスター 行為マスター = C調剤行為マスター.FromCode(this.Get薬学管理料コード(type), this.調剤日);
			if (行為マスター == null)
			{
				return "";
			}

			return 行為マスター.Get記号();
		}
		/// <summary>
		/// Maps a fee type to its code for the revision in force on 調剤日. Types with no single code
		/// here throw NotSupportedException, as does any type missing from the switch.
		/// </summary>
		public Enums.薬学管理料コード Get薬学管理料コード(Enums.薬学管理料Types type)
		{
			Enums.改定 l_改定 = Util.Get改定(this.調剤日);
			switch (type)
			{
				case Enums.薬学管理料Types.麻薬管理指導加算:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.処方箋受付1:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.調剤管理料:
					return Enums.薬学管理料コード.調剤管理料;
				case Enums.薬学管理料Types.夜間加算乳幼児:
					return Enums.薬学管理料コード.夜間加算_乳幼児加算_注1ニ;
				case Enums.薬学管理料Types.休日加算:
					return Enums.薬学管理料コード.休日加算;
				case Enums.薬学管理料Types.麻薬麻薬加算:
					return Enums.薬学管理料コード.麻薬麻薬加算;
				case Enums.薬学管理料Types.麻薬麻薬指導加算:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.在宅病院薬剤師:
					return Enums.薬学管理料コード.在宅病院薬剤師連携加算;
				case Enums.薬学管理料Types.麻薬管理指導料薬局ハ:
					return Enums.薬学管理料コード.麻薬管理指導料_薬局ハ;
				case Enums.薬学管理料Types.患者数が少ない薬局での算定病院:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.一般名処方加算1:
					return Enums.薬学管理料コード.一般名処方加算_トニ3;
				case Enums.薬学管理料Types.一般名処方加算2:
					// The 一般名処方加算2 code has three revision ranges: 平成20/22, 平成24 to 平成28, and
					// every other revision.
					if (l_改定 == Enums.改定.平成20年度改定 || l_改定 == Enums.改定.平成22年度改定)
					{
						return Enums.薬学管理料コード.一般名処方加算_トニ2;
					}
					if (l_改定 >= Enums.改定.平成24年度改定 && l_改定 <= Enums.改定.平成28年度改定)
					{
						return Enums.薬学管理料コード.一般名処方加算_トニ2_H24;
					}
					return Enums.薬学管理料コード.一般名処方加算_トニ2_H30;
				case Enums.薬学管理料Types.夜間加算:
					return Enums.薬学管理料コード.夜間加算;
				case Enums.薬学管理料Types.休日加算乳幼児:
					return Enums.薬学管理料コード.休日加算_乳幼児加算;
				case Enums.薬学管理料Types.重複投薬なし:
					return Enums.薬学管理料コード.重複投薬等防止加算;
				case Enums.薬学管理料Types.休日等:
					return Enums.薬学管理料コード.休日等加算1;
				case Enums.薬学管理料Types.特定薬剤:
					return Enums.薬学管理料コード.特定薬剤管理指導加算1;
				case Enums.薬学管理料Types.特定薬剤管理指導加算2:
					return Enums.薬学管理料コード.特定薬剤管理指導加算2;
				case Enums.薬学管理料Types.患者数が少ない薬局での算定診療所:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.重複投薬1:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.検査等実施料加算:
					throw new NotSupportedException();
				case Enums.薬学管理料Types.外来服薬支援料:
					return Enums.薬学管理料コード.外来服薬支援料01;
				case Enums.薬学管理料Types.がん治療連携指導料:
					return Enums.薬学管理料コード.がん治療連携指導料;
				case Enums.薬学管理料Types.特定薬剤管理指導加算3:
					return Enums.薬学管理料コード.特定薬剤管理指導加算3;
				case Enums.薬学管理料Types.特定薬剤管理指導加算4:
					return Enums.薬学管理料コード.特定薬剤管理指導加算4;
				case Enums.薬学管理料Types.退院時共同指導料:
					return Enums.薬学管理料コード.退院時共同指導料02;
				case Enums.薬学管理料Types.入院保険薬剤師:
					return Enums.薬学管理料コード.入院保険薬剤師連携加算;
				case Enums.薬学管理料Types.乳幼児時間加算:
					if (l_改定 < Enums.改定.令和2年度改定)
					{
						return Enums.薬学管理料コード.乳幼児調剤管理加算_時間加算;
					}
					return Enums.薬学管理料コード.乳幼児調剤管理加算_時間加算_R2;
				case Enums.薬学管理料Types.乳幼児時間加算特例:
					return Enums.薬学管理料コード.乳幼児調剤管理加算特例_時間加算;
				case Enums.薬学管理料Types.麻薬乳幼児加算:
					return Enums.薬学管理料コード.麻薬管理指導料_乳児等加算;
				case Enums.薬学管理料Types.服薬管理指導料乳幼児以外:
					// 平成28 has one code. 平成30 and 令和元 pick from four 種別 values, and 令和2 and 令和3
					// from three. Every other revision, including those before 平成28, uses the
					// seven-way choice. A 種別 not listed in the selected branch, such as お薬手帳連携
					// returned by 服薬管理指導料種別, throws NotSupportedException.
					switch (l_改定)
					{
						case Enums.改定.平成28年度改定:
							return Enums.薬学管理料コード.服薬管理指導料_H28;
						case Enums.改定.平成30年度改定:
						case Enums.改定.令和元年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.基本:
									return Enums.薬学管理料コード.服薬管理指導料_H30_基本;
								case Enums.服薬管理指導料種別.療養の給付:
									return Enums.薬学管理料コード.服薬管理指導料_H30_療養の給付;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_H30_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_H30_特例;
								default:
									throw new NotSupportedException();
							}
						case Enums.改定.令和2年度改定:
						case Enums.改定.令和3年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_R2_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_R2_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_R2_特例;
								default:
									throw new NotSupportedException();
							}
						default:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_R4_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_R4_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_R4_特例;
								case Enums.服薬管理指導料種別.テーラーメイド医療:
									return Enums.薬学管理料コード.服薬管理指導料_R4_テーラーメイド医療;
								case Enums.服薬管理指導料種別.夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_R4_夜間加算;
								case Enums.服薬管理指導料種別.おくすり手帳:
									return Enums.薬学管理料コード.服薬管理指導料_R4_おくすり手帳;
								case Enums.服薬管理指導料種別.乳幼児夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_R4_乳幼児夜間加算;
								default:
									throw new NotSupportedException();
							}
					}
				// Same revision split and 種別 rules as the non-infant branch above, mapped to the
				// infant codes.
				case Enums.薬学管理料Types.服薬管理指導料乳幼児:
					switch (l_改定)
					{
						case Enums.改定.平成28年度改定:
							return Enums.薬学管理料コード.服薬管理指導料_乳幼児_H28;
						case Enums.改定.平成30年度改定:
						case Enums.改定.令和元年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.基本:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_H30_基本;
								case Enums.服薬管理指導料種別.療養の給付:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_H30_療養の給付;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_H30_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_H30_特例;
								default:
									throw new NotSupportedException();
							}
						case Enums.改定.令和2年度改定:
						case Enums.改定.令和3年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R2_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R2_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R2_特例;
								default:
									throw new NotSupportedException();
							}
						default:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_特例;
								case Enums.服薬管理指導料種別.テーラーメイド医療:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_テーラーメイド医療;
								case Enums.服薬管理指導料種別.夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_夜間加算;
								case Enums.服薬管理指導料種別.おくすり手帳:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_おくすり手帳;
								case Enums.服薬管理指導料種別.乳幼児夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_乳幼児_R4_乳幼児夜間加算;
								default:
									throw new NotSupportedException();
							}
					}
				case Enums.薬学管理料Types.服薬管理指導料通則5:
					return Enums.薬学管理料コード.服薬管理指導料_通則5;
				case Enums.薬学管理料Types.服薬管理指導料注7:
					// Same revision split and 種別 rules again, mapped to the 注7 codes.
					switch (l_改定)
					{
						case Enums.改定.平成28年度改定:
							return Enums.薬学管理料コード.服薬管理指導料_注7_H28;
						case Enums.改定.平成30年度改定:
						case Enums.改定.令和元年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.基本:
									return Enums.薬学管理料コード.服薬管理指導料_注7_H30_基本;
								case Enums.服薬管理指導料種別.療養の給付:
									return Enums.薬学管理料コード.服薬管理指導料_注7_H30_療養の給付;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_注7_H30_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_注7_H30_特例;
								default:
									throw new NotSupportedException();
							}
						case Enums.改定.令和2年度改定:
						case Enums.改定.令和3年度改定:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R2_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R2_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R2_特例;
								default:
									throw new NotSupportedException();
							}
						default:
							switch (this.服薬管理指導料種別)
							{
								case Enums.服薬管理指導料種別.在宅患者連携体制:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_在宅患者連携体制;
								case Enums.服薬管理指導料種別.医療情報加算:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_医療情報加算;
								case Enums.服薬管理指導料種別.薬剤服用歴特例:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_特例;
								case Enums.服薬管理指導料種別.テーラーメイド医療:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_テーラーメイド医療;
								case Enums.服薬管理指導料種別.夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_夜間加算;
								case Enums.服薬管理指導料種別.おくすり手帳:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_おくすり手帳;
								case Enums.服薬管理指導料種別.乳幼児夜間加算:
									return Enums.薬学管理料コード.服薬管理指導料_注7_R4_乳幼児夜間加算;
								default:
									throw new NotSupportedException();
							}
					}
				case Enums.薬学管理料Types.後発医薬品:
					return Enums.薬学管理料コード.後発医薬品調剤体制加算1;
				case Enums.薬学管理料Types.服薬情報等提供料:
					return Enums.薬学管理料コード.服薬情報等提供料;
				case Enums.薬学管理料Types.療養情報等提供料1:
					return Enums.薬学管理料コード.療養情報等提供料01;
				case Enums.薬学管理料Types.かかりつけ薬剤師指導料:
					if (l_改定 < Enums.改定.令和2年度改定)
					{
						return Enums.薬学管理料コード.かかりつけ薬剤師指導料_注3;
					}
					return Enums.薬学管理料コード.かかりつけ薬剤師指導料_注4;
				case Enums.薬学管理料Types.かかりつけ薬剤師包括管理料:
					return Enums.薬学管理料コード.かかりつけ薬剤師包括管理料;
				case Enums.薬学管理料Types.在宅患者調剤加算:
					// Three revision ranges: up to 平成28, up to 令和5, and later.
					if (l_改定 <= Enums.改定.平成28年度改定)
					{
						return Enums.薬学管理料コード.在宅患者重複投薬相互作用等防止管理料;
					}
					if (l_改定 <= Enums.改定.令和5年度改定)
					{
						return Enums.薬学管理料コード.在宅患者重複投薬相互作用等防止管理料_H30;
					}
					return Enums.薬学管理料コード.在宅患者重複投薬相互作用等防止管理料_R6;
				case Enums.薬学管理料Types.在宅患者緊急訪問薬剤管理指導料:
					if (l_改定 <= Enums.改定.令和5年度改定)
					{
						return Enums.薬学管理料コード.在宅患者緊急訪問薬剤管理指導料;
					}
					return Enums.薬学管理料コード.在宅患者緊急訪問薬剤管理指導料_R6;
				case Enums.薬学管理料Types.急変時等加算:
					return Enums.薬学管理料コード.急変時等情報提供体制加算;
				case Enums.薬学管理料Types.在宅移行初期管理料:
					return Enums.薬学管理料コード.在宅移行初期管理料;
				case Enums.薬学管理料Types.薬剤服用歴管理料:
					return Enums.薬学管理料コード.薬剤服用歴管理料;
				case Enums.薬学管理料Types.服用薬剤調整支援料:
					return Enums.薬学管理料コード.服用薬剤調整支援料;
				case Enums.薬学管理料Types.乳幼児訪問時間加算:
					return Enums.薬学管理料コード.乳幼児訪問時間加算;
				case Enums.薬学管理料Types.乳幼児訪問時間加算特例:
					return Enums.薬学管理料コード.乳幼児訪問時間加算特例;
				case Enums.薬学管理料Types.重複投薬等抑止薬剤:
					return Enums.薬学管理料コード.重複投薬等抑止薬剤調整加算_トニ1_4;
				case Enums.薬学管理料Types.調剤後薬剤管理指導料:
					return Enums.薬学管理料コード.調剤後薬剤管理指導料;
				case Enums.薬学管理料Types.医療DX等推進体制整備加算:
					return Enums.薬学管理料コード.医療DX等推進体制整備加算;
				default:
					throw new NotSupportedException();
			}
		}
		/// <summary>
		/// DataRow.info is a string in which the character at each type's enum value holds a
		/// one-digit count. A position beyond the end, or a non-digit character, reads as 0. For
		/// example, info "0102" gives 2 for a type whose value is 3.
		/// </summary>
		public int Get薬学管理料回数(Enums.薬学管理料Types type)
		{
			if ((int)type >= this.DataRow.info.Length)
			{
				return 0;
			}

			int l_回数;
			if (!int.TryParse(this.DataRow.info[(int)type].ToString(), out l_回数))
			{
				return 0;
			}

			return l_回数;
		}
		/// <summary>
		/// The string is padded with '0' up to the index, then only the first character of the
		/// count's text is written. So 12 stores '1', and a negative count stores '-', which reads
		/// back as 0.
		/// </summary>
		public void Set薬学管理料回数(Enums.薬学管理料Types type, int count)
		{
			int l_index = (int)type;
			StringBuilder l_new = new StringBuilder(this.DataRow.info);
			while (l_new.Length <= l_index)
			{
				l_new.Append('0');
			}

			l_new[l_index] = count.ToString()[0];
			this.DataRow.info = l_new.ToString();
		}
		/// <summary>
		/// The first matching rule wins. The special-case configuration comes first, then 通則5, two
		/// date windows, the 令和4 flags, the 令和2 default, and finally the pre-令和2 choice driven by
		/// base-fee configuration. The result selects the code variant in Get薬学管理料コード.
		/// </summary>
		public Enums.服薬管理指導料種別 服薬管理指導料種別
		{
			get
			{
				if (RPPCFG.Instance.薬剤服用歴管理料の特例)
				{
					if (Util.Get改定(this.調剤日) >= Enums.改定.令和4年度改定 && this.Get薬学管理料回数(Enums.薬学管理料Types.薬剤服用歴管理料) > 0)
					{
						return Enums.服薬管理指導料種別.夜間加算;
					}

					return Enums.服薬管理指導料種別.薬剤服用歴特例;
				}
				else
				{
					if (this.Get薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料通則5) > 0)
					{
						return Enums.服薬管理指導料種別.医療情報加算;
					}

					// Applies only inside the date windows written in the conditions, whatever the
					// revision.
					if (this.調剤日 >= new DateTime(2023, 5, 8) && this.調剤日 < new DateTime(2024, 4, 1) && this.Get薬学管理料回数(Enums.薬学管理料Types.手帳同意無し) > 0)
					{
						return Enums.服薬管理指導料種別.お薬手帳連携;
					}

					if (this.調剤日 >= new DateTime(2023, 10, 1) && this.調剤日 < new DateTime(2024, 4, 1) && this.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止管理料) > 0)
					{
						return Enums.服薬管理指導料種別.重複投薬相互作用等防止管理料;
					}

					if (Util.Get改定(this.調剤日) >= Enums.改定.令和4年度改定)
					{
						if (this.Get薬学管理料回数(Enums.薬学管理料Types.乳幼児夜間加算53) > 0)
						{
							return Enums.服薬管理指導料種別.乳幼児夜間加算;
						}

						if (this.Get薬学管理料回数(Enums.薬学管理料Types.薬剤服用歴管理料) > 0)
						{
							return Enums.服薬管理指導料種別.テーラーメイド医療;
						}

						if (this.Get薬学管理料回数(Enums.薬学管理料Types.お薬受け取りに行けない人) > 0)
						{
							return Enums.服薬管理指導料種別.おくすり手帳;
						}
					}

					if (Util.Get改定(this.調剤日) >= Enums.改定.令和2年度改定)
					{
						return Enums.服薬管理指導料種別.在宅患者連携体制;
					}
					if (RPPCFG.Instance.BasModeH30 == 410004110)
					{
						if (RPPCFG.Instance.かかりつけ機能業務未実施減算 && RPPCFG.Instance.薬歴を調基1以外で算定)
						{
							return Enums.服薬管理指導料種別.療養の給付;
						}
						return Enums.服薬管理指導料種別.基本;
					}
					else
					{
						return Enums.服薬管理指導料種別.療養の給付;
					}
				}
			}
		}
		/// <summary>
		/// True only under the 平成20 revision and for a 後期高齢者.
		/// </summary>
		public bool Is後期高齢者点数適用()
		{
			return Util.Get改定(this.調剤日) == Enums.改定.平成20年度改定 && this.Is後期高齢者();
		}
		/// <summary>
		/// Adds a prescription row with the next paycode linked to this reception's row. It returns
		/// the last child, so adding the row must append that row's model to Children.
		/// </summary>
		public override I処方せん NewChild()
		{
			ReceptDataSet ds = ((DataRow)this.DataRow).Table.DataSet as ReceptDataSet;
			ReceptDataSet.RPPSTMBYOINRow new処方せんRow = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
			new処方せんRow.paycode = ds.RPPSTMBYOIN.GetNextPayCode();
			new処方せんRow.RPPSTMHISTRow = (ReceptDataSet.RPPSTMHISTRow)this.DataRow;
			ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(new処方せんRow);
			return this.Children[this.Children.Count - 1];
		}
		/// <summary>
		/// Adds a 摘要 row with the next id and an empty comment. Returning the last list element
		/// relies on the row addition appending its model to 摘要List.
		/// </summary>
		public ModelInterfaces.I摘要 New摘要()
		{
			ReceptDataSet ds = (((DataRow)this.DataRow).Table.DataSet as ReceptDataSet);
			ReceptDataSet.RPPSTMTEKIYOURow row = ds.RPPSTMTEKIYOU.NewRPPSTMTEKIYOURow();
			row.id = ds.RPPSTMTEKIYOU.GetNextID();
			row.comment = "";
			row.RPPSTMHISTRow = (ReceptDataSet.RPPSTMHISTRow)this.DataRow;
			ds.RPPSTMTEKIYOU.AddRPPSTMTEKIYOURow(row);
			return this.摘要List[this.摘要List.Count - 1];
		}
		/// <summary>
		/// Creates a copy under the same patient dated today. All columns are copied except
		/// stmcode, timfg, 時間加算日時 and nsips_code, so the copy gets its own key and no time-band
		/// data.
		/// </summary>
		public ModelInterfaces.I受付 同一内容で新規作成()
		{
			ModelInterfaces.I受付 l_item = this.患者.NewChild();
			Logger.Assert(l_item.Children.Count == 0);
			var l_source = (DataRow)this.DataRow;
			foreach (DataColumn item in l_source.Table.Columns)
			{
				if (!(item.ColumnName == "stmcode") && !(item.ColumnName == "timfg") && !(item.ColumnName == "時間加算日時") && !(item.ColumnName == "nsips_code"))
				{
					((DataRow)l_item.DataRow)[item] = l_source[item];
				}
			}

			// The 調剤日 setter refreshes prices before any children exist, so 薬価更新 is called again
			// after the prescriptions are copied.
			l_item.調剤日 = DateTime.Today;
			l_item.Set薬学管理料回数(Enums.薬学管理料Types.同一日別医療機関受診区分, 0);
			l_item.SetPersonData(this.患者);
			foreach (ModelInterfaces.I処方せん l_処方削 in this.Children)
			{
				l_処方削.同一内容で新規作成(l_item);
			}

			foreach (ModelInterfaces.I摘要 l_摘要 in this.摘要List)
			{
				l_摘要.同一内容で新規作成(l_item);
			}

			l_item.薬価更新();
			// Count migrations use the source's revision: a 調剤管理料 count before 平成28 becomes
			// 服薬管理指導料乳幼児以外, and any listed count before 令和4 sets 地域支援体制加算 to 1.
			if (Util.Get改定(this.調剤日) < Enums.改定.平成28年度改定 && this.Get薬学管理料回数(Enums.薬学管理料Types.調剤管理料) > 0)
			{
				l_item.Set薬学管理料回数(Enums.薬学管理料Types.服薬管理指導料乳幼児以外, 1);
			}

			if (Util.Get改定(this.調剤日) < Enums.改定.令和4年度改定)
			{
				Enums.薬学管理料Types[] l_types = new Enums.薬学管理料Types[]
				{
					Enums.薬学管理料Types.服薬管理指導料乳幼児以外,
					Enums.薬学管理料Types.服薬管理指導料乳幼児,
					Enums.薬学管理料Types.服薬管理指導料通則5,
					Enums.薬学管理料Types.服薬管理指導料注7,
					Enums.薬学管理料Types.薬剤服用歴管理料,
					Enums.薬学管理料Types.服薬情報等提供料,
					Enums.薬学管理料Types.在宅病院薬剤師,
					Enums.薬学管理料Types.がん治療連携指導料,
					Enums.薬学管理料Types.連携充実加算
				};
				foreach (Enums.薬学管理料Types l_type in l_types)
				{
					if (this.Get薬学管理料回数(l_type) > 0)
					{
						l_item.Set薬学管理料回数(Enums.薬学管理料Types.地域支援体制加算, 1);
					}
				}
			}

			// Calculators are rebuilt before Calc依存フィールド, because that method writes values read
			// from them.
			l_item.ResetCalc();
			l_item.Calc依存フィールド();
			return l_item;
		}
		/// <summary>
		/// Writes derived summaries into row text fields: the patient charge rounded to 10 yen
		/// (twice), the point total, the largest entered quantity overall and for 器材 (each floored
		/// at 0), and the burden ratio. Four Dpaychk flags and pbchk are then cleared.
		/// </summary>
		public override void Calc依存フィールド()
		{
			base.Calc依存フィールド();
			this.DataRow.yakpaychk = this.患者負担金額計算.患者負担金額_10円単位.ToString();
			this.DataRow.tenchk = this.全点数計算.合計.ToString();
			this.DataRow.yakpay = this.患者負担金額計算.患者負担金額_10円単位.ToString();
			int l_max = this.Get全調剤().Select((I調剤 調剤) => 調剤.調剤数量_入力値).DefaultIfEmpty(0).Max<int>();
			if (l_max < 0)
			{
				l_max = 0;
			}

			this.DataRow.sidomax = l_max.ToString();
			int l_max_器材 = this.Get全調剤().Where((I調剤 調剤) => 調剤.処方.剤形 == Enums.剤形コード.器材).Select((I調剤 調剤) => 調剤.調剤数量_入力値).DefaultIfEmpty(0).Max<int>();
			if (l_max_器材 < 0)
			{
				l_max_器材 = 0;
			}

			this.DataRow.hounisu = l_max_器材.ToString();
			// A ratio of 10 or more is stored as "9". A ratio of 1 or more is written as is, and a
			// fraction below 1 is scaled by 10 first. For example, 3 gives "3" and 0.3 also gives
			// "3".
			if (this.一部負担金の割合 >= 10m)
			{
				this.DataRow.hutan = "9";
			}
			else if (this.一部負担金の割合 >= 1m)
			{
				this.DataRow.hutan = string.Format("{0:#}", this.一部負担金の割合);
			}
			else
			{
				this.DataRow.hutan = string.Format("{0:#}", this.一部負担金の割合 * 10m);
			}

			this.DataRow.SetDpaychk(Enums.DpaychkTypes._53時間超CGM, false);
			this.DataRow.SetDpaychk(Enums.DpaychkTypes.当該月21日以前受付調剤数量合計_前月別受付1日分合算, false);
			this.DataRow.SetDpaychk(Enums.DpaychkTypes.当該月21日以降受付調剤数量合計_前月別受付三種分合算, false);
			this.DataRow.SetDpaychk(Enums.DpaychkTypes._53時間超CGM小児, false);
			this.DataRow.pbchk = "0";
		}
		/// <summary>
		/// Uses the row's own birth date when it parses, then the patient's, then DateTime.MinValue
		/// when there is no patient.
		/// </summary>
		public override DateTime 生年月日
		{
			get
			{
				DateTime result;
				if (this.DataRow.TryGet生年月日(out result))
				{
					return result;
				}

				if (this.患者 == null)
				{
					return DateTime.MinValue;
				}

				return this.患者.生年月日;
			}
			set
			{
				// The comparison uses the effective value, which may come from the patient. The
				// row is written only when its text differs, but the notification fires whenever
				// the date differs.
				if (DateTime.Compare(value, this.生年月日) == 0)
				{
					return;
				}

				string l_new = Util.DateToShortString(value);
				if (this.DataRow.patbdy != l_new)
				{
					this.DataRow.patbdy = l_new;
				}

				this.OnPropertyChanged("生年月日");
			}
		}
		/// <summary>
		/// Orders by 調剤日 and then by ID, so two receptions compare equal only when both match.
		/// </summary>
		public int CompareTo(I受付 other)
		{
			int l_diff = this.調剤日.CompareTo(other.調剤日);
			if (l_diff != 0)
			{
				return l_diff;
			}

			l_diff = this.ID.CompareTo(other.ID);
			if (l_diff != 0)
			{
				return l_diff;
			}

			return 0;
		}
		/// <summary>
		/// Returns the patient's receptions from three months before 調剤日 up to and including 調剤日,
		/// this one among them. The MinValue check also avoids AddMonths(-3) on DateTime.MinValue,
		/// which would throw.
		/// </summary>
		public IEnumerable<I受付> Get最近の受付List()
		{
			List<I受付> result = new List<I受付>();
			if (this.調剤日 == DateTime.MinValue)
			{
				return result;
			}

			DateTime l_threshold = this.調剤日.AddMonths(-3);
			foreach (var item in this.患者.Children)
			{
				if (l_threshold <= item.調剤日 && item.調剤日 <= this.調剤日)
				{
					result.Add(item);
				}
			}

			return result;
		}
		public ReadOnlyCollection<I薬学管理料> 薬学管理料List
		{
			get
			{
				return this.全点数計算.薬学管理料List;
			}
		}
		public IMEDMASDataTable MEDMAS
		{
			get
			{
				return ((this.DataRow as DataRow).Table.DataSet as ReceptDataSet).MEDMAS;
			}
		}
		public IMEDDOCDataTable MEDDOC
		{
			get
			{
				return ((this.DataRow as DataRow).Table.DataSet as ReceptDataSet).MEDDOC;
			}
		}
		/// <summary>
		/// Same year and month with a strictly earlier day, so other receptions on the same day are
		/// excluded.
		/// </summary>
		private IEnumerable<I受付> 月内前回までの受付()
		{
			if (this.患者 == null)
			{
				return new List<I受付>();
			}
			return from u in this.患者.Children
				   where u.調剤日.Year == this.調剤日.Year
				   where u.調剤日.Month == this.調剤日.Month
				   where u.調剤日.Day < this.調剤日.Day
				   select u;
		}
		/// <summary>
		/// Any positive count among the three home-care types marks the reception.
		/// </summary>
		public bool Has居宅療養管理指導()
		{
			return this.Get薬学管理料回数(Enums.薬学管理料Types.居宅療養管理指導) > 0 || this.Get薬学管理料回数(Enums.薬学管理料Types.在宅訪問薬剤管理指導) > 0 || this.Get薬学管理料回数(Enums.薬学管理料Types.在宅患者訪問薬剤管理指導加算) > 0;
		}
		private IEnumerable<I受付> 月内前回までの居宅療養管理指導受付()
		{
			return from u in this.月内前回までの受付()
				   where u.Has居宅療養管理指導()
				   select u;
		}
		public int 前回までの月内居宅療養管理指導回数()
		{
			return this.月内前回までの居宅療養管理指導受付().Count<I受付>();
		}
		public DateTime 前回居宅療養管理指導日()
		{
			// Returns the most recent such date in the month. It is DateTime.MinValue when there is
			// none.
			return (from u in this.月内前回までの居宅療養管理指導受付()
					orderby u.調剤日 descending
					select u.調剤日).FirstOrDefault<DateTime>();
		}
		public override string DumpSelf()
		{
			return string.Format("{0}\r\n", Util.DateToShortString(this.調剤日));
		}
		/// <summary>
		/// Compares only each reception's first prescription. Two receptions without prescriptions,
		/// or two without an institution, count as the same, while one-sided absence counts as
		/// different.
		/// </summary>
		public bool Is同一医療機関(I受付 other)
		{
			if (other == null)
			{
				return false;
			}

			I処方せん l_処方せん = this.Children.FirstOrDefault<I処方せん>();
			I処方せん l_処方せん2 = other.Children.FirstOrDefault<I処方せん>();
			if (l_処方せん == null)
			{
				return l_処方せん2 == null;
			}

			if (l_処方せん2 == null)
			{
				return false;
			}

			if (l_処方せん.医療機関 == null)
			{
				return l_処方せん2.医療機関 == null;
			}

			if (l_処方せん2.医療機関 == null)
			{
				return false;
			}

			return l_処方せん.医療機関.ID == l_処方せん2.医療機関.ID;
		}
		/// <summary>
		/// Finds the latest earlier reception (strictly before 調剤日) holding a drug with the same
		/// 薬効成分. The result is DateTime.MinValue when there is no patient, no code, or no match.
		/// </summary>
		public DateTime Get前回調剤日(ModelInterfaces.I薬価基準コード 薬価基準コード)
		{
			if (this.患者 == null)
			{
				return DateTime.MinValue;
			}

			if (薬価基準コード == null)
			{
				return DateTime.MinValue;
			}

			I受付 l_res = (from u in this.患者.Children
						   from 医薬品 in u.Get全医薬品()
						   where u.調剤日 < this.調剤日
						   where 医薬品.薬価基準コード != null && 薬価基準コード.薬効成分 == 医薬品.薬価基準コード.薬効成分
						   orderby u.調剤日 descending
						   select u).FirstOrDefault<ModelInterfaces.I受付>();
			if (l_res == null)
			{
				return DateTime.MinValue;
			}
			return l_res.調剤日;
		}
		/// <summary>
		/// Same search as Get前回調剤日 but matching the drug row's knpplus text exactly.
		/// </summary>
		public DateTime Get前回使用日(string knpplus)
		{
			if (this.患者 == null)
			{
				return DateTime.MinValue;
			}

			if (knpplus == null)
			{
				return DateTime.MinValue;
			}

			I受付 l_res = (from u in this.患者.Children
						   from 医薬品 in u.Get全医薬品()
						   where u.調剤日 < this.調剤日
						   where knpplus.Equals(医薬品.DataRow.knpplus)
						   orderby u.調剤日 descending
						   select u).FirstOrDefault<I受付>();
			if (l_res == null)
			{
				return DateTime.MinValue;
			}
			return l_res.調剤日;
		}
		/// <summary>
		/// Needed when any drug was prescribed by generic name but dispensed as a non-generic
		/// product.
		/// </summary>
		public bool Is先発理由摘要が必要()
		{
			return this.Get全医薬品().Any((ModelInterfaces.I医薬品 医薬品) => 医薬品.Is一般名処方 && !医薬品.Is後発品);
		}
		/// <summary>
		/// Each coded reason and its _コードなし variant give the same text. The result is null when no
		/// reason is needed or the code is not one of the four.
		/// </summary>
		public string Get先発理由簡略Text()
		{
			if (!this.Is先発理由摘要が必要())
			{
				return null;
			}
			switch (this.先発理由Code)
			{
				case Enums.コメントコード.し_患者の意向:
				case Enums.コメントコード.し_患者の意向_コードなし:
					return "一般名処方：患者の意向";
				case Enums.コメントコード.し_保険薬局の備蓄:
				case Enums.コメントコード.し_保険薬局の備蓄_コードなし:
					return "一般名処方：保険薬局の備蓄";
				case Enums.コメントコード.し_後発医薬品なし:
				case Enums.コメントコード.し_後発医薬品なし_コードなし:
					return "一般名処方：後発医薬品なし";
				case Enums.コメントコード.し_その他:
				case Enums.コメントコード.し_その他_コードなし:
					return "一般名処方：その他";
				default:
					return null;
			}
		}
		public IEnumerable<ModelInterfaces.I公的負担> 公費上限金額対象()
		{
			return from item in this.Get公的負担List()
				   where this.Is公費上限金額対象(item)
				   select item;
		}
		/// <summary>
		/// A 公費 whose 負担者番号 starts with 8213 counts whatever its type. Any other payer counts only
		/// when its type is in 公費上限金額対象法別番号.
		/// </summary>
		private bool Is公費上限金額対象(ModelInterfaces.I公的負担 公的負担)
		{
			ModelInterfaces.I公費 l_公費 = 公的負担 as ModelInterfaces.I公費;
			if (l_公費 != null && l_公費.負担者番号.StartsWith("8213"))
			{
				return true;
			}

			return C受付.公費上限金額対象法別番号.Contains(公的負担.Get種別());
		}
		/// <summary>
		/// 生活保護 removes the need for input, and so does the absence of any capped subsidy.
		/// Otherwise input is needed when the dataset has no 自己負担限度額 row for the dispensing month
		/// or that row's 金額 is null.
		/// </summary>
		public bool Is公費上限額入力が必要()
		{
			if (this.Get公的負担List().Any((ModelInterfaces.I公的負担 item) => item.Get種別() == Enums.法別番号Types.生活保護))
			{
				return false;
			}

			if (!this.公費上限金額対象().Any<ModelInterfaces.I公的負担>())
			{
				return false;
			}

			ReceptDataSet.自己負担限度額Row limitRow = (from r in (((DataRow)this.DataRow).Table.DataSet as ReceptDataSet).自己負担限度額
														 where r.年月.Year == this.調剤日.Year
														 where r.年月.Month == this.調剤日.Month
														 select r).FirstOrDefault<ReceptDataSet.自己負担限度額Row>();
			return limitRow == null || limitRow.Is金額Null();
		}
		/// <summary>
		/// Uses the current clock, not the time of 調剤日, and is false for any reception not dated
		/// today. Sunday always counts. Saturday counts before 8 or from 13, other days before 8 or
		/// from 19. For example, 19:00 on a Wednesday is true and 18:59 is false.
		/// </summary>
		public bool Is加算が付く時間帯
		{
			get
			{
				DateTime l_now = SystemTime.Now();
				DateTime l_date = this.調剤日;
				if (l_date.Date != l_now.Date)
				{
					return false;
				}

				switch (l_now.DayOfWeek)
				{
					case DayOfWeek.Sunday:
					{
						return true;
					}
					case DayOfWeek.Saturday:
					{
						return l_now.Hour < 8 || !(l_now.Hour < 13);
					}
				}

				return l_now.Hour < 8 || !(l_now.Hour < 19);
			}
		}
		public bool Is同一日2回目以降の受付
		{
			get
			{
				if (this.患者 == null)
				{
					return false;
				}

				// True when the patient has a reception on the same date with a smaller ID.
				return (from u in (from u in this.患者.Children
								   where u.調剤日 == this.調剤日
								   select u)
						where u.ID < this.ID
						select u).Any<ModelInterfaces.I受付>();
			}
		}
		/// <summary>
		/// Warns whenever the ratio differs from the standard one, except that 2割 is accepted for a
		/// 後期高齢者. For example, standard 1 with input 2 for a 後期高齢者 gives no warning.
		/// </summary>
		private bool Is負担割合警告が必要()
		{
			decimal l_標準 = this.Get標準一部負担金の割合(this.調剤日);
			return !(this.一部負担金の割合 == l_標準) && (!this.Is後期高齢者() || !(this.一部負担金の割合 == 2m));
		}
		private bool Is重複投薬相互作用等防止加算の摘要不足()
		{
			// Either of the two counts requires a matching 摘要.
			return (this.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算) > 0 || this.Get薬学管理料回数(Enums.薬学管理料Types.重複投薬相互作用等防止加算_残薬調整) > 0) && !this.Has重複投薬相互作用等防止加算の摘要();
		}
		private bool Has重複投薬相互作用等防止加算の摘要()
		{
			foreach (ModelInterfaces.I摘要 l_摘要 in this.摘要List)
			{
				Enums.コメントコード l_コメント = l_摘要.コメントコード;
				// Accepts codes from comment 1 to comment 5 inclusive in enum order, plus the その他
				// code.
				if ((l_コメント >= Enums.コメントコード.重複投薬相互作用等防止加算コメント1 && l_コメント <= Enums.コメントコード.重複投薬相互作用等防止加算コメント5)
					|| l_コメント == Enums.コメントコード.重複投薬相互作用等防止加算_その他)
				{
					return true;
				}
			}

			return false;
		}
		private bool Is在宅患者重複投薬相互作用等防止管理料の摘要不足()
		{
			// A positive 在宅患者調剤加算 count requires one of the comment codes checked below.
			return this.Get薬学管理料回数(Enums.薬学管理料Types.在宅患者調剤加算) > 0 && !this.Has在宅患者重複投薬相互作用等防止管理料の摘要();
		}

		private bool Has在宅患者重複投薬相互作用等防止管理料の摘要()
		{
			foreach (ModelInterfaces.I摘要 l_摘要 in this.摘要List)
			{
				Enums.コメントコード コメント = l_摘要.コメントコード;
				if ((コメント >= Enums.コメントコード.在宅患者重複投薬相互作用等防止管理料コメント1 && コメント <= Enums.コメントコード.在宅患者重複投薬相互作用等防止管理料コメント5)
					|| コメント == Enums.コメントコード.在宅患者重複投薬相互作用等防止管理料_その他)
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// The integer values are fixed explicitly, so they stay stable if members are reordered.
		/// </summary>
		internal enum 分割調剤Types : int
		{
			なし = 0,
			分割調剤1回目 = 1,
			分割調剤2回目以降 = 2,
			後発品分割調剤1回目 = 3,
			後発品分割調剤2回目以降 = 4,
		}
	}
}
