/*
 * Describes a read-only usage instruction of code, text and dosing fields, which writes itself
 * into an IRPPSTMINFORow through ToInfoRow.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ModelInterfaces
{
    public interface I用法: IUseDefaultTypeConverter
    {
        用法コード Code { get; }
        string Text { get; }
        decimal 一日に服用する回数 { get; }
        string 使用時期 { get; }
        string 服用回数 { get; }
        string 特別指示 { get; }

        void ToInfoRow(IRPPSTMINFORow dataRow);
    }
}
