/*
 * Describes an addition to the basic dispensing fee whose points and burden holders are computed
 * against the I受付 passed in.
 */
using RPPMAN.Enums;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I調剤基本料加算: IUseDefaultTypeConverter
    {
        I調剤行為マスター 調剤行為 { get; }
        int 回数 { get; }
        int Get点数(I受付 m_受付);
        IEnumerable<I公的負担> Get負担者(I受付 m_受付, IEnumerable<I公的負担> 公的負担List);
        string Get記号();
        調剤基本料加算コード Getコード();

    }
}
