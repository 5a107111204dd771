/*
 * Looks up per-code values in three tables, each keyed by start date, and returns the value with
 * the latest start date not after the dispensing date. Every lookup first calls WaitLoading, which
 * starts Load on a background thread when data is empty and blocks on m_wait until that thread
 * signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models {
	public partial class C後発品有無マスター {
		internal static string Get後発品有無(string manyvol, DateTime 調剤日) {
			WaitLoading();
			if (string.IsNullOrEmpty(manyvol))
				return null;
			if (!data.TryGetValue(manyvol, out Dictionary<DateTime, string> dates)) {
				return null;
			}
			// With start days 1 and 5 and dispensing day 3, only day 1 qualifies; dispensing day 0
			// matches none and yields null.
			var dateKeys = dates.Keys.Where(startDate => startDate <= 調剤日);
			if (!dateKeys.Any())
				return null;
			return dates[dateKeys.Max()];

		}
		internal static string Get臨時除外(string manyvol, DateTime 調剤日) {
			WaitLoading();
			if (string.IsNullOrEmpty(manyvol))
				return null;
			// Earlier dispensing dates are treated as this fixed date, so entries starting on it
			// still apply.
			if (調剤日 < new DateTime(2021, 9, 22)) {
				調剤日 = new DateTime(2021, 9, 22);
			}
				
			if (!excludeData.TryGetValue(manyvol, out Dictionary<DateTime, string> dates)) {
				return null;
			}
			var dateKeys = dates.Keys.Where(startDate => startDate <= 調剤日);
			if (!dateKeys.Any())
				return null;
			return dates[dateKeys.Max()];

		}
		internal static string Get臨時カットオフに含める(string manyvol, DateTime 調剤日) {
			WaitLoading();
			if (string.IsNullOrEmpty(manyvol))
				return null;
			// Unlike the exclusion lookup, earlier dates get no result.
			if (調剤日 < new DateTime(2024, 5, 22)) {
				return null;
			}

			if (!cutoffIncludeData.TryGetValue(manyvol, out Dictionary<DateTime, string> dates)) {
				return null;
			}
			var dateKeys = dates.Keys.Where(startDate => startDate <= 調剤日);
			if (!dateKeys.Any())
				return null;
			return dates[dateKeys.Max()];

		}

		internal static void StartLoading() {
			if (m_wait != null)
				return;
			if (data.Count > 0)
				return;

			m_wait = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
			var th = new System.Threading.Thread(() => {
				Load();
				// Set releases waiting callers before m_wait is cleared, after which Loaded can
				// report true.
				m_wait.Set();
				m_wait = null;
			});
			th.Start();
		}
		/// <summary>
		/// オブジェクトが使用可能か即座に応答する
		/// </summary>
		public static bool Loaded {
			get {
				if (m_wait != null)
					return false;
				if (data.Count == 0)
					return false;
				return true;
			}
		}
		/// <summary>
		/// 未初期化ならスレッドを開始し、初期化中なら完了まで待つ
		/// </summary>
		private static void WaitLoading() {
			if (data.Count == 0) {
				StartLoading();
			}
			m_wait?.WaitOne();
		}
	}
}
