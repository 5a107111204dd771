/*
 * Serves a WPF binding: Convert reads the bound element's inner text, or a plain string, as a
 * boolean, and ConvertBack writes the check box's state back as boolean text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml;

namespace RPPMAN.Print.介護保険;

/// <summary>
/// チェックボックスの状態と、記録のXML要素の文字列("True"/"False")の変換。空の要素はチェックなし。
/// </summary>
public class CheckedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // XPathのバインドでは要素そのものが渡る
        string text = value is XmlNode node ? node.InnerText : value as string;
        return bool.TryParse(text, out bool isChecked) && isChecked;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null (indeterminate) state is written as "False".
        return value is true ? bool.TrueString : bool.FalseString;
    }
}
