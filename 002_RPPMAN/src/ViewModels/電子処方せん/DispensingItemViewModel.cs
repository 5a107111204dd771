/*
 * Turns one comma-separated line of a dispensing record into a display row. The public ParseLine
 * splits the line and picks a handler by the record type in the first field. It wraps the result
 * in a view model only when the handler produced text; otherwise the caller gets null. Each
 * handler returns a tuple of RP number, display text and additional flag, formatting codes through
 * FormatEnum and dates through FormatDate. Records that carry an RP number put leading spaces into
 * their text, so nesting within an RP shows even in a plain list.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Enums;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.ModelInterfaces;
using System;
using System.Globalization;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class DispensingItemViewModel : ViewModelBase, IDispensingItemViewModel
    {
        /// <summary>
        /// Set only by record types 201, 281, 291, 301, 311 and 391, which read it from fields[1].
        /// It is null for every other record type, even though the property is declared
        /// non-nullable.
        /// </summary>
        public string RP番号 { get; }
        public string Text { get; }
        /// <summary>
        /// True for record types 2, 4, 5, 6, 15, 55, 281, 291, 311 and 391, and false for all other
        /// types that produce text.
        /// </summary>
        public bool IsAdditional { get; }
        public DispensingItemViewModel(IMessenger messenger, (string RP番号, string Text, bool IsAdditional) args) : base(messenger)
        {
            RP番号 = args.RP番号;
            Text = args.Text;
            IsAdditional = args.IsAdditional;
        }

        /// <summary>
        /// Returns null when the record type yields no text, so a caller can process a whole file
        /// line by line and drop the nulls. Exceptions thrown by a handler, such as from a short
        /// line or an unhandled refill kind, are not caught here.
        /// </summary>
        public static IDispensingItemViewModel? ParseLine(string line, IMessenger messenger)
        {
            (string? RP番号, string? Text, bool IsAdditional) view = ParseLine(line);

            if (view.Text is string)
            {
                // Text is known to be non-null at this point; the ! only suppresses nullability
                // for RP番号, which stays null for records outside an RP group.
                return new DispensingItemViewModel(messenger, view!);
            }

            return null;
        }

        private static (string? RP番号, string? Text, bool IsAdditional) ParseLine(string line)
        {
            // This is a plain split with no quote handling, so a comma inside a value shifts every
            // later field. Handlers index fields directly, so a line with fewer fields than its
            // handler reads throws IndexOutOfRangeException.
            string[] fields = line.Split(',');

            // The first field is the record type; any type not listed produces no text, so that
            // line is skipped until a case is added.
            switch (fields[0])
            {
                // CJ1 lines and lines whose first field is empty are skipped in the same way as
                // unknown types.
                case "CJ1":
                case "":
                    return (null, null, false);
                case "1":
                    return 患者情報(fields);
                case "2":
                    return 患者特記(fields);
                case "4":
                    return 手帳メモ(fields);
                case "5":
                    return 調剤年月日(fields);
                case "6":
                    return 患者資格情報(fields);
                case "7":
                    return 処方せんID(fields);
                case "11":
                    return 薬局(fields);
                case "15":
                    return 薬剤師(fields);
                case "51":
                    return 医療機関(fields);
                case "55":
                    return 医師(fields);
                case "201":
                    return 薬品(fields);
                case "281":
                    return 薬品補足(fields);
                case "291":
                    return 薬品服用注意(fields);
                case "301":
                    return 用法(fields);
                case "311":
                    return 用法補足(fields);
                case "391":
                    return 処方服用注意(fields);
                case "401":
                    return 服用注意(fields);
                case "411":
                    return 伝達事項(fields);
                case "501":
                    return 備考(fields);
                case "511":
                    return 疑義照会結果(fields);
                case "521":
                    return リフィル処方せん情報(fields);
                default:
                    return (null, null, false);
            }
        }

        private static (string?, string?, bool) 患者情報(string[] fields)
        {
            string 患者漢字氏名 = fields[1];
            string 患者男女性別 = fields[2];
            string 患者生年月日 = fields[3];
            string 患者読み仮名氏名 = fields[10];

            // Reads fields 1, 2, 3 and 10, so a type 1 line needs at least 11 fields. A gender
            // code that does not parse as an integer leaves the parentheses empty, and a bad birth
            // date leaves the trailing date empty.
            return (null, $"{患者漢字氏名} {患者読み仮名氏名}({FormatEnum<男女区分コード>(患者男女性別)}) {FormatDate(患者生年月日)}", false);
        }

        private static (string?, string?, bool) 患者特記(string[] fields)
        {
            string 特記事項種別コード = fields[1];
            string 特記事項本文 = fields[2];

            return (null, $"特記：{FormatEnum<患者特記事項種別コード>(特記事項種別コード)} - {特記事項本文}", true);
        }

        private static (string?, string?, bool) 手帳メモ(string[] fields)
        {
            string 手帳メモ識別 = fields[1];
            string 手帳メモ内容 = fields[2];

            return (null, $"手帳メモ：{手帳メモ識別} {FormatDate(手帳メモ内容)}", true);
        }

        private static (string?, string?, bool) 調剤年月日(string[] fields)
        {
            string 調剤日 = fields[1];

            return (null, $"調剤日：{FormatDate(調剤日)}", true);
        }

        private static (string?, string?, bool) 患者資格情報(string[] fields)
        {
            _ = fields[1];
            string 保険者番号 = fields[2];
            string 被保険者証記号 = fields[3];
            string 被保険者証番号 = fields[4];
            string 被保険者証枝番 = fields[5];

            return (null, $"{保険者番号} {被保険者証記号} {被保険者証番号} {被保険者証枝番}", true);
        }

        private static (string?, string?, bool) 処方せんID(string[] fields)
        {
            string 処方ID = fields[1];
            string 保険者番号 = fields[2];

            return (null, $"処方せんID：{処方ID} {保険者番号}", false);
        }

        private static (string?, string?, bool) 薬局(string[] fields)
        {
            string 調剤所名称 = fields[1];
            string 都道府県番号 = fields[2];
            string 点数表番号 = fields[3];
            string 医療機関等コード = fields[4];
            string 薬局郵便番号 = fields[5];
            string 薬局漢字氏名 = fields[6];
            string 薬局緯度 = fields[7];

            // The prefecture and table codes appear twice: first as enum names through FormatEnum,
            // then raw in parentheses. For example, codes 13 and 4 give the two names, then
            // "(13-4)", then the institution code with no space before it.
            return (null, $"{FormatEnum<都道府県コード>(都道府県番号)}{FormatEnum<点数表コード>(点数表番号)}({都道府県番号}-{点数表番号}){医療機関等コード} {調剤所名称} {薬局郵便番号} {薬局漢字氏名} {薬局緯度}", false);
        }

        private static (string?, string?, bool) 薬剤師(string[] fields)
        {
            string 薬剤師漢字氏名 = fields[1];

            return (null, $"{薬剤師漢字氏名}", true);
        }

        private static (string?, string?, bool) 医療機関(string[] fields)
        {
            string 医療機関漢字名称 = fields[1];
            string 都道府県番号 = fields[2];
            string 点数表番号 = fields[3];
            string 医療機関等コード = fields[4];

            return (null, $"{FormatEnum<都道府県コード>(都道府県番号)}{FormatEnum<点数表コード>(点数表番号)}({都道府県番号}-{点数表番号}){医療機関等コード} {医療機関漢字名称}", false);
        }

        private static (string?, string?, bool) 医師(string[] fields)
        {
            string 医師漢字氏名 = fields[1];
            string 診療科名称 = fields[2];

            // An empty department yields only the name, so the text has no leading space.
            return (null, string.IsNullOrEmpty(診療科名称) ? $"{医師漢字氏名}" : $"{診療科名称} {医師漢字氏名}", true);
        }

        private static (string?, string?, bool) 薬品(string[] fields)
        {
            string rp番号 = fields[1];
            string 医薬品名称 = fields[2];
            string 調剤数量 = fields[3];
            string 単位 = fields[4];
            string 力価フラグ = fields[5];
            string 含量規格 = fields[6];

            // Drug lines are indented eight spaces. That is deeper than the four spaces of their
            // 用法 line (301) and shallower than the twelve spaces of their supplements (281, 291).
            // The indentation is part of Text, so the view needs no nesting logic of its own.
            return (rp番号, $"        {医薬品名称} {調剤数量}{単位}", false);
        }

        private static (string?, string?, bool) 薬品補足(string[] fields)
        {
            string rp番号 = fields[1];
            string 補足コメント = fields[2];

            return (rp番号, $"            {補足コメント}", true);
        }

        private static (string?, string?, bool) 薬品服用注意(string[] fields)
        {
            string rp番号 = fields[1];
            string 服用注意コメント = fields[2];

            return (rp番号, $"            {服用注意コメント}", true);
        }

        private static (string?, string?, bool) 用法(string[] fields)
        {
            string rp番号 = fields[1];
            string 用法コード = fields[2];
            string 調剤数量 = fields[3];
            string 単位 = fields[4];
            string 剤形区分 = fields[5];
            string 検査値等 = fields[6];
            string 投与日数 = fields[7];

            // 剤形区分 goes through FormatEnum, but 用法コード is shown raw.
            return (rp番号, $"    {FormatEnum<剤形コード>(剤形区分)} {用法コード} {調剤数量}{単位}", false);
        }

        private static (string?, string?, bool) 用法補足(string[] fields)
        {
            string rp番号 = fields[1];
            string 用法補足コメント = fields[2];

            return (rp番号, $"        {用法補足コメント}", true);
        }

        private static (string?, string?, bool) 処方服用注意(string[] fields)
        {
            string rp番号 = fields[1];
            string 服用注意コメント = fields[2];

            return (rp番号, $"        {服用注意コメント}", true);
        }

        private static (string?, string?, bool) 服用注意(string[] fields)
        {
            string 服用注意コメント = fields[1];

            return (null, $"{服用注意コメント}", false);
        }

        private static (string?, string?, bool) 伝達事項(string[] fields)
        {
            string 伝達事項内容 = fields[1];
            string 伝達内容種別コード = fields[2];

            return (null, $"{FormatEnum<伝達事項種別コード>(伝達内容種別コード)} {伝達事項内容}", false);
        }

        private static (string?, string?, bool) 備考(string[] fields)
        {
            string 備考内容 = fields[1];

            return (null, $"{備考内容}", false);
        }

        private static (string?, string?, bool) 疑義照会結果(string[] fields)
        {
            _ = fields[1];
            string 疑義照会結果内容 = fields[2];

            return (null, 疑義照会結果内容, false);
        }

        private static (string?, string?, bool) リフィル処方せん情報(string[] fields)
        {
            string リフィル回数 = fields[1];
            string リフィル区分 = fields[2];
            string リフィル次回調剤予定年月日 = fields[3];

            // Only kinds "1" and "2" produce text. Any other value, including an empty field,
            // throws NotImplementedException with that value as its message, and the exception
            // propagates out of ParseLine.
            switch (リフィル区分)
            {
                case "1":
                    return (null, $"リフィル処方せん {リフィル回数}回目 完了", false);
                case "2":
                    return (null, $"リフィル処方せん {リフィル回数}回目 次回：{FormatDate(リフィル次回調剤予定年月日)}", false);
                default:
                    throw new NotImplementedException(リフィル区分);
            }
        }

        /// <summary>
        /// Parses the code as an int and returns the matching enum member name. A number with no
        /// matching member comes back as its digits, e.g. 99 gives "99". Empty or non-numeric input
        /// returns an empty string instead of throwing.
        /// </summary>
        private static string FormatEnum<T>(string code) where T : Enum
        {
            if (int.TryParse(code, out int value))
            {
                return Enum.ToObject(typeof(T), value).ToString();
            }

            return "";
        }

        /// <summary>
        /// Accepts only an eight-digit yyyyMMdd date, parsed in the Western-calendar culture.
        /// Anything else, including an empty field, returns an empty string.
        /// </summary>
        private static string FormatDate(string code)
        {
            if (DateTime.TryParseExact(code, "yyyyMMdd", Util.Get西暦Culture(), DateTimeStyles.AssumeLocal, out DateTime dt))
            {
                // Formatting happens in two stages. First, dt.ToString keeps "({0})" as literal
                // text, so 20240501 becomes "2024({0})/05/01". Then string.Format fills {0} with
                // Util.EraLongToShort applied to the era-and-year string formatted under the
                // Japanese-calendar culture.
                return string.Format(dt.ToString("yyyy({0})/MM/dd", Util.Get西暦Culture()), Util.EraLongToShort(dt.ToString("gyy", Util.Get和暦Culture())));
            }

            return "";
        }
    }
}
