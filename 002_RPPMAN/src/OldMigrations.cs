/*
 * Upgrades the .mdb database behind the shared connection m_conn each time the application loads,
 * reporting each stage through m_progress. It first applies fixed changes to PRINT rows and
 * ZAIMAS. It then reads rppusecnt: exactly one row counts as a first start, so InsertUserTable
 * creates tables and seeds every PRINT template. A second cnt value that differs from the file's
 * last write time triggers UpdateUserTable. Afterwards it restores the LFB template and PRINTER
 * rows when they are absent, and it rebuilds PRINT with labels through UpdatePrint when the first
 * LFB row has empty PRINT_DATA. TryExecute and the try blocks log failures, so reruns on an
 * already upgraded database keep going.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RPPMAN.ViewModels;

namespace RPPMAN
{
    /// <summary>
    /// Only Up does any work. The helpers are static, so they share state only through m_conn,
    /// m_progress and the database itself.
    /// </summary>
    class OldMigrations: OldMigration
    {
        /// <summary>
        /// The steps run in a fixed order. The one-off PRINT changes come first, then the rppusecnt
        /// checks, which may reseed all of PRINT, and only then are the LFB rows read, so the LFB
        /// checks see the freshly seeded rows. Failures in the first block are logged and do not
        /// stop the load; later steps rely on the helpers' own catches.
        /// </summary>
        internal override void Up()
        {
            // All five statements share one catch, so the first one that throws skips the rest.
            // The ALTER TABLE is last, so when ZAIMAS already has the key on a later start, the
            // UPDATEs above it have still run and only the key error is logged.
            try
            {
                // 2014/02/19（出荷対応）----->
                m_progress.Report(new ProgressInfo("RPPMAN_Load():5"));
                // Only the LFH row whose PRINT_SETTING is 'FILE' changes. An UPDATE that matches
                // no row changes nothing and does not throw, so running it on every start is
                // harmless.
                Execute("UPDATE PRINT SET FONT_SIZE = 8 WHERE REPORT_TYPE = 'LFH' AND PRINT_SETTING = 'FILE'");
                // <-----

                // 2014/03/14開発（ガイド）----->
                Execute("UPDATE PRINT SET SPACE_SIZE = 0 WHERE REPORT_TYPE = 'LFD' AND PRINT_SETTING = 'NAME'");
                // Together with the line above, this leaves SPACE_SIZE 0 on the LFD NAME row and
                // 100 on the LFD FILE row on every start, replacing any value set since.
                Execute("UPDATE PRINT SET SPACE_SIZE = 100 WHERE REPORT_TYPE = 'LFD' AND PRINT_SETTING = 'FILE'");
                // <-----

                // 2014/03/14開発（手帳サイズ変更）----->
                Execute("UPDATE PRINT SET PRINT_DATA = 350 WHERE REPORT_TYPE = 'LFH' AND PRINT_SETTING = 'FILEWIDTH'");
                // The LFH size rows are set to 350 and 485 on each start. These numbers live in
                // PRINT_DATA, not in SPACE_SIZE or FONT_SIZE.
                Execute("UPDATE PRINT SET PRINT_DATA = 485 WHERE REPORT_TYPE = 'LFH' AND PRINT_SETTING = 'FILEHEIGHT'");
                // <-----

                // 2014/03/15開発（主キー設定）----->
                Execute("ALTER TABLE ZAIMAS ADD CONSTRAINT PRIMARY_KEY PRIMARY KEY(ID) ");
                // <-----
            }
            catch (Exception e)
            {
                // The exception is only logged; the load continues with the progress reports and
                // rppusecnt checks below.
                Logger.Debug(e);
            }

            // Two progress steps are reported back to back with no work between them.
            m_progress.Report(new ProgressInfo("RPPMAN_Load():6"));

            m_progress.Report(new ProgressInfo("RPPMAN_Load():7"));

            // Version管理用のテーブルを読み込む
            DateTime UpdateDatetime = File.GetLastWriteTime(Util.GetDataDirectory() + "recept_master.mdb");
            // ToString uses the current culture's date format, so the stamp is compared as text. A
            // change of regional settings alone can make it differ from a stored value.
            string FileUpdateDatetime = UpdateDatetime.ToString(); // ファイル更新日時
            DataTable Version = new DataTable();

            // Ordering by ID makes Rows[1] the row with the second-lowest ID, which the comparison
            // further down reads.
            using (OleDbDataAdapter querysid = new OleDbDataAdapter("SELECT cnt FROM rppusecnt ORDER BY ID", m_conn))
            {
                querysid.Fill(Version);
            }

            // 2014/05/09 新規使用開始時レコードがあるか判定
            // 新規使用開始時
            if (Version.Rows.Count == 1)
            {
                // テーブルをインポートしてからテーブルを読み込む
                InsertUserTable();

                // This is reached only when rppusecnt held exactly one row. InsertUserTable has by
                // now created the tables, reseeded PRINT and added the id 2 row, so rppusecnt is
                // read again before the timestamp check.
                using (OleDbDataAdapter querysid = new OleDbDataAdapter("SELECT cnt FROM rppusecnt ORDER BY ID", m_conn))
                {
                    querysid.Fill(Version);
                }
            }

            // 2つめのcntとファイルの更新日時が異なる場合、テーブルを更新する
            if (Version.Rows.Count > 1 && !Version.Rows[1]["cnt"].ToString().Equals(FileUpdateDatetime))
            {
                // テーブルを更新する
                UpdateUserTable();
            }

            // ロード時の印刷ひな形を修正
            m_progress.Report(new ProgressInfo("RPPMAN_Load():8"));

            // 薬歴の白紙記録欄が表示されていない時は復活させる
            // 新規インストール時を想定
            ReceptDataSet.PRINTDataTable yactemptable = new ReceptDataSet.PRINTDataTable();
            // Ordering by PRINT_ID makes Rows[0] the LFB row with the lowest id. In the seeded
            // layout that is id 1, which holds the heading text.
            using (OleDbDataAdapter querysid = new OleDbDataAdapter("SELECT * FROM PRINT WHERE REPORT_TYPE='LFB' ORDER BY PRINT_ID", m_conn))
            {
                // This snapshot is not refreshed after the delete and inserts below, so the
                // PRINT_DATA check at the end still sees the LFB rows as they were before any
                // replacement.
                querysid.Fill(yactemptable);
            }

            // Example: with no LFB rows, or with a first row whose PRINT_SETTING is some other
            // text, all LFB rows are replaced by the four below. A matching first row leaves LFB
            // untouched even if rows 2 to 4 differ.
            if (yactemptable.Rows.Count == 0 || !yactemptable.Rows[0]["PRINT_SETTING"].ToString().Equals("薬剤服用歴記録"))
            {
                // Removing every LFB row first means the inserts never meet an old row with the
                // same REPORT_TYPE and PRINT_ID.
                Execute("DELETE * FROM PRINT WHERE REPORT_TYPE='LFB'  ");
                // These inserts name their columns and set PRINT_DATA to the same LFB label that
                // UpdatePrint writes. The seeding in InsertUserTable leaves it empty instead.
                Execute("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES('LFB',1,300,22,'薬剤服用歴記録','薬歴印刷1')");
                Execute("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES('LFB',2,0,11,'氏名  %NAME','薬歴印刷1')");
                Execute("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES('LFB',3,0,11,'','薬歴印刷1')");
                Execute("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES('LFB',4,0,11,'%FILE','薬歴印刷1')");
            }

            // 薬歴のプリンタ設定が無い場合、初期データを挿入
            // 新規インストール時を想定
            m_progress.Report(new ProgressInfo("RPPMAN_Load():9"));
            // Only the row count of this table is used.
            DataTable yacprintertable = new DataTable();
            using (OleDbDataAdapter querysid = new OleDbDataAdapter("SELECT * FROM PRINTER WHERE REPORT_TYPE='LFB'", m_conn))
            {
                querysid.Fill(yacprintertable);
            }

            // An existing LFB printer row is never changed. The insert supplies nine positional
            // values, so it works only while PRINTER has exactly nine columns in a matching order.
            if (yacprintertable.Rows.Count == 0)
            {
                // 値は現行テーブルに合わせる
                Execute("INSERT INTO PRINTER VALUES('LFB',0,0,0,0,'','','','')");
            }

            // 'temp' データが2014/02/27リリース以前の旧型式になっていたら，ここで更新する
            if (yactemptable.Rows.Count > 0 && yactemptable.Rows[0]["PRINT_DATA"].ToString().Equals(""))
            {
                // Example: on a first start, InsertUserTable seeds LFB id 1 with the heading and
                // an empty PRINT_DATA. The heading check above therefore passes, the snapshot
                // shows empty PRINT_DATA, and UpdatePrint rebuilds all of PRINT with labels.
                UpdatePrint(yactemptable);
            }

            // ロード＞終了
            m_progress.Report(new ProgressInfo("RPPMAN_Load():10"));
        }

        internal override void Down()
        {
        }

        /// <summary>
        /// 追加テーブル作成を行う
        /// 2014/05/09
        /// </summary>
        private static void InsertUserTable()
        {
            // Table and column changes are run one by one, so one that already exists is logged
            // and the remaining statements, including the PRINT reload and the rppusecnt row
            // insert, still run.
            m_progress.Report(new ProgressInfo("InsertUserTable()"));

            // ここにテーブルデータ挿入を記述
            try
            { 
                // Each new table has its first column as primary key, so later inserts that repeat
                // a key value are rejected by the database.
                TryExecute("CREATE TABLE SIDSUB( sidcode long, medtype char(50), medeffect memo, medsideeffect memo, medreciprocity memo, mednotice memo, PRIMARY KEY(sidcode))");
                TryExecute("CREATE TABLE PILSUB( knpplus char(10), yakname char(50), pilcol char(50), piltyp char(50), pilcod char(50), pilpak char(50), PRIMARY KEY(knpplus))");
                TryExecute("CREATE TABLE INTSUB( code long, actid long, id long, item3 char(17), item4 char(17), item5 char(31), item6 char(8), item7 char(23), PRIMARY KEY(code))");
                // The added long columns get no default here, so rows that already exist hold null
                // in yprint and printfg.
                TryExecute("ALTER TABLE PATMAS ADD COLUMN yprint long");
                TryExecute("ALTER TABLE RPPSTMHIST ADD COLUMN printfg long");
                // The PRINT statements use Execute inside the outer try. If one of them throws,
                // every later insert, including the rppusecnt row, is skipped. rppusecnt then
                // still holds one row, and the next start runs this method again.
                Execute("DELETE FROM PRINT");
                // Positional values follow the order REPORT_TYPE, PRINT_ID, SPACE_SIZE, FONT_SIZE,
                // PRINT_SETTING, PRINT_DATA, as named in the explicit inserts in Up. PRINT_DATA
                // stays empty until UpdatePrint fills it.
                Execute("INSERT INTO PRINT VALUES('LFA',2,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFA',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFA',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFA',5,0,11,'','')");
                // These LFB rows carry the same heading and lines that Up restores, so Up's
                // heading check passes right after seeding.
                Execute("INSERT INTO PRINT VALUES('LFB',1,300,22,'薬剤服用歴記録','')");
                Execute("INSERT INTO PRINT VALUES('LFB',2,0,11,'氏名  %NAME','')");
                Execute("INSERT INTO PRINT VALUES('LFB',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFB',4,0,11,'%FILE','')");
                // SPACE_SIZE and FONT_SIZE vary per line, and the %-prefixed tokens in
                // PRINT_SETTING are stored exactly as written.
                Execute("INSERT INTO PRINT VALUES('LFC',1,600,11,'%JDTE発行','')");
                Execute("INSERT INTO PRINT VALUES('LFC',2,350,22,'領収証','')");
                Execute("INSERT INTO PRINT VALUES('LFC',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',4,100,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',5,100,22,'%PPAY.-','')");
                Execute("INSERT INTO PRINT VALUES('LFC',6,100,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFC',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',8,100,16,'%NAME様','')");
                Execute("INSERT INTO PRINT VALUES('LFC',9,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',10,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFC',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',12,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFC',13,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFC',14,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFC',15,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFC',19,0,11,'%BSPA','')");
                Execute("INSERT INTO PRINT VALUES('LFD',2,300,22,'薬剤情報提供書','')");
                Execute("INSERT INTO PRINT VALUES('LFD',3,600,11,'%JDTE発行','')");
                Execute("INSERT INTO PRINT VALUES('LFD',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFD',5,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFD',6,0,11,'患者氏名 %NAME様','')");
                Execute("INSERT INTO PRINT VALUES('LFD',7,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFD',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFD',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFD',11.1,500,11,'医　師1: %DNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFD',11.2,500,11,'病院名1:%MNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFD',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFD',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFD',15,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFF',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',5,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',7,0,11,'------------------------','')");
                Execute("INSERT INTO PRINT VALUES('LFF',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFF',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFF',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFF',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFF',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFG',1,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',5,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',6,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFG',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',8,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFG',9,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFG',11,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFG',12,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFG',13,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFH',1,0,11,'%NAME 様','')");
                Execute("INSERT INTO PRINT VALUES('LFH',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFH',3,0,8,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFH',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFH',5,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFH',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFI',2,300,22,'薬品相互作用','')");
                Execute("INSERT INTO PRINT VALUES('LFI',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFI',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFI',5,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFI',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFI',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFI',8,0,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFI',9,0,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFI',10,0,11,'%JNAM','')");
                // Ids 55 and 66 sort after 10, so these two lines come last in LFI order.
                Execute("INSERT INTO PRINT VALUES('LFI',55,100,11,'%DNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFI',66,100,11,'%MNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFL',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',5,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',7,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFL',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFL',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFL',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFL',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFL',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFM',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',5,0,11,'%FTOP','')");
                Execute("INSERT INTO PRINT VALUES('LFM',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',7,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFM',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFM',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFM',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFM',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFM',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFR',2,300,22,'薬品相互作用','')");
                Execute("INSERT INTO PRINT VALUES('LFR',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFR',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFR',5,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFR',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFR',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFR',8,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFR',9,100,11,'%BNAM','')");
                // 9.1 places this line between 9 and 44 within LFR.
                Execute("INSERT INTO PRINT VALUES('LFR',9.1,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFR',44,100,11,'%DNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFR',55,100,11,'%MNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFS',2,250,22,'患者さんヘ指導文書','')");
                Execute("INSERT INTO PRINT VALUES('LFS',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFS',4,0,11,'%NAME様','')");
                Execute("INSERT INTO PRINT VALUES('LFS',5,550,11,'%JDTE発行','')");
                Execute("INSERT INTO PRINT VALUES('LFS',7,20,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFS',9,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFS',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFS',10.1,500,11,'%DNAM先生','')");
                Execute("INSERT INTO PRINT VALUES('LFS',10.2,500,11,'%MNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFS',11,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFS',12,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFS',15,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFT',1,9999,40,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',2,600,11,'%JDTE発行','')");
                Execute("INSERT INTO PRINT VALUES('LFT',3,300,11,'調剤録','')");
                Execute("INSERT INTO PRINT VALUES('LFT',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',5,100,11,'%PPAYｇｔｓ','')");
                Execute("INSERT INTO PRINT VALUES('LFT',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',8,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFT',9,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFT',11,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFT',12,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFT',12.1,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFT',19,0,11,'%BSPA','')");
                Execute("INSERT INTO PRINT VALUES('LFW',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',5,0,11,'%FTOP','')");
                Execute("INSERT INTO PRINT VALUES('LFW',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',7,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFW',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFW',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFW',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFW',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFW',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFY',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',5,0,11,'%FTOP','')");
                Execute("INSERT INTO PRINT VALUES('LFY',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',7,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFY',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFY',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFY',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFY',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFY',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',2,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',5,0,11,'%FTOP','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',7,0,11,'-------------','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',8,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',9,0,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',10,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',11,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',12,100,11,'%YADD','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',13,100,11,'%BNAM','')");
                Execute("INSERT INTO PRINT VALUES('LFZ',14,100,11,'%JNAM','')");
                Execute("INSERT INTO PRINT VALUES('LRF',1,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRF',2,90,22,'＊＊患者情報sss＊＊','')");
                Execute("INSERT INTO PRINT VALUES('LRF',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRF',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRF',5,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LRF',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRF',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRM',2,300,22,'薬剤服用歴簿','')");
                Execute("INSERT INTO PRINT VALUES('LRM',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRM',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRM',5,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LRM',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRM',7,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRN',2,300,22,'薬剤服用歴簿','')");
                Execute("INSERT INTO PRINT VALUES('LRN',2.1,250,11,'(正しい薬の服用のためご協カお願いします)','')");
                Execute("INSERT INTO PRINT VALUES('LRN',3,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRN',4,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRN',5,100,11,'%FILE','')");
                Execute("INSERT INTO PRINT VALUES('LRN',6,0,11,'','')");
                Execute("INSERT INTO PRINT VALUES('LRN',7,0,11,'','')");

                // This makes cnt a 50-character text column. If the change is rejected, TryExecute
                // logs it and the insert below still runs.
                TryExecute("ALTER TABLE rppusecnt ALTER COLUMN cnt char(50) ");
                // The second rppusecnt row gets only an id; cnt is not given a value. With two
                // rows present, the first-start branch in Up is not taken on later starts.
                Execute("INSERT INTO rppusecnt(id) values(2)");
            }
            catch (Exception ex)
            {
                // Only failures from the Execute calls reach this catch; TryExecute handles its
                // own.
                Logger.Debug(ex);
            }
        }

        /// <summary>
        /// 印刷ひな形データを編集する
        /// ※ここでの実行は無意味かもしれない
        /// </summary>
        /// <param name="temp_table"></param>
        private static void UpdatePrint(DataTable temp_table)
        {
            // All of PRINT is rebuilt with a composite key, and every row gets a PRINT_DATA label
            // chosen by its REPORT_TYPE.
            m_progress.Report(new ProgressInfo("UpdatePrint()"));

            DataTable dt = new DataTable();

            // Every row is copied into memory before the drop, so if this read throws, PRINT is
            // still intact.
            using (var sda = new OleDbDataAdapter("select * from print ", m_conn))
            {
                sda.Fill(dt);
            }
            // From here until the loop ends the rows exist only in dt. The CREATE and every insert
            // below must succeed for PRINT to get all of its rows back.
            Execute("DROP TABLE PRINT");
            // The key spans REPORT_TYPE, PRINT_ID and PRINT_DATA. Two rows of one report type may
            // share a PRINT_ID only when their PRINT_DATA differs.
            Execute("CREATE TABLE PRINT( REPORT_TYPE string, PRINT_ID double, SPACE_SIZE integer, FONT_SIZE integer, PRINT_SETTING string, PRINT_DATA string, PRIMARY KEY(REPORT_TYPE,PRINT_ID,PRINT_DATA))");
            // t is declared outside the loop. A REPORT_TYPE absent from the switch reuses the
            // label of the row before it, or stays empty when it is the first row.
            string t = "";
            string rt = "";
            string p_id;
            string s_s;
            string f_s;
            string p_s;

            for (var i = 0; i < dt.Rows.Count; i++)
            {
                // DataRow falls back to a case-insensitive column lookup, so 'report_type' and
                // 'PRINT_ID' both resolve.
                rt = dt.Rows[i]["report_type"].ToString();
                // Values are turned into text and written back as quoted literals. The database
                // converts them into the double and integer columns of the new table.
                p_id = dt.Rows[i]["PRINT_ID"].ToString();
                s_s = dt.Rows[i]["SPACE_SIZE"].ToString();
                f_s = dt.Rows[i]["font_size"].ToString();
                p_s = dt.Rows[i]["print_setting"].ToString();
                // Each report type maps to one label. Example: the row ('LFC', 5, 100, 22,
                // '%PPAY.-') is written back with PRINT_DATA '領収証書1'.
                switch (rt)
                {
                    case "LFA":
                        t = "用紙編集1";
                        break;
                    case "LFC":
                        t = "領収証書1";
                        break;
                    case "LFS":
                        t = "指導文書1";
                        break;
                    case "LFI":
                        t = "相互作用1";
                        break;
                    case "LFD":
                        t = "薬剤情報1";
                        break;
                    case "LRF":
                        t = "手帳印刷1";
                        break;
                    case "LRM":
                        t = "患者印刷1";
                        break;
                    case "LRN":
                        t = "表紙印刷1";
                        break;
                    case "LFR":
                        t = "関連情報1";
                        break;
                    case "LFT":
                        t = "調剤録書1";
                        break;
                    case "LFH":
                        t = "お薬手帳1";
                        break;
                    case "LFL":
                        t = "分類印刷1";
                        break;
                    case "LFZ":
                        t = "総括印刷1";
                        break;
                    case "LFF":
                        t = "福祉印刷1";
                        break;
                    case "LFM":
                        t = "母障印刷1";
                        break;
                    case "LFW":
                        t = "乳幼印刷1";
                        break;
                    case "LFY":
                        t = "訂正印刷1";
                        break;
                    case "LFG":
                        t = "明細印刷1";
                        break;
                    case "LFB":
                        t = "薬歴印刷1";
                        break;
                }

                // Every value, the label included, passes through EscapeSql, so a quote inside
                // PRINT_SETTING is doubled and stays within its literal.
                Execute("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES('"
                         + EscapeSql(rt) + "','" + EscapeSql(p_id) + "','" + EscapeSql(s_s) + "','" + EscapeSql(f_s) + "','" + EscapeSql(p_s) + "','" + EscapeSql(t) + "')");
            }
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Example: it's becomes it''s, and null becomes empty text. DataRow values converted
            // with ToString are never null, so the null branch matters only for direct callers.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// SQLを実行し、失敗時はログのみ出力する
        /// </summary>
        private static void TryExecute(string sql)
        {
            // This catches every exception type, unlike UpdateUserTable, which catches only
            // OleDbException.
            try
            {
                Execute(sql);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
            }
        }

        /// <summary>
        /// テーブル更新を行う
        /// 2014/05/09
        /// </summary>
        private static void UpdateUserTable()
        {
            // Each change has its own try, so a column that already exists on a later run does not
            // stop the next change.
            m_progress.Report(new ProgressInfo("UpdateUserTable()"));

            // 2014.04.25 追加 汎用評価での処方色分け用 START
            try
            {
                // 処方の増減数カラム追加
                Execute("ALTER TABLE PATMAS ADD sabun int not null default 0");

                // PATMAS: 増減数がnullならば0で初期化
                Execute("UPDATE PATMAS SET sabun = 0 where sabun is null");
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is caught here; any other exception leaves this method and
                // Up.
                Logger.Debug(ex);
            }
            // 2014.04.25 追加 汎用評価での処方色分け用 END

            // 2014.06.18 追加 服用歴グリッドでのメモ欄用 START
            try
            { 
                // 服用歴の印刷メモ欄
                // 作った時からメモ欄を印刷したくない患者のために印刷無しフラグは飛ばす
                Execute("ALTER TABLE RPPSTMINFO ADD print_memo text(200)");
            }
            catch (OleDbException ex)
            {
                // print_memo is text(200), so at most 200 characters fit. A failure such as an
                // existing column is only logged.
                Logger.Debug(ex);
            }
            // 2014.06.18 追加 服用歴グリッドでのメモ欄用 END
        }
    }
}
