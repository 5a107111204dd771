/*
 * Schema migration that adds four TINYINT columns, pbcpayrte1 to pbcpayrte4, to both PATMAS and
 * RPPSTMHIST in Up. Down drops the same eight columns by the same table and number loop, so each
 * method undoes the other.
 */
using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20250509114842
    /// </summary>
    class AddPbcpayateToPersonTables : RPPMAN.Migration
    {
        internal override string Version => "20250509114842";

        internal override void Up()
        {
            var tables = new[] {"PATMAS", "RPPSTMHIST"};
            foreach (var table in tables) {
                for (int i = 1; i <= 4; i++) {
                    Execute(string.Format("ALTER TABLE {0} ADD COLUMN pbcpayrte{1} TINYINT", table, i));
                }
            }
        }

        internal override void Down()
        {
            var tables = new[] {"PATMAS", "RPPSTMHIST"};
            foreach (var table in tables) {
                for (int i = 1; i <= 4; i++) {
                    Execute(string.Format("ALTER TABLE {0} DROP COLUMN pbcpayrte{1}", table, i));
                }
            }
        }
    }
}
