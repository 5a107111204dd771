/*
 * Shared static state for C後発品有無マスター: a wait handle and three lookup tables, each mapping a string
 * key to a DateTime-keyed map of string values. Because the fields are static, every instance and
 * every thread sees the same tables.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Models
{
    public partial class C後発品有無マスター
    {
        public C後発品有無マスター()
        {
        }

        private static EventWaitHandle m_wait = null;

        /// <summary>
        ///  マスターデータ。
        /// </summary>
        private static readonly Dictionary<string, Dictionary<DateTime, string>> data = new Dictionary<string, Dictionary<DateTime, string>>();

        private static readonly Dictionary<string, Dictionary<DateTime, string>> excludeData = new Dictionary<string, Dictionary<DateTime, string>>();

        private static readonly Dictionary<string, Dictionary<DateTime, string>> cutoffIncludeData = new Dictionary<string, Dictionary<DateTime, string>>();
    }
}
