/*
 * Gives the deserializing visitor an empty Visit overload for each record type the claim-file
 * model is not built from, so such records are dispatched here and passed over without touching
 * any state. A record of these types leaves nothing in the result; to take data from one, its
 * overload here is the place to fill in.
 */
using RPPMAN.Records;

namespace RPPMAN.Recept
{
    public partial class CYOFormatter
    {
        /// <summary>
        /// 請求ファイルのモデル（C請求ファイル、Recept）は薬局情報・レセプト共通・調剤報酬請求書のレコードだけで作るため、
        /// ほかのレコードは読み飛ばす
        /// </summary>
        private partial class DeserializeVisitor
        {
            public void Visit(C保険者Record record) { }

            public void Visit(C公費Record record) { }

            public void Visit(C資格確認Record record) { }

            public void Visit(C窓口負担額Record record) { }

            public void Visit(C処方基本Record record) { }

            public void Visit(C調剤情報Record record) { }

            public void Visit(C医薬品Record record) { }

            public void Visit(C特定器材Record record) { }

            public void Visit(CコメントRecord record) { }

            public void Visit(C摘要欄Record record) { }

            public void Visit(C基本料_薬学管理料Record record) { }

            public void Visit(C分割技術料Record record) { }

            public void Visit(C返戻薬局Record record) { }

            public void Visit(C返戻合計Record record) { }

            public void Visit(C返戻理由Record record) { }

            public void Visit(C履歴管理情報Record record) { }
        }
    }
}
