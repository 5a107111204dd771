using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    /// <summary>
    /// Clinical department; when the kind says there is no code, the code is null and only the name
    /// is used.
    /// </summary>
    public interface I診療科Record : IRecord
    {
        /// <summary>
        /// 診療科コード種別
        /// </summary>
        診療科コード種別 種別 { get; }

        /// <summary>
        /// 診療科コード
        /// </summary>
        診療科コード? コード { get; }

        /// <summary>
        /// 診療科名
        /// </summary>
        string 名 { get; }


    }
}
