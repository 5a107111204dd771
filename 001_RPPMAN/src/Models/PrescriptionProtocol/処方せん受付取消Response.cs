/*
 * Cancel-accept result: loading, error-text handling and XML output all come from SimpleResponse,
 * and this type supplies only its names, IDs and a typed Load.
 */
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋受付取消結果【レセコン→sSI-NPO処方箋電子化コアシステム】（外部IF_ID：EPS-IF-304）
/// </summary>
public class 処方せん受付取消Response : SimpleResponse
{
    public override string 外部インターフェース名 => "処方箋受付取消結果";

    public override string API識別ID => "EPSsiPIR09res";

    public override string 外部IF_ID => "EPS-IF-304";

    public static 処方せん受付取消Response? Load(string uri)
    {
        return Load<処方せん受付取消Response>(uri);
    }
}
