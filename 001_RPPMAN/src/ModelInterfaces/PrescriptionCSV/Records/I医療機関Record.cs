/*
 * Record whose 種別 is a nullable 点数表コード, while 都道府県 is always set.
 */
using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I医療機関Record : IRecord
    {
        点数表コード? 種別 { get; }
        string 医療機関コード { get; }
        都道府県コード 都道府県 { get; }
        string 名称 { get; }
    }
}
