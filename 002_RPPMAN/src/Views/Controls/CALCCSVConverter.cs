using System;
using System.ComponentModel;
using System.Globalization;
using RPPMAN.Enums;
using RPPMAN.Records;

namespace RPPMAN.Views.Controls
{
    /// <summary>
    /// レセプト特記事項の一覧を、2桁のコードを並べた文字列（レコードの書き方）と相互に変換します
    /// </summary>
    public class Cレセプト特記事項Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Blanks around the codes are dropped before parsing.
                return Cレセプト特記事項List.FromString(text.Trim());
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // null shows as an empty string in the grid.
                return value == null ? "" : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// レセプト種別を、点数表・保険種別1・公的負担者数・本人家族の4桁の数字（レコードの書き方）と相互に変換します
    /// </summary>
    public class Cレセプト種別Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                text = text.Trim();
                // NumberStyles.None rejects signs and spaces, so only four ASCII digits pass, and
                // each text[i] - '0' is 0 to 9.
                if (text.Length != 4 || !int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                {
                    throw new FormatException(string.Format("レセプト種別「{0}」は4桁の数字ではありません。", text));
                }
                // The first digit (点数表) is not read; only the last three are passed. E.g. "1112"
                // gives 保険種別1 1, 公的負担者数 1, 本人家族 2.
                return new Models.Cレセプト種別(
                    (保険種別1コード)(text[1] - '0'),
                    text[2] - '0',
                    (本人_家族コード)(text[3] - '0'));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value == null ? "" : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// 負担区分を、1文字の負担区分コード（レコードの書き方）と相互に変換します
    /// </summary>
    public class C負担区分Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // The text goes to FromCode as typed, without trimming.
                return C負担区分.FromCode(text);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value == null ? "" : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
