/*
 * Loads drug interaction rows from a Shift_JIS CSV on a background thread and serves them through
 * two lookup indexes. StartLoading creates a manual-reset handle and a thread that parses the file
 * into _list and _map, appends a mirrored copy of each pair, builds both indexes, then signals.
 * Each lookup first calls WaitLoading, which starts loading if nothing has begun and blocks until
 * the handle is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
	public class C相互作用マスター
	{
		string m厚生省コード1;
		string m厚生省コード2;

		string m厚生省コード1先頭;
		string m厚生省コード2先頭;

		public string 厚生省コード1先頭 { get { return this.m厚生省コード1先頭; } }
		public string 厚生省コード2先頭 { get { return this.m厚生省コード2先頭; } }

		public override int GetHashCode()
		{
			// Hashes the same six fields that Equals compares, so rows that are equal there land
			// on the same dictionary key in _map.
			return 0
				^ this.基金コード1.GetHashCode()
				^ this.基金コード2.GetHashCode()
				^ this.症状コード.GetHashCode()
				^ this.厚生省コード1.GetHashCode()
				^ this.厚生省コード2.GetHashCode()
				^ this.症状.GetHashCode()
			;
		}

		public override bool Equals(object obj)
		{
			var other = obj as C相互作用マスター;
			if (other == null) return false;
			if (!this.基金コード1.Equals(other.基金コード1)) return false;
			if (!this.基金コード2.Equals(other.基金コード2)) return false;
			if (!this.症状コード.Equals(other.症状コード)) return false;
			if (!this.厚生省コード1.Equals(other.厚生省コード1)) return false;
			if (!this.厚生省コード2.Equals(other.厚生省コード2)) return false;
			if (!this.症状.Equals(other.症状)) return false;
			return true;
		}

		static List<C相互作用マスター> _list;
		static Dictionary<C相互作用マスター, bool> _map;
		static Dictionary<int, List<C相互作用マスター>> _基金コードMap;
		static Dictionary<string, List<C相互作用マスター>> _厚生省コード先頭Map;

		static System.Threading.EventWaitHandle _wait;
		public static void StartLoading()
		{
			// プリロードによるフリーズを防ぐ
			using (new System.IO.StreamReader(Util.GetDataDirectory() + "相互作用_2.csv", Encoding.GetEncoding("Shift_JIS")))
			{
			}
			// Because the file is opened above on the caller's thread, a missing file throws here
			// before any worker thread starts.
			_wait = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
			var t = new System.Threading.Thread(() =>
			{
				_list = new List<C相互作用マスター>();
				_map = new Dictionary<C相互作用マスター, bool>();
				LoadCSV();
				MakeReverse();
				MakeMap();
				_wait.Set();
				// WaitLoading copies _wait into a local before waiting, so clearing it here still
				// releases earlier waiters, and later callers find it null and return at once.
				_wait = null;
			});
			t.Start();
		}

		static void WaitLoading()
		{
			if (_wait == null && _list == null) StartLoading();
			var wait = _wait;
			if (wait != null) wait.WaitOne();
		}

		static void LoadCSV()
		{
			using (var sr = new System.IO.StreamReader(Util.GetDataDirectory() + "相互作用_2.csv", Encoding.GetEncoding("Shift_JIS")))
			{
				var split = new string[] { "," };
				var header = true;
				while (!sr.EndOfStream)
				{
					var line = sr.ReadLine();
					// ファイル先頭行はヘッダとして扱い読み捨て
					if (header)
					{
						header = false;
						continue;
					}
					// Columns are split on commas only; a row needs six fields, numeric first two,
					// and both code columns at least seven characters long.
					var インスタンス = new C相互作用マスター(line.Split(split, StringSplitOptions.None));
					_list.Add(インスタンス);
					// A repeated CSV row reuses the same _map key but is still added to _list
					// again.
					_map[インスタンス] = true;
				}
			}
		}

		static void MakeReverse()
		{
			var 追加 = new List<C相互作用マスター>();
			foreach (var 行 in _list)
			{
				// For a row A→B with symptom S this builds B→A with S, kept only if that exact row
				// is absent, so lookups by the first code find both directions.
				var 反対向きのもの = new C相互作用マスター
				{
					基金コード1 = 行.基金コード2,
					基金コード2 = 行.基金コード1,
					症状コード = 行.症状コード,
					厚生省コード1 = 行.厚生省コード2,
					厚生省コード2 = 行.厚生省コード1,
					症状 = 行.症状
				};
				if (!_map.ContainsKey(反対向きのもの)) 追加.Add(反対向きのもの);
			}
			foreach (var 行 in 追加)
			{
				// Additions are collected separately because _list cannot change while it is being
				// enumerated.
				_list.Add(行);
				_map[行] = true;
			}
		}

		static void MakeMap()
		{
			_基金コードMap = new Dictionary<int, List<C相互作用マスター>>();
			_厚生省コード先頭Map = new Dictionary<string, List<C相互作用マスター>>();
			foreach (var item in _list)
			{
				// 基金コード1についてのリストを更新
				if (!_基金コードMap.ContainsKey(item.基金コード1)) _基金コードMap[item.基金コード1] = new List<C相互作用マスター>();
				_基金コードMap[item.基金コード1].Add(item);
				// 厚生省コード先頭1についてのリストを更新
				if (!_厚生省コード先頭Map.ContainsKey(item.厚生省コード1先頭)) _厚生省コード先頭Map[item.厚生省コード1先頭] = new List<C相互作用マスター>();
				// Keeps only the first row per prefix pair: two rows sharing both seven-character
				// prefixes but differing in symptom leave only the earlier one here, while
				// _基金コードMap keeps both.
				if (!_厚生省コード先頭Map[item.厚生省コード1先頭].Any(other => item.厚生省コード2先頭 == other.厚生省コード2先頭)) _厚生省コード先頭Map[item.厚生省コード1先頭].Add(item);
			}
		}

		private C相互作用マスター()
		{
		}

		private C相互作用マスター(string[] fields)
		{
			this.基金コード1 = int.Parse(fields[0]);
			this.基金コード2 = int.Parse(fields[1]);
			this.症状コード = fields[2];
			this.厚生省コード1 = fields[3];
			this.厚生省コード2 = fields[4];
			this.症状 = fields[5];
		}

		public int 基金コード1 { get; set; }
		public int 基金コード2 { get; set; }
		public string 症状コード { get; set; }
		public string 厚生省コード1
		{
			get { return this.m厚生省コード1; }
			set
			{
				this.m厚生省コード1 = value;
				// Substring throws when the value is shorter than seven characters.
				this.m厚生省コード1先頭 = value.Substring(0, 7);
			}
		}
		public string 厚生省コード2
		{
			get { return this.m厚生省コード2; }
			set
			{
				this.m厚生省コード2 = value;
				this.m厚生省コード2先頭 = value.Substring(0, 7);
			}
		}
		public string 症状 { get; set; }

		internal static IList<C相互作用マスター> From基金コード(int code)
		{
			WaitLoading();

			// An unknown code stores an empty list in the map, and the caller gets a read-only
			// view.
			if (!_基金コードMap.ContainsKey(code)) _基金コードMap[code] = new List<C相互作用マスター>();
			return _基金コードMap[code].AsReadOnly();
		}

		internal static IList<C相互作用マスター> From厚生省コード先頭(C薬価基準コード code)
		{
			WaitLoading();

			var key = code.薬効成分;
			if (!_厚生省コード先頭Map.ContainsKey(key)) _厚生省コード先頭Map[key] = new List<C相互作用マスター>();
			return _厚生省コード先頭Map[key].AsReadOnly();
		}
	}
}
