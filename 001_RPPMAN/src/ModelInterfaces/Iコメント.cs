/*
 * A comment model backed by an IRPPSTMINFORow, holding a comment code and its text.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ModelInterfaces
{
    public interface Iコメント : IModelBase<IRPPSTMINFORow>
    {
        コメントコード コメントコード { get; set; }

        string 文字データ { get; set; }
    }
}
