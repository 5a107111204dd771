/*
 * Keeps in-memory lists of drug and material items and mirrors one of them, the sub list, into a
 * database table through OleDb inserts, updates and deletes. YAKMASList gets its master and sub
 * handling from MasterAndSubList and works through the shared Master and Sub instances. Each list
 * also has a _codeMap that indexes items by the numeric nine-character prefix of knpplus, so
 * lookups by code need no scan. New sub rows get a knpplus made of a nine-wide code and a
 * one-character suffix, chosen by querying rows that already exist. YAKMASItem reads most of its
 * values from an attached C医薬品マスター or C特定器材マスター and falls back to its own stored fields when
 * neither is present. Insert and update SQL and their parameters are both generated by reflection
 * over YAKMASItem's writable properties, so columns and parameters follow the same property order.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using RPPMAN.Enums;
using RPPMAN.ViewModels;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
	public class YAKMASList : MasterAndSubList<YAKMASList, YAKMASItem>
	{
		/// <summary>
		/// Maps each item's Code to the item. Load and CopyToSub fill it, and a later item with the
		/// same code replaces the earlier one.
		/// </summary>
		private readonly Dictionary<int, YAKMASItem> _codeMap = new Dictionary<int, YAKMASItem>();

		internal override string MasterTableName => "YAKMAS";

		internal override string SubTableName => "YAKSUB20";

		/// <summary>
		/// Does nothing when Sub already holds an item with the same knpplus string. The database
		/// insert runs before the in-memory add, so if ExecuteNonQuery throws, Sub and its map stay
		/// unchanged.
		/// </summary>
		internal static void CopyToSub(YAKMASItem item)
		{
			if (Sub.Any((YAKMASItem x) => x.knpplus == item.knpplus))
			{
				return;
			}
			using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
			{
				using (OleDbCommand command = new OleDbCommand(GetInsertSubSQL(), connection))
				{
					connection.Open();
					// Parameters are added in the same reflection order and with the same CanWrite
					// filter as the placeholders from GetInsertSubSQL. OleDb binds parameters by
					// position, so the two loops must stay aligned.
					PropertyInfo[] properties = typeof(YAKMASItem).GetProperties();
					foreach (PropertyInfo property in properties)
					{
						if (property.CanWrite)
						{
							object value = property.GetValue(item, null);
							if (value != null)
							{
								command.Parameters.AddWithValue("@" + property.Name, value);
							}
							else
							{
								command.Parameters.AddWithValue("@" + property.Name, DBNull.Value);
							}
						}
					}
					command.ExecuteNonQuery();
				}
			}
			Sub.Add(item);
			Sub._codeMap[item.Code] = item;
		}

		/// <summary>
		/// Returns without touching the database for a null item or one Sub does not contain. The
		/// in-memory removal happens first, so a failing delete leaves the row in the table but not
		/// in Sub. Every row with this knpplus is deleted.
		/// </summary>
		internal static void RemoveFromSub(YAKMASItem item)
		{
			if (item == null)
			{
				return;
			}
			if (!Sub.Contains(item))
			{
				return;
			}
			Sub.Remove(item);
			using OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString);
			using OleDbCommand command = new OleDbCommand("DELETE FROM " + Sub.SubTableName + " WHERE knpplus = @knpplus", connection);
			connection.Open();
			command.Parameters.AddWithValue("@knpplus", item.knpplus);
			command.ExecuteNonQuery();
		}

		internal static void Addその他の特定器材ToSub(string name, string unit, decimal price)
		{
			YAKMASItem item = new YAKMASItem
			{
				yakname = name,
				yakunit = unit,
				yakcost = decimal.ToDouble(price),
				yakrate = 1
			};
			// Every item added here shares this code and is told apart only by its suffix. For
			// example, if the highest existing suffix for the code is 'B', the new key is
			// "777770000C".
			int code = 777770000;
			char plus = Next特定器材Plus(code);
			// The alignment of 9 right-pads a shorter code with leading spaces, so together with
			// the one-character suffix the key is at least ten characters.
			item.knpplus = $"{code,9}{plus,1}";
			CopyToSub(item);
		}

		internal static void Add特定器材ToSub(string name, string yakunit, string imagePath, C特定器材マスター 特定器材)
		{
			YAKMASItem item = new YAKMASItem
			{
				yakname = name,
				yakunit = yakunit,
				yakcost = decimal.ToDouble(特定器材.新又は現金額),
				yakrate = 1,
				image_path = imagePath
			};
			// Takes the code and the unit price from the material master. Only the suffix
			// separates several sub items that share one material.
			int code = 特定器材.特定器材コード;
			char plus = Next特定器材Plus(code);
			item.knpplus = $"{code,9}{plus,1}";
			CopyToSub(item);
		}

		internal static int Add自費医薬品(string manyvol, string yakname, decimal yakcost, int yakrate, string yakunit)
		{
			YAKMASItem item = new YAKMASItem
			{
				manyvol = manyvol,
				yakname = yakname,
				yakcost = decimal.ToDouble(yakcost),
				yakrate = yakrate,
				yakunit = yakunit,
				yakrule = 0,
				yakflag = 0,
				sidcode = 0,
				itacode = 0
			};
			// The suffix is always '0', so each call needs a fresh code. The caller receives that
			// numeric code.
			int code = Next自費医薬品Code();
			char plus = '0';
			item.knpplus = $"{code,9}{plus,1}";
			CopyToSub(item);
			return code;
		}

		/// <summary>
		/// Works from the highest suffix stored for the code. No row ('\0') or a digit suffix gives
		/// 'A', 'Z' wraps to 'a', and any other letter advances by one, so 'C' becomes 'D'.
		/// </summary>
		private static char Next特定器材Plus(int code)
		{
			char c = Max特定器材Plus(code);
			if (c == 'Z')
			{
				return 'a';
			}
			if (char.IsLetter(c))
			{
				c = (char)(c + 1);
				return c;
			}
			return 'A';
		}

		private static char Max特定器材Plus(int code)
		{
			// Searches the sub table and RPPSTMPHY together and sorts on the whole knpplus string.
			// MID(knpplus, 10) is one-based in Access SQL, so it yields the suffix character.
			string sql = $@"
                SELECT TOP 1 MID(knpplus, 10) FROM
                (
                    SELECT knpplus FROM {Sub.SubTableName} WHERE knpplus like '{code}%'
                    UNION
                    SELECT knpplus FROM RPPSTMPHY WHERE knpplus like '{code}%'
                )
                ORDER BY knpplus DESC";
			using OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString);
			using OleDbCommand command = new OleDbCommand(sql, connection);
			connection.Open();
			string value = command.ExecuteScalar() as string;
			if (string.IsNullOrEmpty(value))
			{
				// An empty table, or a row whose suffix is empty, returns '\0', which Next特定器材Plus
				// turns into 'A'.
				return '\0';
			}
			return value[0];
		}

		private static int Next自費医薬品Code()
		{
			// For example, if the highest matching row starts with 991234005, the next code is
			// 991234006.
			return Max自費医薬品Code() + 1;
		}

		private static int Max自費医薬品Code()
		{
			// Builds the prefix from today's date using the culture that Util.Get和暦Culture
			// returns. Rows are matched on this prefix in both tables.
			string prefix = DateTime.Today.ToString("99yyMM", Util.Get和暦Culture());
			string sql = $@"
                SELECT TOP 1 knpplus FROM
                (
                    SELECT knpplus FROM {Sub.SubTableName} WHERE knpplus like '{prefix}%'
                    UNION
                    SELECT knpplus FROM RPPSTMPHY WHERE knpplus like '{prefix}%'
                )
                ORDER BY knpplus DESC";
			using OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString);
			using OleDbCommand command = new OleDbCommand(sql, connection);
			connection.Open();
			string text = command.ExecuteScalar() as string;
			// Uses the first nine characters of the highest matching key only when they parse as
			// an int.
			if (!string.IsNullOrEmpty(text) && text.Length >= 9 && int.TryParse(text.Substring(0, 9), out var result))
			{
				return result;
			}
			// With no usable row, the base is the prefix followed by "000", so the first code
			// issued under a new prefix ends in 001.
			return int.Parse(prefix + "000");
		}

		private static string GetInsertSubSQL()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("insert into ");
			builder.Append(Sub.SubTableName);
			builder.Append(" (");
			bool first = true;
			PropertyInfo[] properties = typeof(YAKMASItem).GetProperties();
			foreach (PropertyInfo property in properties)
			{
				if (property.CanWrite)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						builder.Append(", ");
					}
					builder.Append(property.Name);
				}
			}
			builder.Append(") values (");
			first = true;
			properties = typeof(YAKMASItem).GetProperties();
			foreach (PropertyInfo property2 in properties)
			{
				if (property2.CanWrite)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						builder.Append(", ");
					}
					builder.Append("@");
					builder.Append(property2.Name);
				}
			}
			builder.Append(")");
			return builder.ToString();
		}

		public static string GetUpdateSubSQL(string keyName)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("update ");
			builder.Append(Sub.SubTableName);
			builder.Append(" set ");
			bool first = true;
			PropertyInfo[] properties = typeof(YAKMASItem).GetProperties();
			foreach (PropertyInfo property in properties)
			{
				if (property.CanWrite && !(property.Name == keyName))
				{
					if (first)
					{
						first = false;
					}
					else
					{
						builder.Append(", ");
					}
					builder.Append(property.Name);
					builder.Append(" = @");
					builder.Append(property.Name);
				}
			}
			builder.Append(" where ");
			builder.Append(keyName);
			builder.Append(" = @");
			builder.Append(keyName);
			return builder.ToString();
		}

		/// <summary>
		/// For Master, builds items from the drug masters of the two newest distinct 改定 values and
		/// then from every material master. The stored rows are then used only to copy yakunit and
		/// yakrate onto items that already exist. Any other type loads through the base class and
		/// then indexes every loaded item.
		/// </summary>
		protected override void Load(string connection_string, Types type)
		{
			if (type == Types.Master)
			{
				{
					foreach (Enums.改定 item in (from k in Enum.GetValues(typeof(Enums.改定)).OfType<Enums.改定>()
												 orderby k descending
												 select k).Distinct().Take(2))
					{
						foreach (C医薬品マスター connection in C医薬品マスター.GetList(item))
						{
							// Revisions are visited newest first, so for a code present in both,
							// the item from the newer revision is kept.
							if (!_codeMap.ContainsKey(connection.医薬品コード))
							{
								YAKMASItem newItem = new YAKMASItem(connection);
								Add(newItem);
								_codeMap[connection.医薬品コード] = newItem;
							}
						}
					}
					foreach (C特定器材マスター connection2 in C特定器材マスター.List)
					{
						YAKMASItem kizaiItem = new YAKMASItem(connection2);
						Add(kizaiItem);
						// There is no ContainsKey check here, so a material code that matches a
						// drug code replaces that drug's map entry, while both items remain in the
						// list.
						_codeMap[connection2.特定器材コード] = kizaiItem;
					}
					Load(connection_string, type, delegate (YAKMASItem yakmasItem)
					{
						// Rows whose code has no item in the map leave every existing item
						// unchanged.
						if (_codeMap.TryGetValue(yakmasItem.Code, out var existing))
						{
							existing.yakunit = yakmasItem.yakunit;
							existing.yakrate = yakmasItem.yakrate;
						}
					});
					return;
				}
			}
			base.Load(connection_string, type);
			foreach (YAKMASItem item2 in this)
			{
				_codeMap[item2.Code] = item2;
			}
		}

		/// <summary>
		/// Returns null for an empty key or one not starting with '7'. Otherwise it scans the list
		/// for an exact ten-character match.
		/// </summary>
		public YAKMASItem Find特定器材ByKnpplusStrict(string knpplus)
		{
			if (string.IsNullOrEmpty(knpplus))
			{
				return null;
			}
			if (!knpplus.StartsWith("7"))
			{
				return null;
			}
			return this.FirstOrDefault((YAKMASItem item) => item.knpplus == knpplus);
		}

		/// <summary>
		/// Ignores the suffix, so "612345678A" and "6123456780" both resolve to whatever item the
		/// map holds for code 612345678.
		/// </summary>
		public YAKMASItem FindByKnpplus(string knpplus)
		{
			if (string.IsNullOrEmpty(knpplus))
			{
				return null;
			}
			if (knpplus.Length < 9)
			{
				return null;
			}
			if (!int.TryParse(knpplus.Substring(0, 9), out var result))
			{
				return null;
			}
			return FindByCode(result);
		}

		public YAKMASItem FindByCode(int code)
		{
			if (_codeMap.ContainsKey(code))
			{
				return _codeMap[code];
			}
			return null;
		}

		/// <summary>
		/// Compares each stored sub row against the Master item with the same nine-character code.
		/// Code 777770000 and codes whose text starts with "9" are skipped. Progress is reported
		/// once with the row total and then once after each row.
		/// </summary>
		internal static void UpdateSub(IProgress<ProgressInfo> progress)
		{
			string message = "";
			using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
			{
				connection.Open();
				DataTable table = new DataTable();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter("select * from YAKSUB20", connection))
				{
					adapter.Fill(table);
				}
				ProgressInfo progressInfo = new ProgressInfo("YAKSUB更新", 0, table.Rows.Count);
				progress.Report(progressInfo);
				foreach (DataRow row in table.Rows)
				{
					int result = 0;
					string knpplus = row["knpplus"].ToString();
					if (!string.IsNullOrEmpty(knpplus) && knpplus.Length >= 9)
					{
						// An empty, short or unparsable key leaves result at 0, which is then
						// looked up like any other code.
						int.TryParse(knpplus.Substring(0, 9), out result);
					}
					YAKMASItem masterItem = Master.FindByCode(result);
					if (masterItem != null && masterItem.Code != 777770000 && !masterItem.Code.ToString().StartsWith("9"))
					{
						// Compares per-unit prices. A row at 120/10 and a master at 60/5 are both
						// 12, so nothing changes; a master at 65/5 gives 13 and triggers the
						// rewrite. A DBNull in either column makes the casts throw.
						double subPrice = (double)row["yakcost"] / (int)row["yakrate"];
						double masterPrice = masterItem.yakcost / (int)masterItem.yakrate;
						if (Math.Abs(subPrice - masterPrice) > 0.0001)
						{
							using (OleDbCommand command = new OleDbCommand("update YAKSUB20 set yakcost = @Yakcost, yakrate = @Yakrate where knpplus = @Knpplus", connection))
							{
								command.Parameters.AddWithValue("@Yakcost", masterItem.yakcost);
								command.Parameters.AddWithValue("@Yakrate", masterItem.yakrate);
								command.Parameters.AddWithValue("@Knpplus", row["knpplus"]);
								command.ExecuteNonQuery();
							}
							message += $"{row["knpplus"]}「{row["yakname"]}」の薬価を更新しました({row["yakcost"]}/{row["yakrate"]}{row["yakunit"]}→{masterItem.yakcost}/{masterItem.yakrate}{masterItem.yakunit})\n";
						}
						// A DBNull value is not null, but its ToString is empty, so the second
						// test catches it.
						if (row["yakunit"] == null || row["yakunit"].ToString() == "")
						{
							if (!string.IsNullOrEmpty(masterItem.yakunit))
							{
								using (OleDbCommand unitCommand = new OleDbCommand("update YAKSUB20 set yakunit = @Yakunit where knpplus = @knpplus", connection))
								{
									unitCommand.Parameters.AddWithValue("@Yakunit", masterItem.yakunit);
									unitCommand.Parameters.AddWithValue("@Knpplus", row["knpplus"]);
									unitCommand.ExecuteNonQuery();
								}
							}
						}
					}
					ProgressInfo info = progressInfo;
					int value = info.Value;
					info.Value = value + 1;
					progress.Report(progressInfo);
				}
			}
			Reset();
		}

		/// <summary>
		/// Returns the key of an existing sub item that has the same nine-character prefix and the
		/// same yakname. Otherwise it inserts a copy of item under the lowest free digit suffix.
		/// </summary>
		internal static string CopyToSubWithName(YAKMASItem item, string yakname, string yakunit, string image_path)
		{
			if (string.IsNullOrEmpty(item.knpplus))
			{
				CopyToSub(item);
				return item.knpplus;
			}
			if (item.knpplus.Length < 9)
			{
				CopyToSub(item);
				return item.knpplus;
			}
			string prefix = item.knpplus.Substring(0, 9);
			Dictionary<int, bool> usedPlus = new Dictionary<int, bool>();
			foreach (YAKMASItem item2 in Sub)
			{
				if (!string.IsNullOrEmpty(item2.knpplus) && item2.knpplus.Length >= 10 && item2.knpplus.StartsWith(prefix))
				{
					if (item2.yakname == yakname)
					{
						return item2.knpplus;
					}
					// Only digit suffixes are recorded, so letter suffixes never block a digit.
					if (int.TryParse(item2.knpplus.Substring(9, 1), out var result))
					{
						usedPlus[result] = true;
					}
				}
			}
			string newKnpplus = null;
			// For example, with suffixes 0, 1 and 3 in use, the new key ends in 2. If all ten
			// digits are taken, the method returns null and inserts nothing.
			for (int i = 0; i < 10; i++)
			{
				if (!usedPlus.ContainsKey(i))
				{
					newKnpplus = $"{prefix}{i}";
					break;
				}
			}
			if (newKnpplus == null)
			{
				return null;
			}
			YAKMASItem newItem = new YAKMASItem();
			PropertyInfo[] properties = typeof(YAKMASItem).GetProperties();
			foreach (PropertyInfo property in properties)
			{
				if (!property.CanWrite)
				{
					continue;
				}
				object value = null;
				switch (property.Name)
				{
				case "knpplus":
					value = newKnpplus;
					break;
				case "yakname":
					value = yakname;
					break;
				case "yakunit":
					value = yakunit;
					break;
				case "image_path":
					value = image_path;
					break;
				default:
					value = property.GetValue(item, null);
					break;
				}
				// Setting knpplus stores the new string, so Code and Plus on the copy come from
				// it.
				property.SetValue(newItem, value, null);
			}
			using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
			{
				using (OleDbCommand command = new OleDbCommand(GetInsertSubSQL(), connection))
				{
					connection.Open();
					PropertyInfo[] properties2 = typeof(YAKMASItem).GetProperties();
					foreach (PropertyInfo property2 in properties2)
					{
						if (property2.CanWrite)
						{
							command.Parameters.AddWithValue("@" + property2.Name, property2.GetValue(newItem, null) ?? DBNull.Value);
						}
					}
					command.ExecuteNonQuery();
				}
			}
			// Only the list is extended here. _codeMap is left as it was.
			Sub.Add(newItem);
			return newKnpplus;
		}
	}
	/// <summary>
	/// One drug or material entry. Its values come from an attached drug master, an attached
	/// material master, or its own fields, in the order GetValue applies.
	/// </summary>
	public class YAKMASItem
	{
		/// <summary>
		/// Is read only for the yakname column's MaxLength, which caps generated names.
		/// </summary>
		private static readonly ReceptDataSet.RPPSTMPHYDataTable _stmphy = new ReceptDataSet.RPPSTMPHYDataTable();

		private C医薬品マスター _master;

		private C特定器材マスター _kizai_master;

		private string _knpplus;

		private string _manyvol;

		private string _yakname;

		private double _yakcost;

		private int _yakrule;

		private int _yakflag;

		private string _yakunit;

		private int _yakrate = 1;

		public C特定器材マスター 特定器材マスター => _kizai_master;

		/// <summary>
		/// The getter rebuilds the key from Code and Plus instead of returning _knpplus. An item
		/// with no stored key and a drug master coded 620000001 yields "6200000010", and a stored
		/// nine-digit key gains the suffix '0'.
		/// </summary>
		public string knpplus
		{
			get
			{
				return $"{Code,9}{Plus,1}";
			}
			set
			{
				_knpplus = value;
			}
		}

		/// <summary>
		/// Takes the parsed stored prefix first, then the drug master code, then the material code,
		/// and otherwise 0.
		/// </summary>
		public int Code
		{
			get
			{
				if (!string.IsNullOrEmpty(_knpplus) && _knpplus.Length >= 9 && int.TryParse(_knpplus.Substring(0, 9), out var result))
				{
					return result;
				}
				if (_master != null)
				{
					return _master.医薬品コード;
				}
				if (_kizai_master != null)
				{
					return _kizai_master.特定器材コード;
				}
				return 0;
			}
		}

		public char Plus
		{
			get
			{
				if (!string.IsNullOrEmpty(_knpplus) && _knpplus.Length >= 10)
				{
					return _knpplus[9];
				}
				// Every path returns '0', but GetValue may attach a drug master as a side effect.
				return GetValue((C医薬品マスター m) => '0', (C特定器材マスター k) => '0', () => '0');
			}
		}

		public string manyvol
		{
			get
			{
				return GetValue((C医薬品マスター m) => m.薬価基準コード.ToString(), (C特定器材マスター k) => "", () => _manyvol);
			}
			set
			{
				_manyvol = value;
			}
		}

		public string yakname
		{
			get
			{
				// StrConv with Narrow and locale 1041 converts full-width characters to
				// half-width. For a drug whose converted name exceeds the column length, a
				// non-empty stored name wins; otherwise the name is cut to MaxLength.
				return GetValue((C医薬品マスター m) => Microsoft.VisualBasic.Strings.StrConv(m.漢字名称, Microsoft.VisualBasic.VbStrConv.Narrow, 1041) switch
				{
					string s when s.Length <= _stmphy.yaknameColumn.MaxLength => s,
					string s when !string.IsNullOrEmpty(_yakname) => _yakname,
					{ } s => s.Substring(0, _stmphy.yaknameColumn.MaxLength)
				}, (C特定器材マスター k) => Microsoft.VisualBasic.Strings.StrConv(k.漢字名称, Microsoft.VisualBasic.VbStrConv.Narrow, 1041) switch
				{
					string s when s.Length <= _stmphy.yaknameColumn.MaxLength => s,
					{ } s => s.Substring(0, _stmphy.yaknameColumn.MaxLength)
				}, () => _yakname);
			}
			set
			{
				_yakname = value;
			}
		}

		public string ippanname
		{
			get
			{
				// Looks up the drug master by the current key as of today and prefers its 一般名 名称,
				// then the material's 漢字名称, and otherwise returns "".
				C医薬品マスター c医薬品マスター = C医薬品マスター.FromKnpplus(knpplus, DateTime.Today);
				I一般名処方マスタ 一般名 = c医薬品マスター?.一般名;
				if (一般名 != null)
				{
					return 一般名.名称;
				}
				C特定器材マスター c特定器材マスター = C特定器材マスター.FromKnpplus(knpplus);
				if (c特定器材マスター != null)
				{
					return c特定器材マスター.漢字名称;
				}
				return "";
			}
		}

		public double yakcost
		{
			get
			{
				return GetYakcost(DateTime.Today);
			}
			set
			{
				_yakcost = value;
			}
		}

		/// <summary>
		/// Looks up the drug master by key for the given date rather than using the cached one. A
		/// material price of 12.5 with yakrate 4 gives 50.0. The stored _yakcost applies only when
		/// neither master is found.
		/// </summary>
		public double GetYakcost(DateTime 調剤日)
		{
			C医薬品マスター c医薬品マスター = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
			if (c医薬品マスター != null)
			{
				return Convert.ToDouble(c医薬品マスター.Get金額(調剤日) * (decimal)yakrate);
			}
			if (_kizai_master != null)
			{
				return Convert.ToDouble(_kizai_master.新又は現金額 * (decimal)yakrate);
			}
			return _yakcost;
		}

		public int yakrate
		{
			get
			{
				return _yakrate;
			}
			set
			{
				_yakrate = value;
			}
		}

		public int yakrule
		{
			get
			{
				return GetValue((C医薬品マスター m) => YakruleFrom麻毒覚向(m.麻薬_毒薬_覚せい剤原料_向精神薬), (C特定器材マスター k) => 0, () => _yakrule);
			}
			set
			{
				_yakrule = value;
			}
		}

		/// <summary>
		/// For one specific 変更年月日 combined with the 第3種向精神薬 class, dispensing dates before that day
		/// map to 0.
		/// </summary>
		public int GetYakrule(DateTime 調剤日)
		{
			C医薬品マスター c医薬品マスター = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
			if (c医薬品マスター != null)
			{
				if (c医薬品マスター.変更年月日 == new DateTime(2016, 10, 14) && c医薬品マスター.麻薬_毒薬_覚せい剤原料_向精神薬 == Enums.麻毒覚向コード.第3種向精神薬 && 調剤日 < new DateTime(2016, 10, 14))
				{
					return YakruleFrom麻毒覚向(Enums.麻毒覚向コード.非);
				}
				return YakruleFrom麻毒覚向(c医薬品マスター.麻薬_毒薬_覚せい剤原料_向精神薬);
			}
			if (_kizai_master != null)
			{
				return 0;
			}
			return _yakrule;
		}

		/// <summary>
		/// Codes outside the five listed fall back to the stored _yakrule. Get麻毒覚向 maps in the
		/// opposite direction.
		/// </summary>
		private int YakruleFrom麻毒覚向(Enums.麻毒覚向コード code)
		{
			return code switch
			{
				Enums.麻毒覚向コード.非 => 0,
				Enums.麻毒覚向コード.毒 => 1,
				Enums.麻毒覚向コード.覚 => 4,
				Enums.麻毒覚向コード.向 => 3,
				Enums.麻毒覚向コード.第3種向精神薬 => 2,
				_ => _yakrule,
			};
		}

		public int yakflag
		{
			get
			{
				return GetYakflag(DateTime.Today);
			}
			set
			{
				_yakflag = value;
			}
		}

		public int GetYakflag(DateTime 調剤日)
		{
			return GetYakflag(Util.Get改定(調剤日));
		}

		/// <summary>
		/// Returns the master's 後発品 for the given revision, 0 for materials, and otherwise the
		/// stored flag.
		/// </summary>
		public int GetYakflag(Enums.改定 改定)
		{
			C医薬品マスター c医薬品マスター = C医薬品マスター.FromKnpplus(knpplus, 改定);
			if (c医薬品マスター != null)
			{
				return c医薬品マスター.後発品;
			}
			if (_kizai_master != null)
			{
				return 0;
			}
			return _yakflag;
		}

		public string yakunit
		{
			get
			{
				// Uses the abbreviation for the master's 単位_コード and falls back to the stored unit
				// when that is empty. For materials an empty fallback becomes "" instead of null.
				return GetValue((C医薬品マスター m) => (C医薬品.Get数量単位略称(m.単位_コード)?.ToString() is string s && !string.IsNullOrEmpty(s)) ? s : _yakunit, (C特定器材マスター k) => (C医薬品.Get数量単位略称(k.単位_コード)?.ToString() is string s && !string.IsNullOrEmpty(s)) ? s : (string.IsNullOrEmpty(_yakunit) ? "" : _yakunit), () => _yakunit);
			}
			set
			{
				_yakunit = value;
			}
		}

		public int sidcode { get; set; }

		public int itacode { get; set; }

		public string image_path { get; set; }

		/// <summary>
		/// Returns "HS" only for a key whose tenth character is '1' and that does not start with
		/// '7'.
		/// </summary>
		public string HS
		{
			get
			{
				if (knpplus == null || knpplus.Length < 10)
				{
					return "";
				}
				if (knpplus.StartsWith("7"))
				{
					return "";
				}
				if (knpplus.Substring(9, 1) == "1")
				{
					return "HS";
				}
				return "";
			}
		}

		public YAKMASItem()
		{
		}

		public YAKMASItem(C医薬品マスター master)
		{
			_master = master;
		}

		public YAKMASItem(C特定器材マスター kizai_master)
		{
			_kizai_master = kizai_master;
		}

		/// <summary>
		/// Each setter only stores its field. Save then writes whatever the getters resolve, so for
		/// an item with an attached master the master's values are saved.
		/// </summary>
		internal void Update自費医薬品(string manyvol, string yakname, decimal yakcost, int yakrate, string yakunit)
		{
			this.manyvol = manyvol;
			this.yakname = yakname;
			this.yakcost = decimal.ToDouble(yakcost);
			this.yakrate = yakrate;
			this.yakunit = yakunit;
			Save();
		}

		internal void Update特定器材(string 名称, string 単位, string imagePath)
		{
			yakname = 名称;
			yakunit = 単位;
			image_path = imagePath;
			Save();
		}

		/// <summary>
		/// Updates the sub row matched by the rebuilt knpplus, so the key must not change between
		/// loading and saving.
		/// </summary>
		private void Save()
		{
			using OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString);
			using OleDbCommand command = new OleDbCommand(YAKMASList.GetUpdateSubSQL("knpplus"), connection);
			connection.Open();
			PropertyInfo[] properties = typeof(YAKMASItem).GetProperties();
			foreach (PropertyInfo property in properties)
			{
				if (property.CanWrite && !(property.Name == "knpplus"))
				{
					object value = property.GetValue(this, null);
					if (value != null)
					{
						command.Parameters.AddWithValue("@" + property.Name, value);
					}
					else
					{
						command.Parameters.AddWithValue("@" + property.Name, DBNull.Value);
					}
				}
			}
			// Added last so its position matches the trailing where-clause placeholder.
			command.Parameters.AddWithValue("@knpplus", knpplus);
			command.ExecuteNonQuery();
		}

		public DateTime 経過措置年月日又は商品名医薬品コード使用期限
		{
			get
			{
				// With no master, a key starting with '6' gives MinValue and any other key gives
				// MaxValue.
				return GetValue((C医薬品マスター m) => Get期限(m), (C特定器材マスター k) => DateTime.MaxValue, () => knpplus.StartsWith("6") ? DateTime.MinValue : DateTime.MaxValue);
			}
		}

		private DateTime Get期限(C医薬品マスター m)
		{
			// Picks the newest revision that has drug changes and is already in effect. First
			// throws if there is none.
			Enums.改定 改定 = (from x in Enum.GetValues(typeof(Enums.改定)).OfType<Enums.改定>()
							 where x.has医薬品改定() && x.Get改定日() <= DateTime.Today
							 orderby x descending
							 select x into k
							 select k).First();
			// A master from an older revision with no expiry set is treated as expiring the day
			// before the current revision, so a revision dated on the first of a month gives the
			// last day of the previous month.
			if (m.改定 < 改定 && m.経過措置年月日又は商品名医薬品コード使用期限 == DateTime.MaxValue)
			{
				return 改定.Get改定日().AddDays(-1.0);
			}
			return m.経過措置年月日又は商品名医薬品コード使用期限;
		}

		public int 医薬品コード
		{
			get
			{
				return GetValue((C医薬品マスター m) => m.医薬品コード, (C特定器材マスター k) => k.特定器材コード, delegate
				{
					int result = 0;
					if (_knpplus != null)
					{
						int.TryParse(_knpplus.Substring(0, 9), out result);
					}
					return result;
				});
			}
		}

		public string SSE
		{
			get
			{
				// Matches the guidance master by manyvol with -1 as the first argument. A missing
				// master or a null ＳＳＥ gives "".
				C指導文マスター c指導文マスター = C指導文マスター.From薬価基準コード(-1, manyvol);
				if (c指導文マスター == null)
				{
					return "";
				}
				if (c指導文マスター.ＳＳＥ == null)
				{
					return "";
				}
				return c指導文マスター.ＳＳＥ.Trim();
			}
		}

		/// <summary>
		/// When nothing is attached, looks up a drug master for today from the stored key and
		/// caches it, so later changes to knpplus do not resolve it again. A failed lookup stays
		/// null and is retried on the next call. An attached material master takes precedence over
		/// a drug master.
		/// </summary>
		private T GetValue<T>(Func<C医薬品マスター, T> func, Func<C特定器材マスター, T> kizaiFunc, Func<T> defaultValue)
		{
			if (_master == null && _kizai_master == null)
			{
				_master = C医薬品マスター.FromKnpplus(_knpplus, DateTime.Today);
				if (_master == null && _kizai_master == null)
				{
					return defaultValue();
				}
			}
			if (_kizai_master != null)
			{
				return kizaiFunc(_kizai_master);
			}
			return func(_master);
		}

		internal Enums.麻毒覚向コード Get麻毒覚向()
		{
			return yakrule switch
			{
				1 => Enums.麻毒覚向コード.毒,
				2 => Enums.麻毒覚向コード.第3種向精神薬,
				3 => Enums.麻毒覚向コード.向,
				4 => Enums.麻毒覚向コード.覚,
				_ => Enums.麻毒覚向コード.非,
			};
		}
	}
}
