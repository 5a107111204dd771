/*
 * Widens RPPSTMPHY.yakname to TEXT(255) through a separate DAO session on the database file behind
 * m_conn. Down narrows it to 28 through the usual Execute.
 */
using System;
using DAO;

namespace RPPMAN
{
    class ChangeRPPSTMPHYyaknameLength : OldMigration
    {
        internal override void Up()
        {
            object missing = System.Reflection.Missing.Value;

            DBEngine dbe = new DBEngine();
            dbe.SetOption(62, 100000);
            Workspace wsp = dbe.Workspaces[0];
            string path = m_conn.DataSource.Replace("|DataDirectory|", Util.GetDataDirectory());
            Database dba = wsp.OpenDatabase(path, missing, missing, missing);
            // dbFailOnError makes DAO raise an error if the ALTER fails, so the database and
            // workspace are then not closed here.
            dba.Execute("ALTER TABLE RPPSTMPHY ALTER COLUMN yakname TEXT(255)", RecordsetOptionEnum.dbFailOnError);
            dba.Close();
            wsp.Close();
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMPHY ALTER COLUMN yakname nvarchar(28)");
        }
    }
}
