/*
 * Turns the receptions in a date range into per-visit items and feeds them to a fixed set of
 * report calculators. Calc stores the range strings, then DASNList.Load reads the database through
 * DBLoader. Load wraps every patient's receptions in DASNItem and counts those with a generic
 * drug. Each DASNResult in m_results then computes from this model. The date helpers turn the
 * stored range into DateTimes, Japanese-era parts, CSV file names and heading text for those
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Enums;
namespace RPPMAN.Models
{
	class DASNModel
	{
        /// <summary>
        /// Points, amount and the 10-yen-rounded patient charge are captured at construction. The
        /// other properties read live from the reception.
        /// </summary>
        internal class DASNItem
		{
            private readonly I受付 m_受付;
            private readonly int m_合計点数;
			private readonly int m_合計金額;
			private readonly int m_患者一部負担金額;

            internal DASNItem(I受付 受付)
            {
                m_受付 = 受付;
                m_合計点数 = m_受付.全点数計算.合計;
                m_合計金額 = m_受付.合計金額;
                m_患者一部負担金額 = m_受付.患者負担金額計算.患者負担金額_10円単位;
            }

            internal string stmday { get { return Util.DateToShortString(m_受付.調剤日); } }
			internal int patcod { get { return m_受付.患者.ID; } }
			internal string patknj { get { return m_受付.氏名; } }
			internal string patank { get { return m_受付.フリガナ; } }
            /// <summary>
            /// The institution of the first prescription, or null when there is none. In that case
            /// medcode is -1 and medname is empty.
            /// </summary>
            I医療機関 医療機関 { get { return m_受付.Children.Count == 0 ? null : m_受付.Children[0].医療機関; } }
			internal int medcode { get { if (医療機関 == null) return -1; return 医療機関.ID; } }
			internal string medname { get { if (医療機関 == null) return ""; return 医療機関.名称; } }
			/// <summary>
			/// True when any drug in any of the reception's dispensings is a generic.
			/// </summary>
			internal bool is_kou { get { return m_受付.Get全調剤().Any(調剤 => 調剤.処方.Children.Any(医薬品 => 医薬品.Is後発品)); } }

			internal string GetStmDayKanji()
			{
				return DASNModel.KanjiDate(stmday);
			}
            internal int 合計点数 { get { return m_合計点数; } }
            internal int 合計金額 { get { return m_合計金額; } }
            internal int 患者一部負担金額 { get { return m_患者一部負担金額; } }
			//件数
			internal int 処方箋枚数 { get { return m_受付.Children.Count; } }

			//公費
			internal IEnumerable<I公費> 公費List { get { return m_受付.Get公的負担List().OfType<I公費>(); } }

            internal I受付 受付 { get { return m_受付; } }

            // 調剤基本料判定から除外
            internal bool Is調剤基本料判定から除外()
            {
                // 未知の保険
                if (string.IsNullOrEmpty(m_受付.保険者番号))
                {
                    return true;
                }

                // 時間外調剤は除外
                var time = m_受付.受付時間区分;
                // Any of these four 時間加算区分 codes excludes the reception. Other codes fall through
                // to the management-fee checks.
                switch(time)
                {
                    case 時間加算区分コード.一般_0時から8時まで:
                    case 時間加算区分コード.一般_18時から22時まで:
                    case 時間加算区分コード.一般_22時から6時まで:
                    case 時間加算区分コード.一般_6時から0時まで:
                        return true;
                }

                // なんらかの管理料
                bool hasKanri = false;
                // The first listed fee found returns true at once. Other fee codes leave hasKanri
                // false, and the loop goes on.
                foreach(var kanri in m_受付.薬学管理料List)
                {
                    switch (kanri.コード)
                    {
                        // 吸入指導のみの薬剤所は除外
                        case RPPMAN.Enums.薬学管理料コード.吸入薬剤師指導管理料1:
                        case RPPMAN.Enums.薬学管理料コード.吸入指導管理料_1:
                        case RPPMAN.Enums.薬学管理料コード.吸入指導管理料_1_無:
                        // 在宅系の薬剤所は除外
                        case RPPMAN.Enums.薬学管理料コード.在宅患者訪問薬剤管理指導料_単一建物1人:
                        case RPPMAN.Enums.薬学管理料コード.在宅患者訪問薬剤管理指導料_同一建物2人以上:
                            hasKanri = true;
                            break;
                    }
                    if (hasKanri)
                    {
                        return true;
                    }
                }

                // 麻薬加算も除外
                if (m_受付.Get薬学管理料回数(薬学管理料Types.麻薬管理指導加算) > 0)
                {
                    return true;
                }
                // 在宅加算も除外
                if (m_受付.Get薬学管理料回数(薬学管理料Types.在宅患者緊急時等共同指導料) > 0)
                {
                    return true;
                }

                // Reached only with an insurer number present, none of the four time codes, and
                // none of the listed fees or additions.
                return false;
            }
        }

        internal class DASNList
        {
            /// <summary>
            /// Created by each Load, so Load must run before Count or enumeration.
            /// </summary>
            ArrayList m_data;
			int m_kou_count;

            internal DASNList() { }

			internal void Load(string begin_date, string end_date, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax)
			{
				m_data = new ArrayList();
				ReceptDataSet data_set = new ReceptDataSet();

				SetStatusText("読み込み中...");
				DBLoader.Load(begin_date, end_date, data_set, SetProgressValue, SetProgressMax);
				ModelSetForEdit model_set = new ModelSetForEdit(data_set);

				m_kou_count = 0;

				// A first pass only counts receptions, so the progress maximum is set before any
				// items are built.
				int n = 0;
				foreach (I患者 person in model_set.患者List)
				{
					foreach (I受付 reception in person.Children)
					{
						++n;
					}
				}
				SetProgressMax(n);

				SetStatusText("計算中...");
				int k = 0;
				foreach (I患者 person in model_set.患者List)
				{
					foreach (I受付 reception in person.Children)
					{
						DASNItem item = new DASNItem(reception);

						//後発ありで加算
						if (item.is_kou)
						{
							m_kou_count++;
						}
						m_data.Add(item);

						++k;
						SetProgressValue(k);
					}
				}

				SetProgressMax(0);
				SetStatusText("完了");
			}
            internal int Count { get { return m_data.Count; } }
			internal int KouCount { get { return m_kou_count; } }
            /// <summary>
            /// foreach over a DASNList works through this public GetEnumerator by pattern, though
            /// the class implements no enumerable interface. Items come patient by patient, in
            /// 患者List order.
            /// </summary>
            public IEnumerator GetEnumerator() { return m_data.GetEnumerator(); }
        }

		DASNList m_list = new DASNList();
		/// <summary>
		/// A SortedList keyed by DASNTypes, so Calc runs the results in enum order. GetResult casts
		/// the stored value back to DASNResult.
		/// </summary>
		SortedList m_results = new SortedList();
		string m_begin_date;
        string m_end_date;


        internal DASNModel()
        {
            m_results.Add(DASNTypes.DASN1, new DASN1Result());
            m_results.Add(DASNTypes.DIIN, new DIINResult());
            m_results.Add(DASNTypes.DASN5, new DASN5Result());
            m_results.Add(DASNTypes.DHIZUKE, new DHIZUKEResult());
            m_results.Add(DASNTypes.RUIKEI, new RuikeiResult());
            m_results.Add(DASNTypes.KOUHI, new KouhiResult());
            m_results.Add(DASNTypes.TIIKI, new TiikiResult());
        }

        internal DASNList List { get { return m_list; } }

        /// <summary>
        /// A range string whose length is not 9 is treated as having no day and gets "/01", so the
        /// begin date becomes the first of its month.
        /// </summary>
        internal DateTime BeginDate { get { string s = m_begin_date; if (!BeginDateHasDay) s += "/01"; return Util.ParseShortDate(s); } }
        internal bool BeginDateHasDay { get { return m_begin_date.Length == 9; } }
        /// <summary>
        /// Without a day, the end becomes the first of its month, plus one month, minus one day. An
        /// April end gives April 1, then May 1, then April 30.
        /// </summary>
        internal DateTime EndDate { get { string s = m_end_date; if (!EndDateHasDay) s += "/01"; DateTime d = Util.ParseShortDate(s); if (!EndDateHasDay) { d = d.AddMonths(1).AddDays(-1.0); } return d; } }
        internal bool EndDateHasDay { get { return m_end_date.Length == 9; } }
		/// <summary>
		/// The strings are stored before loading, because BeginDate and EndDate parse them.
		/// </summary>
		internal void Calc(string begin_date, string end_date, Action<string> SetStatusText, Action<int> SetProgressValue, Action<int> SetProgressMax)
        {
			m_begin_date = begin_date;
			m_end_date = end_date;
			m_list.Load(begin_date, end_date, SetStatusText, SetProgressValue, SetProgressMax);
			foreach (DASNResult result in m_results.Values)
            {
                result.Calc(this);
            }
        }

        internal DASNResult GetResult(DASNTypes type) { return (DASNResult)m_results[type]; }

        internal void WriteCSV(CSV csv, DASNTypes type) { GetResult(type).WriteCSV(csv); }

        internal string GetCSVFileName(DASNTypes type)
        {
	        string ret = "";
			switch (type)
			{
				case DASNTypes.DASN1: ret = "DASNMED"; break;
				case DASNTypes.DIIN: ret = "MEDPAT"; break;
				case DASNTypes.DASN5: ret = "DASNAVR"; break;
				case DASNTypes.DHIZUKE: ret = "DAYPAT"; break;
				case DASNTypes.RUIKEI: ret = "RUIKEI"; break;
				case DASNTypes.KOUHI: ret = "KIOUHI"; break;
				case DASNTypes.TIIKI: ret = "地域支援体制加算"; break;
			}

			// Years use two digits. With days on both ends the name gets yyMMdd_yyMMdd, a single
			// month gets yyMM, and a longer range gets yyMM_yyMM.
			int begin_year = BeginDate.Year % 100;
			int end_year = EndDate.Year % 100;
			if (GetBeginDay() > 0 && GetEndDay() > 0)
			{
				ret += String.Format("{0:00}{1:00}{2:00}_{3:00}{4:00}{5:00}", begin_year, GetBeginMonth(), GetBeginDay(), end_year, GetEndMonth(), GetEndDay());
			}
			else if (GetMonthCount() == 1)
			{
				ret += String.Format("{0:00}{1:00}", begin_year, GetBeginMonth());
			}
			else
			{
				ret +=String.Format("{0:00}{1:00}_{2:00}{3:00}", begin_year, GetBeginMonth(), end_year, GetEndMonth());
			}
			ret += ".CSV";

			return ret;
		}

        internal string GetBeginEra() { return GetEra(BeginDate); }
        internal int GetBeginYear() { return GetYear(BeginDate); }
        internal int GetBeginMonth() { return GetMonth(BeginDate); }
        internal int GetBeginDay() { return GetDay(BeginDate, BeginDateHasDay); }
        internal string GetEndEra() { return GetEra(EndDate); }
        internal int GetEndYear() { return GetYear(EndDate); }
        internal int GetEndMonth() { return GetMonth(EndDate); }
        internal int GetEndDay() { return GetDay(EndDate, EndDateHasDay); }

		/// <summary>
		/// Counts inclusively using Western years (era years restart at a new era), e.g. April to
		/// June of the same year gives (0*12)+6-4+1 = 3.
		/// </summary>
		internal int GetMonthCount() { return (EndDate.Year - BeginDate.Year) * 12 + EndDate.Month - BeginDate.Month + 1; }
		internal int GetTotalCount() { return List.Count; }
		internal int GetTotalKouCount() { return List.KouCount; }
		/// <summary>
		/// Integer division truncates: 25 receptions over 2 months gives 12.
		/// </summary>
		internal int GetPerMonth() { return GetTotalCount() / GetMonthCount(); }
		internal int GetPerMonthKou() { return GetTotalKouCount() / GetMonthCount(); }
		/// <summary>
		/// Uses the same three cases as GetCSVFileName, but with era names, era years and
		/// full-width spaces between the two ends.
		/// </summary>
		internal string GetTermString()
		{
			if (GetBeginDay() > 0 && GetEndDay() > 0)
			{
				return String.Format("{0}{1,2}年{2,2}月{3,2}日から\u3000\u3000{4}{5,2}年{6,2}月{7,2}日まで", GetBeginEra(), GetBeginYear(), GetBeginMonth(), GetBeginDay(), GetEndEra(), GetEndYear(), GetEndMonth(), GetEndDay());
			}
			else if (GetMonthCount() == 1)
			{
				return String.Format("{0}{1,2}年{2,2}月", GetBeginEra(), GetBeginYear(), GetBeginMonth());
			}
			return String.Format("{0}{1,2}年{2,2}月から\u3000\u3000{3}{4,2}年{5,2}月まで", GetBeginEra(), GetBeginYear(), GetBeginMonth(), GetEndEra(), GetEndYear(), GetEndMonth());
        }

        /// <summary>
        /// Under the Japanese-calendar culture from Util, "%g" gives the era name and "yy" gives
        /// the two-digit year within that era.
        /// </summary>
        internal static string GetEra(DateTime d) { return d.ToString("%g", Util.Get和暦Culture()); }
        internal static int GetYear(DateTime d) { return int.Parse(d.ToString("yy", Util.Get和暦Culture())); }
        internal static int GetMonth(DateTime d) { return d.Month; }
        /// <summary>
        /// -1 marks a range end without a day. The &gt; 0 checks in the file-name and heading code
        /// rely on this.
        /// </summary>
        internal static int GetDay(DateTime d, bool hasDay) { return hasDay ? d.Day : -1; }
        internal static string KanjiDate(string str) { DateTime date = Util.ParseShortDate(str); return String.Format("{0}{1:00}年{2:00}月{3:00}日", GetEra(date), GetYear(date), GetMonth(date), GetDay(date, true)); }

    }
}
