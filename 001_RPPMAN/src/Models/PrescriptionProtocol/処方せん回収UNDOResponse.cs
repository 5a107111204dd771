/*
 * Recall-undo result: apart from its names, IDs and typed Load, everything is inherited from
 * SimpleResponse, including the plain ResponseBody and the error-text handling.
 */
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
///     処方箋回収UNDO結果【レセコン→sSI-NPO処方箋電子化コアシステム】（外部IF_ID：EPS-IF-319）
/// </summary>
public class 処方せん回収UNDOResponse : SimpleResponse
{
    public override string 外部インターフェース名 => "処方箋回収UNDO結果";

    public override string API識別ID => "EPSsiPIR11res";

    public override string 外部IF_ID => "EPS-IF-319";

    public static 処方せん回収UNDOResponse? Load(string uri)
    {
        return Load<処方せん回収UNDOResponse>(uri);
    }
}
