using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20241001000000
    /// </summary>
    class Add減免ToPersonTables : RPPMAN.Migration
    {
        internal override string Version => "20241001000000";

        /// <summary>
        /// Adds the 一部負担金 reduction (減免区分, 減免割合 or 減免金額) to both PATMAS and RPPSTMHIST, so a
        /// history row keeps the patient's values. 減免区分 0 is none; the rate and the amount allow
        /// null.
        /// </summary>
        internal override void Up()
        {
            var tables = new[] {"PATMAS", "RPPSTMHIST"};
            foreach (var table in tables) {
                Execute(string.Format("ALTER TABLE {0} ADD COLUMN 減免割合 integer", table));
                Execute(string.Format("ALTER TABLE {0} ADD COLUMN 減免区分 integer NOT NULL DEFAULT 0", table));
                Execute(string.Format("UPDATE {0} SET 減免区分 = ? WHERE 減免区分 IS NULL", table), 0);
                Execute(string.Format("ALTER TABLE {0} ADD COLUMN 減免金額 integer", table));
            }
        }

        /// <summary>
        /// Reverses Up column for column; any data in these columns is lost on rollback.
        /// </summary>
        internal override void Down()
        {
            var tables = new[] {"PATMAS", "RPPSTMHIST"};
            foreach (var table in tables) {
                Execute(string.Format("ALTER TABLE {0} DROP COLUMN 減免金額", table));
                Execute(string.Format("ALTER TABLE {0} DROP COLUMN 減免区分", table));
                Execute(string.Format("ALTER TABLE {0} DROP COLUMN 減免割合", table));
            }
        }
    }
}
