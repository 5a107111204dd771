/*
 * Gives the receipt display symbol for a レセプト表示用記号コード under a given 改定. Revisions before 改定._18
 * map a set of members to other symbols and map two old-code members to null. Revisions up to and
 * including 改定._18 map four more members to composite symbols, while later revisions map 高特Ａ and
 * 高特Ｂ to "調コ". Any value these overrides do not catch falls through to the NameAttribute on its
 * field, or else to the member name. The default value and numbers with no member give null.
 */
using System;
using System.Reflection;

namespace RPPMAN.Enums
{
    /// <summary>
    /// Text shown in place of a member's name; GetName reads it only after all revision overrides
    /// have been checked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NameAttribute : Attribute
    {
        public string Name { get; }
        public NameAttribute(string name) => Name = name;
    }

    public static class レセプト表示用記号コードExtension
    {
        public static string GetName(this レセプト表示用記号コード self, 改定 改定)
        {
            // The members matched here return at once. Unmatched members for these revisions still
            // reach the next block, because they also pass its <= test.
            if (改定 < 改定._18)
            {
                switch (self)
                {
                    case レセプト表示用記号コード.調剤基本料_旧コード:
                    case レセプト表示用記号コード.調剤基本料_受付回数４０００回超_旧コード:
                        return null;
                    case レセプト表示用記号コード.薬特Ｃ:
                        return "歴";
                    case レセプト表示用記号コード.防Ｂ:
                        return "防Ａ";
                    case レセプト表示用記号コード.剤調:
                        return "服";
                    case レセプト表示用記号コード.訪Ｃ:
                        return "薬";
                    case レセプト表示用記号コード.服Ｂ:
                        return "長Ａ";
                    case レセプト表示用記号コード.在防Ａ:
                        return "防Ｂ";
                    case レセプト表示用記号コード.在防Ｂ:
                        return "長Ｂ";
                    case レセプト表示用記号コード.剤調Ａ:
                        return "調";
                    case レセプト表示用記号コード.剤調Ｂ:
                        return "後";
                    case レセプト表示用記号コード.緊訪Ａ:
                        return "服";
                    case レセプト表示用記号コード.緊訪Ｂ:
                        return "高";
                    case レセプト表示用記号コード.吸:
                        return "終";
                    case レセプト表示用記号コード.特管Ａ:
                        return "服";
                }
            }

            // The else branch below applies only to revisions after 改定._18.
            if (改定 <= 改定._18)
            {
                switch (self)
                {
                    case レセプト表示用記号コード.緊コＡ:
                        return "基Ｅ後減";
                    case レセプト表示用記号コード.緊コＢ:
                        return "薬他Ａ";
                    case レセプト表示用記号コード.小コ:
                        return "基Ｃ後減";
                    case レセプト表示用記号コード.薬時:
                        return "基Ｄ後減";
                }
            }
            else if (self == レセプト表示用記号コード.高特Ａ || self == レセプト表示用記号コード.高特Ｂ)
            {
                return "調コ";
            }

            // The zero value always shows nothing, whatever its field attributes are.
            if (self == default(レセプト表示用記号コード))
            {
                return null;
            }

            // Enum.GetName returns null for a number with no member, such as an integer cast to
            // the enum.
            var name = Enum.GetName(typeof(レセプト表示用記号コード), self);
            if (name == null)
            {
                return null;
            }
            var field = typeof(レセプト表示用記号コード).GetField(name);

            var attribute = field.GetCustomAttribute<NameAttribute>();
            if (attribute != null)
                return attribute.Name;

            return name;
        }
    }
}
