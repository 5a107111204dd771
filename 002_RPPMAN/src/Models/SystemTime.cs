/*
 * A replaceable clock: Now gives real local time until SetDateTime fixes it, and ResetDateTime
 * restores it.
 */
using System;

namespace RPPMAN.Models
{
    public static class SystemTime
    {
        public static Func<DateTime> Now = () => DateTime.Now;

        public static void SetDateTime(DateTime dateTimeNow)
        {
            Now = () => dateTimeNow;
        }

        public static void ResetDateTime()
        {
            Now = () => DateTime.Now;
        }
    }
}
