using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20220401000000
    /// </summary>
    class Add指示種別ToRPPSTMBYOIN : RPPMAN.Migration
    {
        internal override string Version => "20220401000000";

        /// <summary>
        /// Adds the kind of instruction (分割指示, リフィル) to the prescription. A prescription that
        /// already holds a 分割指示回数 was a split one, the only kind before this column.
        /// </summary>
        internal override void Up()
        {
            Execute("ALTER TABLE RPPSTMBYOIN ADD COLUMN 指示種別 integer NOT NULL DEFAULT 0");
            Execute("UPDATE RPPSTMBYOIN SET 指示種別 = ? WHERE 指示種別 IS NULL", 0);
            Execute("UPDATE RPPSTMBYOIN SET 指示種別 = ? WHERE 分割指示回数 IS NOT NULL", (int)Enums.指示種別コード.分割指示);
        }

        internal override void Down()
        {
            Execute("ALTER TABLE RPPSTMBYOIN DROP COLUMN 指示種別");
        }
    }
}
