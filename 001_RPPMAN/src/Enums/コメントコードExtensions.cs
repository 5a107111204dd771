/*
 * Reads display text and a category from attributes on コメントコード enum fields. GetLabel first swaps
 * one fixed numeric code for another member. It then returns that field's LabelAttribute text, or
 * the member name with underscores turned into spaces. GetCategory returns the CategoryAttribute
 * text, or null. Both use a private reflection helper that looks up the field by the value's name.
 */
using System;
using System.Linq;

namespace RPPMAN.Enums
{
    public static class コメントコードExtensions
    {
        [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
        public sealed class LabelAttribute : Attribute
        {
            public string Label { get; private set; }
            public LabelAttribute(string label)
            {
                Label = label;
            }
        }

        [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
        public sealed class CategoryAttribute : Attribute
        {
            public string Label { get; private set; }
            public CategoryAttribute(string label)
            {
                Label = label;
            }
        }

        public static string GetLabel(this コメントコード self)
        {
            // XML版の医薬品に記載されている文言が間違っているため、強制置き換え
            if (self == (コメントコード)20101031)
            {
                // From here on, the label lookup reads the attributes of this member, not of the
                // original code.
                self = コメントコード.内容_重複投薬_相互作用等防止加算_併用薬_飲食物等との相互作用;
            }

            var attribute = self.GetAttribute<LabelAttribute>();
            // Example: an unlabelled member named A_B gives "A B".
            return attribute != null ? attribute.Label : self.ToString().Replace('_', ' ');
        }

        public static string GetCategory(this コメントコード self)
        {
            var attribute = self.GetAttribute<CategoryAttribute>();
            // A member without a category gives null, not an empty string.
            return attribute != null ? attribute.Label : null;
        }

        private static TAttribute GetAttribute<TAttribute>(this Enum self) where TAttribute : Attribute
        {
            // GetField returns null for a value with no named field, so the ?. chain leaves
            // attributes null and the method returns null.
            var attributes = self.GetType().GetField(self.ToString())?.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>();
            return attributes?.Count() > 0 ? attributes.First() : null;
        }
    }
}
