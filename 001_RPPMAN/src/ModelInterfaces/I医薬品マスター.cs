
/*
 * Describes a master drug record with a code and a name, plus nullable links to a BaseMaster and a
 * generic-name master.
 */
#nullable enable
namespace RPPMAN.ModelInterfaces
{
    public interface I医薬品マスター
    {
        int 医薬品コード { get; }
        string 漢字名称 { get; }
        I医薬品マスター? BaseMaster { get; }
        I一般名処方マスタ? 一般名 { get; }
    }
}
