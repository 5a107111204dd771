/*
 * Describes a pharmaceutical management charge, with its master record, code, count, points and
 * symbol all read-only.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ModelInterfaces
{
    public interface I薬学管理料: IUseDefaultTypeConverter
    {
        I調剤行為マスター 調剤行為 { get; }
        薬学管理料コード コード { get; }
        int 回数 { get; }
        int 点数 { get; }
        string 記号 { get; }
    }
}
