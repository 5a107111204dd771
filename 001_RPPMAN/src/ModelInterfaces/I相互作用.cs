
/*
 * Describes one drug interaction as read-only strings, pairing a drug with another drug and that
 * drug's 調剤日 held as text.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface I相互作用: IUseDefaultTypeConverter
    {
        string Other医薬品名称 { get; }
        string Other調剤日 { get; }
        string 医薬品名称 { get; }
        string 症状 { get; }
        string 症状コード { get; }
    }
}
