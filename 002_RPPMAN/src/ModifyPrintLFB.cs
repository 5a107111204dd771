/*
 * Replaces every PRINT row with REPORT_TYPE 'LFB' by fixed layouts for two names, 薬歴印刷1 and 薬歴印刷2.
 * The rows are numbered 1 to 10 for the first name and 1 to 14 for the second. Their text cells
 * hold fixed strings or tokens such as %FILE, %BODY, %SIDE and %LNUM, which this code only stores.
 * Down leaves the rows as they are.
 */
namespace RPPMAN
{
    class ModifyPrintLFB : OldMigration
    {
        internal override void Up()
        {
            // Deleting first lets Up run on a table that already holds LFB rows without
            // duplicating them, and it removes LFB rows under any other name as well.
            Execute("DELETE FROM PRINT WHERE REPORT_TYPE = 'LFB'");
            // The VALUES lists carry no column names, so they fill PRINT's columns in table order
            // and must match its six columns.
            Execute("INSERT INTO PRINT VALUES ('LFB', 1, 0, 11, '', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 2, 0, 11, '', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 3, 0, 11, '', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 4, 558, 12, '薬剤服用歴簿', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 5, 0, 11, '', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 6, 0, 12, '%FILE', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 7, 0, 11, '', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 8, 0, 11, '%BODY', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 9, 0, 11, '%FILE', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 10, 144, 11, '---------------------------------------------------------------------------%LNUM', '薬歴印刷1')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 1, 0, 11, '', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 2, 0, 11, '', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 3, 0, 11, '', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 4, 558, 12, '薬剤服用歴簿', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 5, 0, 11, '', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 6, 0, 12, '%FILE', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 7, 0, 11, '', '薬歴印刷2')");
            // Unlike 薬歴印刷1, 薬歴印刷2 puts %SIDE at row 8 and %BODY at row 9, and adds three fixed
            // text lines before %FILE at row 14.
            Execute("INSERT INTO PRINT VALUES ('LFB', 8, 108, 11, '%SIDE', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 9, 0, 11, '%BODY', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 10, 144, 11, '---------------------------------------------------------------------------%LNUM', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 11, 144, 11, '服薬状況［　良　・　否　］  体調変化［　無　・　有　］  併用薬　［　無　・　有　］', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 12, 144, 11, '他科受診［　無　・　有　］  副作用　［　無　・　有　］  飲食物　［　無　・　有　］', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 13, 144, 11, '運動療法［　無　・　有　］  食事療法［　無　・　有　］', '薬歴印刷2')");
            Execute("INSERT INTO PRINT VALUES ('LFB', 14, 144, 11, '%FILE', '薬歴印刷2')");
        }

        internal override void Down()
        {
        }
    }
}
