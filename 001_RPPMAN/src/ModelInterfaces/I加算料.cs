/*
 * Describes an addition charge that carries its points and its I調剤行為マスター entry, and chooses its
 * burden holders from a sequence the caller passes in.
 */
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I加算料: IUseDefaultTypeConverter
    {
        int 点数 { get; }
        I調剤行為マスター 調剤行為 { get; }
        string Get記号();
        IEnumerable<I公的負担> Get負担者(IEnumerable<I公的負担> enumerable);
        bool Is薬剤調製料を算定する場合のみ算定可();
        bool Is製剤();
    }
}
