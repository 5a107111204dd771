using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20221101000000
    /// </summary>
    class CreateReturnReceipt : RPPMAN.Migration
    {
        internal override string Version => "20221101000000";

        /// <summary>
        /// Returned claims read from the 返戻レセプト file: one ReturnReceipt row per claim, keyed by
        /// the first day of its 調剤年月 and the patient, and its reasons in ReturnReason. The
        /// columns that the screens read with GetString are required.
        /// </summary>
        internal override void Up()
        {
            Execute(@"
                CREATE TABLE ReturnReceipt (
                    ID counter,
                    調剤年月 datetime NOT NULL,
                    患者ID integer,
                    検索番号 varchar(50) NOT NULL,
                    医療機関都道府県コード varchar(2) NOT NULL,
                    医療機関点数表コード varchar(1) NOT NULL,
                    医療機関コード varchar(7) NOT NULL,
                    医療機関名称 varchar(255) NOT NULL,
                    保険者番号 varchar(8) NOT NULL,
                    PRIMARY KEY (ID)
                )
            ");
            Execute(@"
                CREATE TABLE ReturnReason (
                    ID counter,
                    ReturnReceiptID integer NOT NULL,
                    返戻事由コード varchar(10) NOT NULL,
                    返戻理由 longtext NOT NULL,
                    補足事項 longtext NOT NULL,
                    PRIMARY KEY (ID)
                )
            ");
        }

        internal override void Down()
        {
            Execute("DROP TABLE ReturnReason");
            Execute("DROP TABLE ReturnReceipt");
        }
    }
}
