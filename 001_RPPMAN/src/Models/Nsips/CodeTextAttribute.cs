/*
 * Attaches a text string to a field; the attribute is allowed on fields only.
 */
using System;

namespace RPPMAN.Models.Nsips
{
    [AttributeUsage(AttributeTargets.Field)]
    public class CodeTextAttribute : Attribute
    {
        public CodeTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
