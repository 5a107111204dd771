/*
 * Turns one property of a record object into the text of one numbered field. An NsipsField pairs a
 * record instance with a property and its FieldAttribute. Its Text reads the property value and
 * then takes one of two paths: it calls the public method on the record named by ConverterName, or
 * it passes the value to the matching FieldAttribute.ConvertValue overload and escapes the result.
 * Index and Name only expose the attribute number and the property name.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System;
using System.Reflection;

namespace RPPMAN.Models.Nsips
{
    public class NsipsField
    {
        private readonly NsipsRecord record;
        private readonly PropertyInfo prop;
        private readonly FieldAttribute attr;

        public NsipsField(NsipsRecord record, PropertyInfo prop, FieldAttribute attr)
        {
            this.record = record;
            this.prop = prop;
            this.attr = attr;
        }

        public int Index => attr.Index;

        public string Name => prop.Name;

        public string Text
        {
            get
            {
                var v = prop.GetValue(record);

                if (string.IsNullOrEmpty(attr.ConverterName))
                {
                    return Escape(Convert(v, attr));
                }
                else
                {
                    // GetMethod(string) finds only public methods and matches by name alone, so
                    // the converter must be public and not overloaded. It receives the raw
                    // property value as its single argument. Its string is returned with no null
                    // check and no Escape.
                    var method = record.GetType().GetMethod(attr.ConverterName);
                    return (string)method.Invoke(record, parameters: new[] { v });
                }
            }
        }

        /// <summary>
        /// Commas become full-width commas and each line break becomes one space. CRLF is replaced
        /// first, so "a\r\nb" gives "a b", not "a  b".
        /// </summary>
        private static string Escape(string v)
        {
            v = v.Replace(",", "，");
            v = v.Replace("\r\n", " ");
            v = v.Replace("\n", " ");
            v = v.Replace("\r", " ");
            return v;
        }

        /// <summary>
        /// Because v is dynamic, the overload is chosen at run time from the boxed value's type: a
        /// set DateTime? arrives as DateTime, an enum as Enum. A null of any nullable type returns
        /// empty before any overload is tried.
        /// </summary>
        private static string Convert(dynamic v, FieldAttribute attr)
        {
            if (v == null) return string.Empty;
            return attr.ConvertValue(v);
        }
    }

    /// <summary>
    /// Index is the field's position. Format steers conversion, and within this class Length is
    /// read only to pick the DateTime pattern, never to pad or cut text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; set; }

        public int Length { get; set; }

        public string Format { get; set; }

        public string ConverterName { get; set; }

        public string ConvertValue(string v)
        {
            if (Format == null) return v;
            return string.Format(Format, v);
        }

        /// <summary>
        /// With no Format, Length 8 selects yyyyMMdd and any other Length selects yyyyMMddHHmmss.
        /// The chosen pattern is written back into Format, so later calls on the same attribute
        /// instance reuse it.
        /// </summary>
        public string ConvertValue(DateTime v)
        {
            if (Format == null)
            {
                if (Length == 8)
                {
                    Format = "yyyyMMdd";
                }
                else
                {
                    Format = "yyyyMMddHHmmss";
                }
            }
            return v.ToString(Format);
        }

        /// <summary>
        /// A member carrying CodeTextAttribute yields that text. Otherwise the "d" format prints
        /// the underlying number, e.g. a member with value 2 prints "2".
        /// </summary>
        public string ConvertValue(Enum v)
        {
            var info = v.GetType().GetField(v.ToString());
            if (info != null)
            {
                var attrs = info.GetCustomAttributes(typeof(CodeTextAttribute), false);
                if (attrs.Length > 0)
                {
                    var codeText = (CodeTextAttribute)attrs[0];
                    return codeText.Text;
                }
            }

            if (Format == null)
            {
                Format = "d";
            }
            return v.ToString(Format);
        }

        public string ConvertValue(int v)
        {
            if (Format == null) return v.ToString();
            return v.ToString(Format);
        }

        public string ConvertValue(bool v)
        {
            return v ? "1" : "0";
        }

        public string ConvertValue(Iレセプト種別 v)
        {
            return v.GetText();
        }

        /// <summary>
        /// The default 0.#### drops trailing zeros and keeps at most four decimals: 1.50 prints
        /// "1.5" and 3.00 prints "3".
        /// </summary>
        public string ConvertValue(decimal v)
        {
            if (Format == null)
            {
                Format = "0.####";
            }
            return v.ToString(Format);
        }
    }
}
