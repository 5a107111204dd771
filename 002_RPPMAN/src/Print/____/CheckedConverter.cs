using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml;

namespace RPPMAN.Print.介護保険;

/// <summary>
/// Binds a CheckBox to the text of an XML element: "True" is checked, anything else (an empty or
/// missing element included) unchecked; the check is written back as "True" or "False".
/// </summary>
public class CheckedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var text = value is XmlNode node ? node.InnerText : value as string;
        return bool.TryParse(text, out var isChecked) && isChecked;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return (value is bool isChecked && isChecked).ToString();
    }
}
