using System;
using System.Linq;

namespace RPPMAN.Enums
{
    /// <summary>
    /// Display labels for the enum values, taken from LabelAttribute with the enum name as
    /// fallback.
    /// </summary>
    public static class レセプト特記事項コードExtensions
    {
        [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
        public sealed class LabelAttribute : Attribute
        {
            public string Label { get; }

            public LabelAttribute(string label)
            {
                Label = label;
            }
        }

        public static string GetLabel(this レセプト特記事項コード self)
        {
            var attribute = self.GetAttribute<LabelAttribute>();
            return attribute != null ? attribute.Label : self.ToString();
        }

        /// <summary>
        /// The lookup returns null for values with no named field, such as combined flags or undefined
        /// numbers, because GetField returns null for them.
        /// </summary>
        private static TAttribute GetAttribute<TAttribute>(this Enum self) where TAttribute : Attribute
        {
            var attributes = self.GetType().GetField(self.ToString())?.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>();
            return attributes?.Count() > 0 ? attributes.First() : null;
        }
    }
}
