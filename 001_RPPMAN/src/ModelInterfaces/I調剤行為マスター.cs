/*
 * Describes a dispensing-act master record with its codes, classification, time-addition category
 * and 注加算.
 */
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;  
using System;
using System.Diagnostics.CodeAnalysis;

namespace RPPMAN.ModelInterfaces
{
    public interface I調剤行為マスター: IUseDefaultTypeConverter
    {
        I注加算 注加算 { get; }
        string 漢字名称 { get; }
        int 調剤行為コード { get; }
        調剤行為識別区分コード 調剤行為識別区分 { get; }
        調剤行為種類1コード 調剤行為種類1 { get; }
        調剤行為種類2コード 調剤行為種類2 { get; }
        時間加算区分コード 時間加算区分 { get; }
        点数種別コード 新又は現点数点数識別 { get; }
        string Get記号();
        /// <summary>
        /// Days and base points arrive as Lazy&lt;int&gt;, so neither is computed unless the
        /// implementation reads its Value.
        /// </summary>
        int Get点数(Lazy<int> 日数, Lazy<int> 基本点数);
        int Get親点数();
    }
}
