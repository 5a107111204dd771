/*
 * Describes a remark over IRPPSTMTEKIYOURow: a comment code with text that can be copied into
 * another I受付.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ModelInterfaces
{
    public interface I摘要: IModelBase<IRPPSTMTEKIYOURow>
    {
        コメントコード コメントコード { get; set; }
        string 文字データ { get; set; }
        I摘要 同一内容で新規作成(I受付 dest_受付);
    }
}
