/*
 * Reports conversion as possible only to types that T can be assigned to, and converts by
 * returning the value unchanged; ConvertTo repeats that check as a debug-build assertion.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics;

namespace RPPMAN.Converters
{
    public class DummyConverter<T> : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.IsAssignableFrom(typeof(T));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Debug.Assert(destinationType.IsAssignableFrom(typeof(T)));
            return value;
        }
    }
}
