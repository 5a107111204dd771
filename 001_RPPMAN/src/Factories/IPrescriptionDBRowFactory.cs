/*
 * Finds a stored prescription row by prescription id or by StmByoinId, and attaches an I受付. Also
 * searches rows asynchronously, filtering by an optional status and optional start and end bounds
 * on issue, dispensing and registration dates, with cancellation.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace RPPMAN.Factories
{
    public interface IPrescriptionDBRowFactory
    {
        IPrescriptionDBRow FindByPrescriptionId(string uuid);
        IPrescriptionDBRow FindByStmByoinId(int stmByoinId);
        void Attach(RPPMAN.ModelInterfaces.I受付 受付);
        Task<IEnumerable<IPrescriptionDBRow>> SearchAsync(PrescriptionStatus? status, DateTime? issueDateStart, DateTime? issueDateEnd, DateTime? dispensingDateStart, DateTime? dispensingDateEnd, DateTime? registerDateStart, DateTime? registerDateEnd, CancellationToken token);
    }
}
