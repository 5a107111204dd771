/*
 * Loads one list per subclass from the master database and one from the sub database on a
 * background thread, then answers lookups from the sub list before the master. Static state is
 * kept per closed generic type, so each subclass has its own pair of lists and its own wait
 * handle. The Master and Sub getters start the load on first access and block until it ends.
 * Queries are built from the item type's writable properties, and result columns are mapped back
 * to those properties by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace RPPMAN.Models {
	/// <summary>
	/// ImplT is the subclass itself, so the static fields are separate for each subclass, and new()
	/// lets the loader create both lists and every row.
	/// </summary>
	public abstract class MasterAndSubList<ImplT, ItemT> : BindingList<ItemT>
	where ImplT : MasterAndSubList<ImplT, ItemT>, new()
	where ItemT : new() {
		private static ImplT m_master;
		private static ImplT m_sub;
		private static EventWaitHandle m_wait;

		internal abstract String MasterTableName { get; }
		internal abstract String SubTableName { get; }

		public enum Types { Master, Sub }

		public static ImplT Master {
			get {
				WaitLoading();
				return m_master;
			}
		}

		public static ImplT Sub {
			get {
				WaitLoading();
				return m_sub;
			}
		}


		internal static void StartLoading() {
			// A non-null handle means a load is in progress; it is cleared once the load ends.
			if (m_wait != null)
				return;

			m_wait = new EventWaitHandle(false, EventResetMode.ManualReset);

			var thread = new Thread(() => {
				try {
					m_master = new ImplT();
					m_master.Load(Properties.Settings.Default.ReceptMasterConnectionString, MasterAndSubList<ImplT, ItemT>.Types.Master);

					m_sub = new ImplT();
					m_sub.Load(Properties.Settings.Default.ReceptConnectionString, MasterAndSubList<ImplT, ItemT>.Types.Sub);
				} catch (Exception) {
					// A failed load leaves nothing loaded, so the next access loads again.
					Reset();
				} finally {
					m_wait.Set();
					m_wait = null;
				}
			});
			thread.Start();
		}

		private static void WaitLoading() {
			// m_master is assigned before its rows load, so during a load this skips StartLoading
			// and only waits on the handle.
			if (m_master == null) {
				StartLoading();
			}

			m_wait?.WaitOne();
		}

		protected static void Reset() {
			m_master = default(ImplT);
			m_sub = default(ImplT);
		}


		internal static IEnumerable<ItemT> FindAllItem(Func<ItemT, bool> cond) {
			// A single sub match hides every master match, and the returned sequence is a lazy
			// query over Sub.
			IEnumerable<ItemT> result = Sub.Where(cond);
			if (result.Any())
				return result;

			return Master.Where(cond);
		}

		internal static ItemT FindItem(Func<ItemT, bool> cond) {
			ItemT result = Sub.FirstOrDefault(cond);
			if (result != null)
				return result;

			return Master.FirstOrDefault(cond);
		}



		private String GetSQL(Types type) {
			// For INTACTItem on the sub table this builds "select code, actid, id, item3, item4,
			// item5, item6, item7 from INTSUB", with properties in reflection order.
			var builder = new StringBuilder();
			builder.Append("select ");

			var first = true;
			foreach (var prop in typeof(ItemT).GetProperties()) {
				if (!prop.CanWrite)
					continue;

				// Master reads get NULL in place of image_path so that the column count still
				// lines up with the property positions LoadItem expects.
				if (type == Types.Master && prop.Name == "image_path") {
					builder.Append(", NULL");
					continue;
				}

				if (first) {
					first = false;
				} else {
					builder.Append(", ");
				}
				builder.Append(prop.Name);
			}

			builder.Append(" from ");

			switch (type) {
			case Types.Master:
				builder.Append(this.MasterTableName);
				break;
			case Types.Sub:
				builder.Append(this.SubTableName);
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(type));
			}

			return builder.ToString();
		}


		protected virtual void Load(String connection_string, Types type) {
			Load(connection_string, type, (item) => { this.Add(item); });
		}

		protected void Load(String connection_string, Types type, Action<ItemT> action) {
			using (var connection = new OleDbConnection(connection_string)) {
				using (OleDbCommand command = new OleDbCommand(this.GetSQL(type), connection)) {
					connection.Open();
					using (OleDbDataReader reader = command.ExecuteReader()) {
						while (reader.Read()) {
							ItemT item = LoadItem(reader);
							action(item);
						}
					}
				}
			}
		}

		private static ItemT LoadItem(OleDbDataReader reader) {
			var item = new ItemT();

			var index = 0;
			foreach (var prop in typeof(ItemT).GetProperties()) {
				if (!prop.CanWrite)
					continue;

				// A database null leaves the property at its default, and index advances for every
				// writable property to match the column order from GetSQL.
				if (!reader.IsDBNull(index)) {
					prop.SetValue(item, reader.GetValue(index));
				}

				++index;
			}

			return item;
		}
	}


}
