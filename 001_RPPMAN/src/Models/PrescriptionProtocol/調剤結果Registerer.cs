/*
 * Registers the dispensing results of a reception or of a single prescription with the remote
 * service. For each prescription that has a stored DB row, it builds a dispensing CSV and wraps it
 * in a DispensingXML together with any stored prescription XML, then signs it. It then sends a new
 * registration, or a change request when the row already holds a dispensing result ID. The results
 * of signing and sending are joined into one ResultItem sequence, and the row is saved only when
 * the service reports normal completion.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Models.PrescriptionXML;
using static RPPMAN.Models.PrescriptionXML.ESigService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RPPMAN.Factories;
using RPPMAN.Models.資格確認;
using System.Threading;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public interface I調剤結果Registerer
    {
        bool HasRegisterTarget(I受付 受付);
        SignOption SignOption { get; set; }
        Task<IEnumerable<ResultItem>> Register(I受付 受付, CancellationToken token);
        Task<IEnumerable<ResultItem>> Register(I処方せん 処方せん, CancellationToken token);
    }

    public class 調剤結果Registerer : I調剤結果Registerer
    {
        /// <summary>
        /// This field is static, so every instance shares it; when it is true, signing errors no
        /// longer stop the send.
        /// </summary>
        public static bool IsUnitTesting;
        IConfig config;
        IPrescriptionDBRowFactory dbFactory;
        IDispensingCSVDrugCodeNameMapper mapper;

        public 調剤結果Registerer(IConfig config, IPrescriptionDBRowFactory dbFactory, IDispensingCSVDrugCodeNameMapper mapper)
        {
            this.config = config;
            this.dbFactory = dbFactory;
            this.mapper = mapper;
            this.SignOption = null;
        }

        public bool HasRegisterTarget(I受付 受付)
        {
            // Returns true at the first child whose paycode has a DB row, and false when no child
            // has one or there are no children.
            foreach (var rx in 受付.Children)
            {
                var row = dbFactory.FindByStmByoinId(rx.DataRow.paycode);
                if (row != null)
                {
                    return true;
                }
            }
            return false;
        }

        public SignOption SignOption { get; set; }

        public async Task<IEnumerable<ResultItem>> Register(I受付 受付, CancellationToken token)
        {
            var resultList = System.Linq.Enumerable.Empty<ResultItem>();

            // Children are registered one after another, each awaited before the next. Children
            // without a DB row are skipped, so the result is empty when none has one.
            foreach (var rx in 受付.Children)
            {
                var row = dbFactory.FindByStmByoinId(rx.DataRow.paycode);
                if (row != null)
                {
                    var rxResultList = await Register(rx, token);
                    resultList = resultList.Concat(rxResultList);
                }
            }
            return resultList;
        }

        public async Task<IEnumerable<ResultItem>> Register(I処方せん 処方せん, CancellationToken token)
        {
            // This overload needs a DB row for the paycode; without one, the next line throws
            // NullReferenceException because row is dereferenced.
            var row = dbFactory.FindByStmByoinId(処方せん.DataRow.paycode);

            var csv = new DispensingCSV.DispensingCSV(処方せん, config, mapper, row.PrescriptionXML == null);

            var xml = new DispensingXML();
            xml.Dispensing = new Dispensing
            {
                DispensingDocument = csv.ToString()
            };

            if (row.PrescriptionXML != null)
            {
                xml.Dispensing.ReferencePrescription = row.PrescriptionXML.Prescription;
            }

            IEnumerable<ResultItem> resultList = System.Linq.Enumerable.Empty<ResultItem>();

            // SignOption is null unless a caller sets it after construction.
            var signResult = xml.Sign(config, SignOption);
            resultList = resultList.Concat(signResult.ResultList);

            // Sign errors end the call here with only the sign results, except under an attached
            // debugger or with IsUnitTesting set, where sending continues anyway.
            if (resultList.Level() == ResultItemLevel.Error && !System.Diagnostics.Debugger.IsAttached && !IsUnitTesting)
                return resultList;

            // With no DispensingResultId on the row, a new registration is sent; otherwise a
            // change request targets the stored ID.
            if (string.IsNullOrEmpty(row.DispensingResultId))
            {
                var tmpRes = resultList;
                var newResultList = await RegisterNew(row, xml, 処方せん.処方せん受付.調剤日, token);
                resultList = tmpRes.Concat(newResultList);
            }
            else
            {
                var tmpRes = resultList;
                var updated = await RegisterUpdate(row, xml, 処方せん.処方せん受付.調剤日, token);
                resultList = tmpRes.Concat(updated);
            }
            return resultList;
        }

        async Task<IEnumerable<ResultItem>> RegisterNew(IPrescriptionDBRow row, DispensingXML xml, DateTime dispensingDate, CancellationToken token)
        {
            var response = await 調剤結果登録Request.SendAsync(config, new[] { xml }, token);
            // Only one XML is sent, so only the first result unit is read; First throws if the
            // reply holds none.
            var res = response.MessageBody.DispensingResultUnit.First();
            var body = res.DispensingResult;
            if (res.ProcessingResultStatus == Models.資格確認.処理結果状況.正常終了)
            {
                row.SaveDispensingResult(body, dispensingDate);
            }
            return response.ResultList;
        }

        async Task<IEnumerable<ResultItem>> RegisterUpdate(IPrescriptionDBRow row, DispensingXML xml, DateTime dispensingDate, CancellationToken token)
        {
            var response = await 調剤結果変更Request.SendAsync(config, row.DispensingResultId, xml, token);
            var body = response.MessageBody.DispensingResult;
            if (response.MessageBody.ProcessingResultStatus == Models.資格確認.処理結果状況.正常終了)
            {
                row.SaveDispensingResult(body, dispensingDate);
            }
            return response.ResultList;
        }
    }
}
