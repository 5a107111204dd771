/*
 * String extensions on payer numbers. Get法別番号 classifies a number by its length, leading spaces or
 * first two digits. Get都道府県 reads two digits at a position chosen by the length and falls back to
 * RPPCFG's configured value for anything else.
 */
using System;

namespace RPPMAN.Models
{
    static public class 公的負担Extensions
    {
        public static Enums.法別番号Types Get法別番号(this string 負担者番号)
        {
            if (string.IsNullOrEmpty(負担者番号))
            {
                return Enums.法別番号Types.Error;
            }

            // Checks run in order. Four characters, or four leading spaces, give _1. Six
            // characters, or two leading spaces, give _0.
            if (負担者番号.Length == 4)
            {
                return Enums.法別番号Types._1;  // 11桁ある
            }

            if (負担者番号.StartsWith("    "))
            {
                return Enums.法別番号Types._1;  // 8桁ある
            }

            if (負担者番号.Length == 6)
            {
                return Enums.法別番号Types._0;
            }

            if (負担者番号.StartsWith("  "))
            {
                return Enums.法別番号Types._0;
            }

            int val;
            // An 8-character number with two leading digits is cast from those digits, e.g.
            // "12345678" gives the value 12. A lone two-digit string is cast the same way.
            if ((負担者番号.Length == 8) && int.TryParse(負担者番号.Substring(0, 2), out val))
            {
                return (Enums.法別番号Types)val;
            }

            if ((負担者番号.Length == 2) && int.TryParse(負担者番号, out val))
            {
                return (Enums.法別番号Types)val;
            }

            return Enums.法別番号Types.Error;
        }



        public static Enums.都道府県コード Get都道府県(this string 負担者番号)
        {
            if (string.IsNullOrEmpty(負担者番号))
            {
                return RPPCFG.Instance.都道府県;
            }
            string str;
            // A 6-character number uses characters 0–1, and an 8-character number uses characters
            // 2–3. For example, "06231234" yields 23.
            switch (負担者番号.Length)
            {
                case 6:
                    str = 負担者番号.Substring(0, 2);
                    break;

                case 8:
                    str = 負担者番号.Substring(2, 2);
                    break;

                default:
                    return RPPCFG.Instance.都道府県;
            }

            int val;
            // Non-numeric digits fall back to the configured value, as do null, empty and other
            // lengths.
            if (int.TryParse(str, out val) == false)
            {
                return RPPCFG.Instance.都道府県;
            }

            return (Enums.都道府県コード)val;
        }
    }
}
