using System;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 20230126000000
    /// </summary>
    class CreateElectronicPrescription : RPPMAN.Migration
    {
        internal override string Version => "20230126000000";

        /// <summary>
        /// One row per 電子処方せん received or dispensed (PrescriptionDBRow): its status, the
        /// 引換番号, the prescription and dispensing-result IDs of the 電子処方箋管理サービス, the
        /// RPPSTMBYOIN row it was entered as, and its dates. The XML itself is kept in files.
        /// </summary>
        internal override void Up()
        {
            Execute(@"
                CREATE TABLE ElectronicPrescription (
                    Id counter,
                    Status integer NOT NULL,
                    AccessCode varchar(50),
                    PrescriptionId varchar(50),
                    DispensingResultId varchar(50),
                    StmByoinId integer,
                    IssueDate datetime,
                    DispensingDate datetime,
                    RegisteredAt datetime,
                    PRIMARY KEY (Id)
                )
            ");
        }

        internal override void Down()
        {
            Execute("DROP TABLE ElectronicPrescription");
        }
    }
}
