/*
 * Reads per-revision facts from attributes on the 改定 enum fields. One is the date a revision
 * starts, always the first day of the month given. The other is whether the revision includes a
 * drug revision, which holds unless the field carries 医薬品改定なしAttribute. A DateTime extension
 * forwards to LibUtil.Get改定 to find the revision for a date.
 */
using System;
using System.Linq;

namespace RPPMAN.Enums
{
    public static class 改定Extensions
    {
        [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
        public sealed class 改定日Attribute : Attribute
        {
            public DateTime 改定日 { get; private set; }

            public 改定日Attribute(int year, int month)
            {
                // Only year and month are taken, so the day is always 1.
                this.改定日 = new DateTime(year, month, 1);
            }
        }

        [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
        public sealed class 医薬品改定なしAttribute : Attribute
        {
            public 医薬品改定なしAttribute()
            {
            }
        }

        public static DateTime Get改定日(this 改定 self)
        {
            // GetField returns null for a value with no member name, so such a value throws here
            // instead of giving MinValue.
            var attribute = self.GetType().GetField(self.ToString()).GetCustomAttributes(typeof(改定日Attribute), false).Cast<改定日Attribute>().FirstOrDefault();
            if (attribute == null)
                return DateTime.MinValue;
            return attribute.改定日;
        }

        /// <summary>
        /// The revision in force on the date (LibUtil.Get改定), for callers that write 調剤日.Get改定().
        /// </summary>
        public static 改定 Get改定(this DateTime 日付)
        {
            return LibUtil.Get改定(日付);
        }

        public static bool has医薬品改定(this 改定 self)
        {
            // Same lookup as Get改定日; a member without the marker attribute counts as having a drug
            // revision.
            var attribute = self.GetType().GetField(self.ToString()).GetCustomAttributes(typeof(医薬品改定なしAttribute), false).Cast<医薬品改定なしAttribute>().FirstOrDefault();
            return attribute == null;
        }
    }
}
