using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// One addition charged with a dispensing: the additions to the 薬剤調製料 (preparation,
    /// narcotic and poison, hour additions, 外来服薬支援料２) and the hour additions to the 調剤管理料.
    /// The points come from the act master; day-dependent ones are counted on the days the
    /// dispensing calculation gives, and a later split part is charged only what the days added
    /// since the earlier parts bring.
    /// </summary>
    public class C加算料 : I加算料, IUseDefaultTypeConverter
    {
        private readonly I調剤 m_調剤;
        private readonly Func<int> m_基本点数;
        private readonly bool m_Is調剤管理料加算;
        private readonly bool m_Is製剤;
        private readonly bool m_Is薬剤調製料を算定する場合のみ算定可;

        private C加算料(I調剤 調剤, I調剤行為マスター 調剤行為, Func<int> 基本点数, bool is調剤管理料加算, bool is製剤, bool is薬剤調製料を算定する場合のみ算定可)
        {
            m_調剤 = 調剤;
            this.調剤行為 = 調剤行為;
            m_基本点数 = 基本点数;
            m_Is調剤管理料加算 = is調剤管理料加算;
            m_Is製剤 = is製剤;
            m_Is薬剤調製料を算定する場合のみ算定可 = is薬剤調製料を算定する場合のみ算定可;
        }

        public I調剤行為マスター 調剤行為 { get; }

        public int 点数
        {
            get
            {
                var 計算 = m_調剤.全点数計算;
                var 前回まで = 計算.Get加算料対象数量_前回まで(this);
                var 日数 = new Lazy<int>(() => 前回まで + 計算.Get加算料対象数量(this));
                var 点数 = 調剤行為.Get点数(日数, new Lazy<int>(m_基本点数));
                if (日数.IsValueCreated && 前回まで > 0)
                {
                    点数 -= 調剤行為.Get点数(new Lazy<int>(() => 前回まで), new Lazy<int>(m_基本点数));
                }
                return 点数;
            }
        }

        public string Get記号()
        {
            return 調剤行為.Get記号();
        }

        /// <summary>
        /// An addition is borne by those who bear the fee it is added to.
        /// </summary>
        public IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> 公的負担List)
        {
            if (m_Is調剤管理料加算)
                return m_調剤.Get調剤管理料_負担者(公的負担List);
            return m_調剤.Get薬剤調製料_負担者(公的負担List);
        }

        /// <summary>
        /// True for the additions to the 薬剤調製料 itself (narcotic and poison, hour additions):
        /// the same preparation charges them once, where the fee is charged.
        /// </summary>
        public bool Is薬剤調製料を算定する場合のみ算定可()
        {
            return m_Is薬剤調製料を算定する場合のみ算定可;
        }

        public bool Is製剤()
        {
            return m_Is製剤;
        }

        public override string ToString()
        {
            return 調剤行為.漢字名称;
        }

        /// <summary>
        /// Additions to the 薬剤調製料 of the dispensing, as of its dispensing date.
        /// </summary>
        public static IEnumerable<I加算料> LoadList(I調剤 調剤)
        {
            var result = new List<I加算料>();
            var 調剤日 = 調剤.調剤日;
            var 受付 = 調剤.Get受付();

            // 自家製剤・計量混合・無菌製剤処理・嚥下困難者用製剤: the preparation entered for the dispensing.
            if (調剤.製剤.HasValue)
            {
                Add(result, 調剤, C調剤行為マスター.FromCode(調剤.製剤.Value, 調剤日), () => 0, false, true, false);
            }

            // 麻薬・向精神薬・覚醒剤原料・毒薬: one addition per dispensing, the narcotic one when a
            // narcotic is among the drugs.
            var 麻毒 = Get麻毒加算(調剤.処方.Children.Select(医薬品 => 医薬品.麻毒覚向));
            if (麻毒.HasValue)
            {
                Add(result, 調剤, C調剤行為マスター.FromCode(麻毒.Value, 調剤日), () => 0, false, false, true);
            }

            // 時間外・休日・深夜加算: the addition of the reception's hour, on the fee of the
            // preparation.
            if (受付 != null && 受付.受付時間区分 != 時間加算区分コード.時間加算以外 && 調剤.全点数計算 is C調剤全点数計算 全点数計算)
            {
                var 薬剤調製料 = 全点数計算.Get薬剤調製料_調剤行為();
                if (薬剤調製料 != null)
                {
                    foreach (var 加算 in Get時間加算(薬剤調製料, 受付, 調剤日))
                    {
                        Add(result, 調剤, 加算, () => 全点数計算.時間外基本点数, false, false, true);
                    }
                }
            }

            // 一包化加算, from the 2022 revision 外来服薬支援料２: on a one-dose-pack dispensing, counted
            // on the reception's one-dose-pack days (up to 42 days by the week, beyond at one fee).
            if (受付 != null && 調剤.全点数計算.剤形_算定 == 剤形コード.一包化薬)
            {
                var 一包化日数 = 受付.全点数計算.一包化日数;
                加算料コード code;
                if (Util.Get改定(調剤日) >= 改定.R04_04)
                    code = 一包化日数 <= 42 ? 加算料コード.外来服薬支援料２_４２日分以下 : 加算料コード.外来服薬支援料２_４３日分以上;
                else
                    code = 一包化日数 <= 42 ? 加算料コード.一包化加算_４２日分以下 : 加算料コード.一包化加算_４３日分以上;
                Add(result, 調剤, C調剤行為マスター.FromCode(code, 調剤日), () => 0, false, false, false);
            }
            return result;
        }

        /// <summary>
        /// The hour additions to the 調剤管理料 of the dispensing.
        /// </summary>
        public static IEnumerable<I加算料> Load調剤管理料加算List(I調剤 調剤)
        {
            var result = new List<I加算料>();
            var 受付 = 調剤.Get受付();
            if (受付 == null || 受付.受付時間区分 == 時間加算区分コード.時間加算以外)
                return result;
            if (!(調剤.全点数計算 is C調剤全点数計算 全点数計算))
                return result;

            var 調剤日 = 調剤.調剤日;
            var 調剤管理料 = C調剤行為マスター.Get調剤行為_調剤管理料(全点数計算.剤形_算定, 全点数計算.Get調剤数量_合算対象(), 調剤日);
            if (調剤管理料 == null)
                return result;
            foreach (var 加算 in Get時間加算(調剤管理料, 受付, 調剤日))
            {
                Add(result, 調剤, 加算, () => 全点数計算.調剤管理料点数_計算上, true, false, false);
            }
            return result;
        }

        private static void Add(List<I加算料> list, I調剤 調剤, C調剤行為マスター 調剤行為, Func<int> 基本点数, bool is調剤管理料加算, bool is製剤, bool is薬剤調製料を算定する場合のみ算定可)
        {
            // An act not (or no longer) in the master of the date adds nothing.
            if (調剤行為 == null)
                return;
            list.Add(new C加算料(調剤, 調剤行為, 基本点数, is調剤管理料加算, is製剤, is薬剤調製料を算定する場合のみ算定可));
        }

        /// <summary>
        /// The additions of the act for the reception's hour, skipping deleted and abolished ones.
        /// </summary>
        private static IEnumerable<C調剤行為マスター> Get時間加算(C調剤行為マスター 親, I受付 受付, DateTime 調剤日)
        {
            return 親.Get子List(調剤日).Where(加算 =>
                加算.時間加算区分 == 受付.受付時間区分
                && 加算.変更区分 != 変更区分コード.削除
                && !(加算.廃止年月日 < 調剤日));
        }

        /// <summary>
        /// 麻薬 70 points wins over 覚醒剤原料, 向精神薬 and 毒薬 (8 points each); null when none is
        /// among the drugs.
        /// </summary>
        private static 加算料コード? Get麻毒加算(IEnumerable<麻毒覚向コード> list)
        {
            var codes = list.ToList();
            if (codes.Contains(麻毒覚向コード.麻薬)) return 加算料コード.麻薬加算;
            if (codes.Contains(麻毒覚向コード.覚せい剤原料)) return 加算料コード.覚醒剤原料加算;
            if (codes.Contains(麻毒覚向コード.向精神薬)) return 加算料コード.向精神薬加算;
            if (codes.Contains(麻毒覚向コード.毒薬)) return 加算料コード.毒薬加算;
            return null;
        }
    }
}
