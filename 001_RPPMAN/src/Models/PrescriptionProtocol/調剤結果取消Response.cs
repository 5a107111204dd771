/*
 * Names the cancellation result message; parsing and serialisation come from SimpleResponse, and
 * Load reads one from a URI.
 */
using RPPMAN.Models;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤結果取消Response : SimpleResponse
    {
        public override string 外部インターフェース名 => "調剤結果取消結果";
        public override string API識別ID => "EPSsiDIM02res";
        public override string 外部IF_ID => "EPS-IF-310";

        public static 調剤結果取消Response Load(string uri)
        {
            return MessageBase.Load<調剤結果取消Response>(uri);
        }
    }
}
