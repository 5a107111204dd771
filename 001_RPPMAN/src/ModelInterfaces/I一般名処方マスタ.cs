/*
 * Read-only generic-name master entry: its code, sample wording, strength and name.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface I一般名処方マスタ
    {
        string 一般名コード { get; }

        string 一般名処方の記載例 { get; }

        string 規格 { get; }

        string 名称 { get; }
    }
}
