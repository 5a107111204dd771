/*
 * Holds a settable code and sequence number, reached through I調剤行為マスター.注加算.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface I注加算: IUseDefaultTypeConverter
    {
        int コード { get; set; }
        int 連番 { get; set; }
    }
}
