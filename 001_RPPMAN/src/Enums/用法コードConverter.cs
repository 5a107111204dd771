/*
 * Converts 用法コード values to and from the plain code strings, where each member's name is the code
 * with a leading "v". ConvertTo drops the first character of the declared name and gives an empty
 * string for vNONE. ConvertFrom adds the "v" back and lets EnumConverter parse the result, with
 * null or empty input giving vNONE. The standard values list drops duplicate numbers.
 */
using System.ComponentModel;
using System.Globalization;

namespace RPPMAN.Enums
{
    /// <summary>
    /// データベースの用法コードと、XMLテンプレートファイル・スクリプトの互換性を
    /// 維持するため、コードのほうを用法マスタのコードに合わせる
    /// </summary>
    public class 用法コードConverter : EnumConverter
    {
        public 用法コードConverter() : base(typeof(用法コード)) { }
        
        /// <summary>
        /// 列挙名から用法コードの数値文字列に変換する。
        /// ただし、vNONEの場合は、空文字にする。
        /// </summary>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            System.Type destinationType)
        {
            if ((用法コード)value == 用法コード.vNONE)
            {
                return "";
            }
            // Example: a member declared as v123 becomes "123".
            return ((用法コード)value).宣言名().Substring(1);
        }

        // The enum also carries some codes under a second name; each code is offered once.
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Distinct compares the boxed enum values by value, so several names for one number
            // collapse into a single entry.
            return new StandardValuesCollection(System.Linq.Enumerable.ToArray(
                System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<object>(base.GetStandardValues(context)))));
        }
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
                return 用法コード.vNONE;
            if (string.IsNullOrEmpty(value.ToString()))
                return 用法コード.vNONE;
            // Example: "123" becomes "v123" before the base parse; text with no matching member is
            // left to EnumConverter to reject.
            return base.ConvertFrom(context, culture, "v" + value?.ToString());
        }
    }
}
