/*
 * Recall result: SimpleResponse handles loading, error text and XML output, and this type adds
 * only its names, IDs and a typed Load.
 */
namespace RPPMAN.Models.PrescriptionProtocol;

/// <summary>
/// 処方箋回収結果【レセコン→sSI-NPO処方箋電子化コアシステム】（外部IF_ID：EPS-IF-306）
/// </summary>
public class 処方せん回収Response : SimpleResponse
{
    public override string 外部インターフェース名 => "処方箋回収結果";

    public override string API識別ID => "EPSsiPIR10res";

    public override string 外部IF_ID => "EPS-IF-306";

    public static 処方せん回収Response? Load(string uri)
    {
        return Load<処方せん回収Response>(uri);
    }
}
