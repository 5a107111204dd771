/*
 * Maps each 剤形コード to the unit its quantity is counted in: "日", "回" or "調剤". Any code not listed
 * throws ArgumentException. It also gives the dosage-form name written to the 薬歴, which is the
 * declared name except for 内服用滴剤.
 */
using System;

namespace RPPMAN.Enums
{
    public static class 剤形コードExtension
    {
        public static string 数量単位(this 剤形コード 剤形)
        {
            switch (剤形)
            {
                case 剤形コード.None:
                case 剤形コード.内服:
                case 剤形コード.浸煎:
                case 剤形コード.湯:
                case 剤形コード.一包:
                    return "日";
                case 剤形コード.屯服:
                    return "回";
                case 剤形コード.内服用滴剤:
                case 剤形コード.外用:
                case 剤形コード.注射:
                case 剤形コード.材料:
                    return "調剤";
                default:
                    throw new ArgumentException(string.Format("{0}に対する数量単位が実装されていません", 剤形));
            }
        }

        public static string For薬歴(this 剤形コード 剤形)
        {
            if (剤形 == 剤形コード.内服用滴剤)
            {
                return "内用滴剤";
            }

            return 剤形.宣言名();
        }
    }
}
