/*
 * Table contract for MEDMAS rows. GetNextMedcod supplies a number for AddMEDMASRow, which takes
 * every column as a separate argument and returns the row; lookups go by 点数表, 都道府県 and orgcode, or
 * by name.
 */
using RPPMAN.Enums;
using System.Collections.Generic;

namespace RPPMAN.ReceptDataSetInterfaces
{
    public interface IMEDMASDataTable : IEnumerable<IMEDMASRow>
    {
        IMEDMASRow AddMEDMASRow(int medcod, string medank, string medknj, string telnum, string faxnum, string medad1, string medad2, string medmem, string prefcode, string kindcode, string orgcode, string 郵便番号);
        int GetNextMedcod();

        int Count { get; }

        void RejectChanges();

        IMEDMASRow FindBy医療機関コード(点数表コード 点数表, 都道府県コード 都道府県, string orgcode);

        IMEDMASRow FindByName(string name);
    }
}
