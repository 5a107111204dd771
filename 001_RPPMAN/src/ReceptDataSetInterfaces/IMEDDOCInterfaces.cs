/*
 * Table and row contracts for MEDDOC data. A row comes from NewMEDDOCRow, is filled in, and is
 * then passed to AddMEDDOCRow; RejectChanges is exposed on the table.
 */
using RPPMAN.Enums;
using System;
using System.Collections.Generic;

namespace RPPMAN.ReceptDataSetInterfaces
{
    public interface IMEDDOCDataTable : IEnumerable<IMEDDOCRow> {
        int GetNextID();
        /// <summary>
        /// Takes a medcod, so the next doccod depends on that value.
        /// </summary>
        int GetNextDoccod(int medcod);
        IMEDDOCRow NewMEDDOCRow();
        void AddMEDDOCRow(IMEDDOCRow row);

        int Count { get; }

        void RejectChanges();
    }

    public interface IMEDDOCRow
    {
        int ID { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so absence is tested and set through Isdeleted_atNull and
        /// Setdeleted_atNull instead.
        /// </summary>
        DateTime deleted_at { get; set; }
        string docank { get; set; }
        int doccod { get; set; }
        string docknj { get; set; }
        int medcod { get; set; }
        string 診療科コード { get; set; }
        string 診療科名 { get; set; }
        bool Isdeleted_atNull();
        void Setdeleted_atNull();
    }

}
