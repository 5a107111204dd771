/*
 * Returns the newest 改定 whose Get改定日 is on or before the date, scanning members newest first and
 * falling back to H20_04 when the default member is reached or nothing matches.
 */
using System;

namespace RPPMAN
{
    using Enums;
    using System.Linq;

    static public class LibUtil
    {
        static public 改定 Get改定(DateTime d)
        {
            foreach (改定 f in Enum.GetValues(typeof(改定)).OfType<改定>().OrderByDescending(x => x.Get改定日()))
            {
                if (f == default)
                {
                    return 改定.H20_04;
                }
                else if (d >= f.Get改定日())
                {
                    return f;
                }
            }

            return 改定.H20_04;
        }
    }
}
