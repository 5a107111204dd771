/*
 * One-off schema and data migrations of the Access database. Each class's Up changes tables
 * through the base class's Execute, or through a typed ZAIMAS table adapter given m_conn; Down
 * undoes the change where it can. Longer steps report a ProgressInfo to m_progress. CreateKouMode
 * and CreateYakSub20 return at once when their table already exists. AddPersonDataToRPPSTMHIST
 * stops when adding its columns fails.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using RPPMAN.Properties;
using RPPMAN.ViewModels;

namespace RPPMAN
{
	/// <summary>
	/// Copies patient data into each history row: it adds new columns named as in PATMAS, then
	/// fills them from the PATMAS row with the same patcod.
	/// </summary>
	class AddPersonDataToRPPSTMHIST : OldMigration
	{
		internal override void Up()
		{
			// Only the column changes are inside the try. An OleDbException at any of them ends Up
			// before the copy, and any columns added before the failing statement stay.
			try
			{
				// RPPSTMHISTにpatmasの全データを追加したくなったので作成。
				var personCols = new[]
				{
					"patank varchar(20)",
					"patknj varchar(30)",
					"patbdy varchar(9)",
					"patsex varchar(1)",
					"pattel varchar(12)",
					"patad1 varchar(32)",
					"patad2 varchar(32)",
					"kennum varchar(8)",
					"knpnam varchar(10)",
					"ntenum varchar(35)",
					"ntekbn varchar(1)",
					"payrte1 short",
					"payrte2 short",
					"ctynum varchar(8)",
					"oldnum varchar(7)",
					"pbcpy1 varchar(8)",
					"pbcrv1 varchar(7)",
					"pbcbab varchar(29)",
					"limday varchar(50)",
					"mfkchk varchar(1)",
					"inflev varchar(1)",
					"ropayrte varchar(2)",
					"skpayrte varchar(2)",
					"grpcod varchar(3)",
					"papcod varchar(2)",
					"patgrp varchar(4)",
				};
				// Each entry is "name type" and becomes its own ALTER TABLE ADD COLUMN statement,
				// run in array order.
				foreach (var col in personCols)
				{
					Execute("ALTER TABLE RPPSTMHIST ADD COLUMN " + col);
				}
				// Widens the existing info column to 32 characters.
				Execute("ALTER TABLE RPPSTMHIST ALTER COLUMN info varchar(32)");
			}
			catch (OleDbException err)
			{ 
				Logger.Debug(err);
				return;  // すでに存在する場合は終了
			}
			// Reported once, before the single UPDATE runs.
			m_progress.Report(new ProgressInfo("過去の処方に患者データを追加", 0, 1));
			// The inner join is on patcod, so a history row whose patcod has no PATMAS row keeps
			// its new columns unset. Every column in personCols is set here, so a column added to
			// that array must also be added to this SET list.
			Execute(@"
				UPDATE RPPSTMHIST
					INNER JOIN PATMAS ON PATMAS.patcod = RPPSTMHIST.patcod
					SET RPPSTMHIST.patank = PATMAS.patank,
						RPPSTMHIST.patknj = PATMAS.patknj,
						RPPSTMHIST.patbdy = PATMAS.patbdy,
						RPPSTMHIST.patsex = PATMAS.patsex,
						RPPSTMHIST.pattel = PATMAS.pattel,
						RPPSTMHIST.patad1 = PATMAS.patad1,
						RPPSTMHIST.patad2 = PATMAS.patad2,
						RPPSTMHIST.kennum = PATMAS.kennum,
						RPPSTMHIST.knpnam = PATMAS.knpnam,
						RPPSTMHIST.ntenum = PATMAS.ntenum,
						RPPSTMHIST.ntekbn = PATMAS.ntekbn,
						RPPSTMHIST.payrte1 = PATMAS.payrte1,
						RPPSTMHIST.payrte2 = PATMAS.payrte2,
						RPPSTMHIST.ctynum = PATMAS.ctynum,
						RPPSTMHIST.oldnum = PATMAS.oldnum,
						RPPSTMHIST.pbcpy1 = PATMAS.pbcpy1,
						RPPSTMHIST.pbcrv1 = PATMAS.pbcrv1,
						RPPSTMHIST.pbcbab = PATMAS.pbcbab,
						RPPSTMHIST.limday = PATMAS.limday,
						RPPSTMHIST.mfkchk = PATMAS.mfkchk,
						RPPSTMHIST.inflev = PATMAS.inflev,
						RPPSTMHIST.ropayrte = PATMAS.ropayrte,
						RPPSTMHIST.skpayrte = PATMAS.skpayrte,
						RPPSTMHIST.grpcod = PATMAS.grpcod,
						RPPSTMHIST.papcod = PATMAS.papcod,
						RPPSTMHIST.patgrp = PATMAS.patgrp
			");
		}

		internal override void Down()
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// A table holding one flag per month; year_month is the primary key, so there is one row per
	/// year_month value.
	/// </summary>
	class CreateKouMode : OldMigration
	{
		internal override void Up()
		{
			// Returns when KOUMODE exists, so running Up again changes nothing.
			if (IsTableExist("KOUMODE"))
				return;
			Execute(@"
				CREATE TABLE KOUMODE (
					year_month DATETIME NOT NULL,
					enabled YESNO NOT NULL,
					PRIMARY KEY (year_month)
				)
			");
		}

		internal override void Down()
		{
			Execute("DROP TABLE KOUMODE");
		}
	}

	/// <summary>
	/// Creates YAKSUB20 and fills it with the YAKMAS rows of the recept master database whose
	/// knpplus appears in this database's YAKSUB.
	/// </summary>
	class CreateYakSub20 : OldMigration
	{
		internal override void Up()
		{
			// When YAKSUB20 already exists, no row is copied, so a second run does not insert
			// knpplus values that are already in its primary key.
			if (IsTableExist("YAKSUB20")) return;

			Execute(@"
				CREATE TABLE YAKSUB20 (
					knpplus varchar(50),
					manyvol varchar(50),
					yakname varchar(255),
					yakcost double,
					yakrate integer,
					yakrule integer,
					yakflag integer,
					yakunit varchar(20),
					sidcode integer,
					itacode integer,
					PRIMARY KEY (knpplus)
				)
			");

			// All of YAKSUB is read first, through m_conn, so its row count is known before the
			// progress is first reported.
			var table = new DataTable();
			using (var adapter = new OleDbDataAdapter("select * from YAKSUB", m_conn))
			{
				adapter.Fill(table);
			}
			var progress = new ProgressInfo("新薬価マスターのコピー中(YAKMAS→YAKSUB20)", 0, table.Rows.Count);
			m_progress.Report(progress);

			// The master database is reached through a separate connection, opened once and used
			// for every lookup in the loop.
			using (var conn = new OleDbConnection(Settings.Default.ReceptMasterConnectionString))
			{
				conn.Open();
				foreach (DataRow row in table.Rows)
				{
					var yak = new DataTable();
					// One query is run per YAKSUB row, with that row's knpplus as the single
					// positional parameter.
					using (var command = new OleDbCommand("select * from YAKMAS where knpplus = ?", conn))
					{
						command.Parameters.AddWithValue("?", row["knpplus"]);
						using (var adapter = new OleDbDataAdapter(command))
						{
							adapter.Fill(yak);
						}
					}
					// A YAKSUB knpplus with no YAKMAS row adds nothing; when several rows match,
					// only the first is copied.
					if (yak.Rows.Count > 0)
					{
						var y = yak.Rows[0];
						// The insert has no column list, so the values must stay in the same order
						// as the CREATE TABLE columns above. Values are passed as positional
						// parameters; text values as their text, so a null one is stored as ''.
						Execute("insert into YAKSUB20 values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", new object[] { y["knpplus"].ToString(), y["manyvol"].ToString(), y["yakname"].ToString(), y["yakcost"], y["yakrate"], y["yakrule"], y["yakflag"], y["yakunit"].ToString(), y["sidcode"], y["itacode"] });
					}
					// Counted for every YAKSUB row, matched or not, so Value reaches the row count
					// given to ProgressInfo.
					progress.Value++;
					m_progress.Report(progress);
				}
			}
		}

		internal override void Down()
		{
			Execute("DROP TABLE YAKSUB20");
		}
	}

	/// <summary>
	/// Adds a split column to RPPSTMHIST and sets it to 0 on the existing rows.
	/// </summary>
	class AddSplitToRPPSTMHIST : OldMigration
	{
		internal override void Up()
		{
			// 分割調剤データの追加
			m_progress.Report(new ProgressInfo("分割調剤データ列を追加", 0, 1));

			Execute("ALTER TABLE RPPSTMHIST ADD COLUMN split integer");
			Execute("UPDATE RPPSTMHIST SET split = @", 0);
		}

		internal override void Down()
		{
			Execute("ALTER TABLE RPPSTMHIST DROP COLUMN split");
		}
	}

	/// <summary>
	/// Stores comment lines keyed by id and stmcode; the table has no primary key, so a pair may
	/// appear more than once.
	/// </summary>
	class CreateRPPSTMTEKIYOU : OldMigration
	{
		internal override void Up()
		{
			Execute(@"
				CREATE TABLE RPPSTMTEKIYOU (
					id integer not null,
					stmcode integer not null,
					comment varchar(255) not null
				);
			");
		}

		internal override void Down()
		{
			Execute("DROP TABLE RPPSTMTEKIYOU");
		}
	}

	/// <summary>
	/// hoken_only is read through 公費除外Flags; 0 sets no bit, so existing lines exclude no public
	/// funding.
	/// </summary>
	class AddHokenOnlyToRPPSTMINFO : OldMigration
	{
		internal override void Up()
		{
			Execute("ALTER TABLE RPPSTMINFO ADD COLUMN hoken_only integer not null");
			Execute("UPDATE RPPSTMINFO SET hoken_only = 0");
		}

		internal override void Down()
		{
			Execute("ALTER TABLE RPPSTMINFO DROP COLUMN hoken_only");
		}
	}

	/// <summary>
	/// Adds the second to fourth public funding columns to both tables, with the same widths as
	/// pbcpy1 and pbcrv1.
	/// </summary>
	class AddKouhi : OldMigration
	{
		private static readonly string[] TABLES = new[]{
			"PATMAS", "RPPSTMHIST"
		};

		internal override void Up()
		{
			foreach (var table in TABLES)
			{
				// i runs from 2 to 4, giving pbcpy2 and pbcrv2 through pbcpy4 and pbcrv4: six
				// columns per table, twelve statements in all.
				for (int i = 2; i <= 4; i++)
				{
					Execute($"ALTER TABLE {table} ADD COLUMN pbcpy{i} varchar(8)");
					Execute($"ALTER TABLE {table} ADD COLUMN pbcrv{i} varchar(7)");
				}
			}
		}

		/// <summary>
		/// Drops the same twelve columns in the same order.
		/// </summary>
		internal override void Down()
		{
			foreach (var table in TABLES)
			{
				for (int i = 2; i <= 4; i++)
				{
					Execute($"ALTER TABLE {table} DROP COLUMN pbcpy{i}");
					Execute($"ALTER TABLE {table} DROP COLUMN pbcrv{i}");
				}
			}
		}
	}

	/// <summary>
	/// Adds a ten-character tokki column to PATMAS and to RPPSTMHIST.
	/// </summary>
	class AddTokki : OldMigration
	{
		private static readonly string[] TABLES = new[] {
			"PATMAS", "RPPSTMHIST"
		};

		internal override void Up()
		{
			foreach (var table in TABLES)
			{
				Execute($"ALTER TABLE {table} ADD COLUMN tokki varchar(10)");
			}
		}

		internal override void Down()
		{
			foreach (var table in TABLES)
			{
				Execute($"ALTER TABLE {table} DROP COLUMN tokki");
			}
		}
	}

	/// <summary>
	/// Replaces the rows of ZAIMAS with the fixed list built below, keeping the old rows in
	/// ZAIMASOLD so that Down can restore them.
	/// </summary>
	class ModifyZAIMAS : OldMigration
	{
		internal override void Up()
		{
			Logger.Debug("ModifyZAIMAS:start");
			// SELECT INTO creates ZAIMASOLD as a copy; it must run before the DELETE, or Down
			// would have nothing to restore.
			Execute("SELECT * INTO ZAIMASOLD FROM ZAIMAS");
			Execute("DELETE FROM ZAIMAS");
			using (var a = new ReceptDataSetTableAdapters.ZAIMASTableAdapter())
			{
				// The adapter is given the migration's connection instead of its own, so the fill
				// and the update reach the database being migrated.
				a.Connection = m_conn;
				var table = new ReceptDataSet.ZAIMASDataTable();
				// After the DELETE the fill loads no rows, so Update sends only the rows Build
				// adds, and sends them as inserts.
				a.Fill(table);
				Build(table);
				a.Update(table);
			}
			Logger.Debug("ModifyZAIMAS:end");
		}

		/// <summary>
		/// Deletes the rows Up wrote, brings back the saved rows and drops the copy.
		/// </summary>
		internal override void Down()
		{
			Execute("DELETE FROM ZAIMAS");
			Execute("INSERT INTO ZAIMAS SELECT * FROM ZAIMASOLD");
			Execute("DROP TABLE ZAIMASOLD");
		}

		/// <summary>
		/// Rows are added, and so inserted, in call order. The last argument is a 用法コード value on
		/// the timing rows of internal medicine and an empty string on every other row.
		/// </summary>
		private void Build(ReceptDataSet.ZAIMASDataTable table)
		{
			table.AddZAIMASRow(1, 0, "0", "内    服", 2, 1, "", "");
			table.AddZAIMASRow(1, 0, "1", "屯    服", 2, 2, "", "");
			table.AddZAIMASRow(1, 0, "2", "注 射 薬", 2, 3, "", "");
			table.AddZAIMASRow(1, 0, "3", "外    用", 2, 4, "", "");
			table.AddZAIMASRow(1, 0, "4", "内用滴剤", 2, 5, "", "");
			table.AddZAIMASRow(1, 0, "5", "材    料", -1, -1, "", "");
			table.AddZAIMASRow(1, 0, "6", "浸 煎 薬", 2, 1, "", "");
			table.AddZAIMASRow(1, 0, "7", "湯    薬", 2, 1, "", "");
			table.AddZAIMASRow(1, 0, "8", "一包化薬", 2, 1, "", "");
			table.AddZAIMASRow(2, 1, "0", "１日１回", 3, 1, "", "");
			table.AddZAIMASRow(3, 1, "0", "朝食後", -1, -1, "", Enums.用法コード.朝食後内服);
			table.AddZAIMASRow(3, 1, "1", "朝食前", -1, -1, "", Enums.用法コード.朝食前内服);
			table.AddZAIMASRow(3, 1, "2", "昼食後", -1, -1, "", Enums.用法コード.昼食後内服);
			table.AddZAIMASRow(3, 1, "3", "昼食前", -1, -1, "", Enums.用法コード.昼食前内服);
			table.AddZAIMASRow(3, 1, "4", "夕食後", -1, -1, "", Enums.用法コード.夕食後内服);
			table.AddZAIMASRow(3, 1, "5", "夕食前", -1, -1, "", Enums.用法コード.夕食前内服);
			table.AddZAIMASRow(3, 1, "6", "就寝前", -1, -1, "", Enums.用法コード.就寝前内服);
			table.AddZAIMASRow(3, 1, "7", "起床時", -1, -1, "", Enums.用法コード.起床時内服);
			table.AddZAIMASRow(3, 1, "8", "授乳時", -1, -1, "", Enums.用法コード.授乳時内服);
			table.AddZAIMASRow(2, 1, "1", "１日２回", 3, 2, "", "");
			table.AddZAIMASRow(3, 2, "0", "朝昼食後", -1, -1, "", Enums.用法コード.分2朝昼食後30分以内内服);
			table.AddZAIMASRow(3, 2, "1", "朝昼食前", -1, -1, "", Enums.用法コード.分2朝昼食前30分以内内服);
			table.AddZAIMASRow(3, 2, "2", "朝夕食後", -1, -1, "", Enums.用法コード.分2朝夕食後30分以内内服);
			table.AddZAIMASRow(3, 2, "3", "朝夕食前", -1, -1, "", Enums.用法コード.分2朝夕食前30分以内内服);
			table.AddZAIMASRow(3, 2, "4", "昼夕食後", -1, -1, "", Enums.用法コード.分2昼夕食後30分以内内服);
			table.AddZAIMASRow(3, 2, "5", "昼夕食前", -1, -1, "", Enums.用法コード.分2昼夕食前30分以内内服);
			table.AddZAIMASRow(3, 2, "6", "朝食後と就寝前", -1, -1, "", Enums.用法コード.分2朝就寝前内服);
			table.AddZAIMASRow(3, 2, "7", "朝食前と就寝前", -1, -1, "", Enums.用法コード.分2朝食前就寝前内服);
			table.AddZAIMASRow(3, 2, "8", "昼食後と就寝前", -1, -1, "", Enums.用法コード.分2昼就寝前内服);
			table.AddZAIMASRow(3, 2, "9", "昼食前と就寝前", -1, -1, "", Enums.用法コード.分2昼食前就寝前内服);
			table.AddZAIMASRow(3, 2, "A", "夕食後と就寝前", -1, -1, "", Enums.用法コード.分2夕就寝前内服);
			table.AddZAIMASRow(3, 2, "B", "夕食前と就寝前", -1, -1, "", Enums.用法コード.分2夕食前就寝前内服);
			table.AddZAIMASRow(2, 1, "2", "１日３回", 3, 3, "", "");
			table.AddZAIMASRow(3, 3, "0", "毎食後", -1, -1, "", Enums.用法コード.分3食後内服);
			table.AddZAIMASRow(3, 3, "1", "毎食間", -1, -1, "", Enums.用法コード.分3食間内服);
			table.AddZAIMASRow(3, 3, "2", "毎食前", -1, -1, "", Enums.用法コード.分3食前内服);
			table.AddZAIMASRow(3, 3, "3", "朝昼食後と就寝前", -1, -1, "", Enums.用法コード.分3朝昼就寝前内服);
			table.AddZAIMASRow(3, 3, "4", "朝昼食前と就寝前", -1, -1, "", Enums.用法コード.分3朝昼食前就寝前内服);
			table.AddZAIMASRow(3, 3, "5", "朝夕食後と就寝前", -1, -1, "", Enums.用法コード.分3朝夕就寝前内服);
			table.AddZAIMASRow(3, 3, "6", "朝夕食前と就寝前", -1, -1, "", Enums.用法コード.分3朝夕食前就寝前内服);
			table.AddZAIMASRow(3, 3, "7", "昼夕食後と就寝前", -1, -1, "", Enums.用法コード.分3昼夕就寝前内服);
			table.AddZAIMASRow(3, 3, "8", "昼夕食前と就寝前", -1, -1, "", Enums.用法コード.分3昼夕食前就寝前内服);
			table.AddZAIMASRow(2, 1, "3", "１日４回", 3, 4, "", "");
			table.AddZAIMASRow(3, 4, "0", "毎食後と就寝前", -1, -1, "", Enums.用法コード.分4食後就寝前内服);
			table.AddZAIMASRow(3, 4, "1", "毎食前と就寝前", -1, -1, "", Enums.用法コード.分4食前就寝前内服);
			table.AddZAIMASRow(2, 1, "4", "時間毎", 3, 5, "", "");
			table.AddZAIMASRow(3, 5, "0", "１時間毎", -1, -1, "", Enums.用法コード.内服1時間毎);
			table.AddZAIMASRow(3, 5, "1", "２時間毎", -1, -1, "", Enums.用法コード.内服2時間毎);
			table.AddZAIMASRow(3, 5, "2", "３時間毎", -1, -1, "", Enums.用法コード.内服3時間毎);
			table.AddZAIMASRow(3, 5, "3", "４時間毎", -1, -1, "", Enums.用法コード.内服4時間毎);
			table.AddZAIMASRow(3, 5, "4", "５時間毎", -1, -1, "", Enums.用法コード.内服5時間毎);
			table.AddZAIMASRow(3, 5, "5", "６時間毎", -1, -1, "", Enums.用法コード.内服6時間毎);
			table.AddZAIMASRow(3, 5, "6", "７時間毎", -1, -1, "", Enums.用法コード.内服7時間毎);
			table.AddZAIMASRow(3, 5, "7", "８時間毎", -1, -1, "", Enums.用法コード.内服8時間毎);
			table.AddZAIMASRow(3, 5, "8", "９時間毎", -1, -1, "", Enums.用法コード.内服9時間毎);
			table.AddZAIMASRow(3, 5, "9", "１０時間毎", -1, -1, "", Enums.用法コード.内服10時間毎);
			table.AddZAIMASRow(3, 5, "A", "１１時間毎", -1, -1, "", Enums.用法コード.内服11時間毎);
			table.AddZAIMASRow(3, 5, "B", "１２時間毎", -1, -1, "", Enums.用法コード.内服12時間毎);
			table.AddZAIMASRow(3, 5, "C", "２４時間毎", -1, -1, "", Enums.用法コード.内服24時間毎);
			table.AddZAIMASRow(2, 1, "5", "その他", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "0", "疼痛時使用", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "1", "便秘時使用", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "2", "高熱時使用", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "3", "不眠時使用", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "4", "不安時使用", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "5", "発作時", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "6", "38.5度以上", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "7", "その他", -1, -1, "", "");
			table.AddZAIMASRow(2, 3, "0", "その他", -1, -1, "", "");
			table.AddZAIMASRow(2, 4, "0", "１日１回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "1", "１日２回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "2", "１日３回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "3", "１日４回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "4", "１日５回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "5", "１日６回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "6", "２日１回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "7", "３日１回", 3, 6, "", "");
			table.AddZAIMASRow(2, 4, "8", "その他", 3, 6, "", "");
			table.AddZAIMASRow(3, 6, "0", "点    眼", 4, 1, "", "");
			table.AddZAIMASRow(4, 1, "0", "両目点眼", -1, -1, "", "");
			table.AddZAIMASRow(4, 1, "1", "右目点眼", -1, -1, "", "");
			table.AddZAIMASRow(4, 1, "2", "左目点眼", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "1", "点    耳", 4, 2, "", "");
			table.AddZAIMASRow(4, 2, "0", "両耳点耳", -1, -1, "", "");
			table.AddZAIMASRow(4, 2, "1", "右耳点耳", -1, -1, "", "");
			table.AddZAIMASRow(4, 2, "2", "左耳点耳", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "2", "点    鼻", 4, 3, "", "");
			table.AddZAIMASRow(4, 3, "0", "両鼻点鼻", -1, -1, "", "");
			table.AddZAIMASRow(4, 3, "1", "右鼻点鼻", -1, -1, "", "");
			table.AddZAIMASRow(4, 3, "2", "左鼻点鼻", -1, -1, "", "");
			table.AddZAIMASRow(4, 3, "3", "鼻腔内噴霧", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "3", "患部処置", 4, 4, "", "");
			table.AddZAIMASRow(4, 4, "0", "患部塗擦", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "1", "患部貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "2", "患部塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "3", "混合患部塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "4", "患部に湿布", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "5", "浣  腸", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "6", "膀胱洗浄", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "4", "坐    薬", 4, 5, "", "");
			table.AddZAIMASRow(4, 5, "0", "坐薬肛門", -1, -1, "", "");
			table.AddZAIMASRow(4, 5, "1", "坐 薬 腟", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "5", "う が い", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "6", "吸    入", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "7", "患部貼付", 4, 6, "", "");
			table.AddZAIMASRow(4, 6, "0", "腰に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "1", "顔に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "2", "首に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "3", "肩に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "4", "背に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "5", "胸に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "6", "腹部貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "7", "手に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "8", "足に貼付", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "9", "膝に貼付", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "8", "口の中でなめる", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "9", "患部塗布", 4, 7, "", "");
			table.AddZAIMASRow(4, 7, "0", "頭に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "1", "顔に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "2", "首に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "3", "肩に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "4", "背に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "5", "腰に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "6", "体部に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "7", "手に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "8", "足に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "9", "膝に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "A", "唇に塗布", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "B", "目の回りに塗布", -1, -1, "", "");
			table.AddZAIMASRow(2, 5, "0", "１日１回", 3, 7, "", "");
			table.AddZAIMASRow(2, 5, "1", "１日２回", 3, 7, "", "");
			table.AddZAIMASRow(2, 5, "2", "１日３回", 3, 7, "", "");
			table.AddZAIMASRow(3, 7, "0", "１回５滴", -1, -1, "", "");
			table.AddZAIMASRow(3, 7, "1", "１回10滴", -1, -1, "", "");
			table.AddZAIMASRow(3, 7, "2", "１回15滴", -1, -1, "", "");
			table.AddZAIMASRow(3, 7, "3", "１回20滴", -1, -1, "", "");
			table.AddZAIMASRow(3, 7, "4", "１回30-40滴", -1, -1, "", "");
		}
	}

	/// <summary>
	/// Sets inflev to '3' on every patient row and every history row.
	/// </summary>
	class UpdateInflev : OldMigration
	{
		internal override void Up()
		{
			Execute("UPDATE PATMAS SET inflev = '3'");
			Execute("UPDATE RPPSTMHIST SET inflev = '3'");
		}

		/// <summary>
		/// Down leaves the column as it is, so the earlier values are not brought back.
		/// </summary>
		internal override void Down()
		{
		}
	}

	/// <summary>
	/// Appends one row with "-1" as its third value for each group listed in Build; the rows
	/// already in ZAIMAS are left as they are.
	/// </summary>
	class AddZAIMASSelectionLabel : OldMigration
	{
		internal override void Up()
		{
			using (var a = new ReceptDataSetTableAdapters.ZAIMASTableAdapter())
			{
				a.Connection = m_conn;
				var table = new ReceptDataSet.ZAIMASDataTable();
				// The fill loads the existing rows as Unchanged, so Update inserts only the rows
				// Build adds.
				a.Fill(table);
				Build(table);
				a.Update(table);
			}
		}

		internal override void Down()
		{
			throw new NotImplementedException();
		}

		private void Build(ReceptDataSet.ZAIMASDataTable table)
		{
			table.AddZAIMASRow(2, 1, "-1", "内服回数", -1, -1, "", "");
			table.AddZAIMASRow(2, 2, "-1", "屯服回数", -1, -1, "", "");
			table.AddZAIMASRow(2, 3, "-1", "注射回数", -1, -1, "", "");
			table.AddZAIMASRow(2, 4, "-1", "外用回数", -1, -1, "", "");
			table.AddZAIMASRow(2, 5, "-1", "内用滴剤回数", -1, -1, "", "");
			table.AddZAIMASRow(3, 1, "-1", "内服1日1回", -1, -1, "", "");
			table.AddZAIMASRow(3, 2, "-1", "内服1日2回", -1, -1, "", "");
			table.AddZAIMASRow(3, 3, "-1", "内服1日3回", -1, -1, "", "");
			table.AddZAIMASRow(3, 4, "-1", "内服1日4回", -1, -1, "", "");
			table.AddZAIMASRow(3, 5, "-1", "内服時間毎", -1, -1, "", "");
			table.AddZAIMASRow(3, 6, "-1", "外用使用法", -1, -1, "", "");
			table.AddZAIMASRow(3, 7, "-1", "内用滴剤使用法", -1, -1, "", "");
			table.AddZAIMASRow(4, 1, "-1", "点眼部位", -1, -1, "", "");
			table.AddZAIMASRow(4, 2, "-1", "点耳部位", -1, -1, "", "");
			table.AddZAIMASRow(4, 3, "-1", "点鼻部位", -1, -1, "", "");
			table.AddZAIMASRow(4, 4, "-1", "処置種類", -1, -1, "", "");
			table.AddZAIMASRow(4, 5, "-1", "座薬種類", -1, -1, "", "");
			table.AddZAIMASRow(4, 6, "-1", "貼付部位", -1, -1, "", "");
			table.AddZAIMASRow(4, 7, "-1", "塗布部位", -1, -1, "", "");
		}
	}

	/// <summary>
	/// Adds join_prev to RPPSTMINFO and sets it to 0 on the existing rows; RPPSTMINFORowForEdit
	/// reads and writes this column as 剤判定Types on the 処方.
	/// </summary>
	class AddJoinPrevToRPPSTMINFO : OldMigration
	{
		internal override void Up()
		{
			Execute("ALTER TABLE RPPSTMINFO ADD COLUMN join_prev integer not null");
			Execute("UPDATE RPPSTMINFO SET join_prev = 0");
		}

		internal override void Down()
		{
			Execute("ALTER TABLE RPPSTMINFO DROP COLUMN join_prev");
		}
	}
}
