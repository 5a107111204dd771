
/*
 * Describes a drug price standard code that exposes 薬効成分 and an Is湿布薬 check.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface I薬価基準コード: IUseDefaultTypeConverter
    {
        string 薬効成分 { get; }
        bool Is湿布薬();
    }
}
