/*
 * Describes a person's demographic and coverage data: name, sex, birth date, contact details and
 * address, and insurer numbers. It also holds up to four public-expense payers with optional
 * ratios, co-payment and reduction settings, and receipt notes. Query methods return the coverage
 * as typed insurer and public-expense objects or as one list. Other methods test age- and
 * income-based insurance categories. SetPersonData takes another person as its source.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface IPersonModelBase : IUseDefaultTypeConverter
    {
        string フリガナ { get; set; }

        string 氏名 { get; set; }

        男女区分コード 性別 { get; set; }

        /// <summary>
        /// Is男 and Is女 sit beside 性別 as separately settable flags.
        /// </summary>
        bool Is男 { get; set; }

        bool Is女 { get; set; }

        DateTime 生年月日 { get; set; }

        string Tel { get; set; }

        string 住所1 { get; set; }

        string 住所2 { get; set; }

        bool Is被保険者 { get; set; }

        bool Is被扶養者 { get; set; }

        string 本人_家族 { get; }

        string 保険者番号 { get; set; }

        string 保険者名 { get; set; }

        string 被保険者記号 { get; set; }

        string 被保険者番号 { get; set; }

        string 枝番 { get; set; }

        string 公費負担者1 { get; set; }

        string 公費受給者1 { get; set; }

        /// <summary>
        /// The ratio may be null; the ratios for payers 2 to 4 are nullable in the same way.
        /// </summary>
        decimal? 公費負担割合1 { get; set; }

        string 公費負担者2 { get; set; }

        string 公費受給者2 { get; set; }

        decimal? 公費負担割合2 { get; set; }

        string 公費負担者3 { get; set; }

        string 公費受給者3 { get; set; }

        decimal? 公費負担割合3 { get; set; }

        string 公費負担者4 { get; set; }

        string 公費受給者4 { get; set; }

        decimal? 公費負担割合4 { get; set; }

        string 乳障母傷 { get; set; }

        int 情報レベル { get; set; }

        bool 先発品印字 { get; set; }

        decimal 一部負担金の割合 { get; set; }

        Iレセプト特記事項List レセプト特記事項 { get; set; }

        一部負担金区分コード 一部負担金区分 { get; set; }

        bool 多数回該当 { get; set; }

        減免区分コード 減免区分 { get; set; }

        /// <summary>
        /// The reduction ratio and amount are strings here, while I保険者 holds them as nullable ints.
        /// </summary>
        string 減免割合 { get; set; }

        string 減免金額 { get; set; }

        string 生年月日String { get; }

        string 住所 { get; set; }

        DateTime 判定基準日 { get; }

        string 資格確認Text { get; }

        void SetPersonData(IPersonModelBase from);

        I保険者 Get保険();

        I公費 Get公費1();

        I公費 Get公費2();

        I公費 Get公費3();

        I公費 Get公費4();

        I公的負担List Get公的負担List();

        bool Is高齢受給者();

        /// <summary>
        /// An overload that takes the reference date as an argument instead of using none.
        /// </summary>
        bool Is高齢受給者(DateTime 判定基準日);

        bool Is後期高齢者();

        bool Is現役並み所得者();

        bool Is七十五歳到達月();

        bool Is後期高齢者窓口負担２割();
    }
}
