/*
 * Declares YJMap's static fields: a wait handle, a shared empty string array and an int-keyed
 * table.
 */
using System.Collections.Generic;
using System.Threading;

namespace RPPMAN.Models
{
    public partial class YJMap
    {
        public static EventWaitHandle m_wait = null;
        public static string[] m_none = new string[] { };
        private static readonly Dictionary<int, string[]> data = new Dictionary<int, string[]>();
    }
}
