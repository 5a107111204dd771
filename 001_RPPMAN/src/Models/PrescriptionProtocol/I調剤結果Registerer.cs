/*
 * Registers a reception's dispensing results asynchronously, honouring a CancellationToken, and
 * returns ResultItem entries. HasRegisterTarget lets callers check first whether a reception has
 * anything to register.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public interface I調剤結果Registerer
    {
        /// <summary>
        /// 対象の処方箋が、登録対象であるかどうかを返します。
        /// <para>
        /// 通信パラメータ「並列処理資格確認取得」が有効の場合に、ワーカーに登録するか実行してよいかを確認するために使われます。
        /// </para>
        /// </summary>
        bool HasRegisterTarget(RPPMAN.ModelInterfaces.I受付 受付);
        Task<IEnumerable<ResultItem>> Register(RPPMAN.ModelInterfaces.I受付 受付, CancellationToken token);
    }
}
