/*
 * Represents one stored prescription record: its status, access code, ids, the parsed prescription
 * and dispensing XML, and its issue, dispensing and registration dates. Save methods store the raw
 * prescription bytes with an access code, the StmByoinId, and dispensing results that were
 * produced or downloaded. Async operations cancel a reception or a result, recall the prescription
 * with a reason, or undo the recall. Each of them returns result items.
 */
using RPPMAN.Models.PrescriptionXML;
using RPPMAN.Models.PrescriptionProtocol;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RPPMAN.ModelInterfaces
{
    public interface IPrescriptionDBRow
    {
        PrescriptionStatus Status { get; set; }

        string AccessCode { get; set; }

        string PrescriptionId { get; }

        PrescriptionXML PrescriptionXML { get; }

        string DispensingResultId { get; }

        DispensingXML DispensingXML { get; }

        int? StmByoinId { get; }
        
        DateTime? IssueDate { get; }

        DateTime? DispensingDate { get; }

        DateTime? RegisteredAt { get; }

        void SavePrescription(string accessCode, byte[] prescription);

        void SaveStmByoinId(int? stmByoinId);

        void SaveDispensingResult(byte[] despensing, DateTime dispensingDate);

        void SaveDownloadedDispensingResult(byte[] dispensing);

        Task<IEnumerable<ResultItem>> 処方せん受付取消(CancellationToken token);

        Task<IEnumerable<ResultItem>> 調剤結果取消(CancellationToken token);

        Task<IEnumerable<ResultItem>> 処方せん回収(string reason, CancellationToken token);

        Task<IEnumerable<ResultItem>> 処方せん回収Undo(CancellationToken token);
    }
}
