using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml;

namespace RPPMAN.Print.介護保険;

/// <summary>
<<<<<<< HEAD
/// Binds a CheckBox to the text of an XML element: "True" is checked, anything else (an empty or
/// missing element included) unchecked; the check is written back as "True" or "False".
=======
/// チェックボックスの状態と、記録のXML要素の文字列("True"/"False")の変換。空の要素はチェックなし。
>>>>>>> main
/// </summary>
public class CheckedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
<<<<<<< HEAD
        var text = value is XmlNode node ? node.InnerText : value as string;
        return bool.TryParse(text, out var isChecked) && isChecked;
=======
        // XPathのバインドでは要素そのものが渡る
        string text = value is XmlNode node ? node.InnerText : value as string;
        return bool.TryParse(text, out bool isChecked) && isChecked;
>>>>>>> main
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
<<<<<<< HEAD
        return (value is bool isChecked && isChecked).ToString();
=======
        return value is true ? bool.TrueString : bool.FalseString;
>>>>>>> main
    }
}
