/*
 * Declares two attributes: CodeAttribute puts a code string on a field such as an enum member, and
 * DefaultAttribute puts a default value object on an enum type.
 */
using System;

namespace RPPMAN.Models.資格確認
{
    [AttributeUsage(AttributeTargets.Field)]
    public class CodeAttribute : Attribute
    {
        public string Code { get; }

        public CodeAttribute(string code)
        {
            this.Code = code;
        }
    }

    [AttributeUsage(AttributeTargets.Enum)]
    public class DefaultAttribute : Attribute
    {
        public object Value { get; }

        public DefaultAttribute(object value)
        {
            this.Value = value;
        }
    }
}
