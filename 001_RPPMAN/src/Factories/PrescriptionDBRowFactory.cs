/*
 * Loads and creates PrescriptionDBRow records from the ElectronicPrescription table over OleDb.
 * Each row is built with the factory's config, connection factory, directory provider and
 * edit-data factory. Rows are found by prescription ID or by StmByoinId, linked to a 受付 by saving
 * each prescription's paycode as its StmByoinId, or listed by status and date ranges. When both
 * registration dates are set, SearchAsync first downloads the dispensed prescriptions for that
 * period and saves each one's raw bytes onto the row for its referenced prescription ID. The table
 * search runs afterwards, so the newly stored results can appear in it.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.PrescriptionXML;
using RPPMAN.Providers;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RPPMAN.Factories
{
    public class PrescriptionDBRowFactory : IPrescriptionDBRowFactory
    {
        /// <summary>
        /// The factory uses only config, for the two requests, and connectionFactory, for queries;
        /// all four are handed to every row.
        /// </summary>
        private readonly IConfig config;
        private readonly IReceptConnectionFactory connectionFactory;
        private readonly IDirectoryProvider directoryProvider;
        private readonly IEditDataFactory editDataFactory;

        public PrescriptionDBRowFactory(IConfig config, IReceptConnectionFactory connectionFactory, IDirectoryProvider directoryProvider, IEditDataFactory editDataFactory)
        {
            this.config = config;
            this.connectionFactory = connectionFactory;
            this.directoryProvider = directoryProvider;
            this.editDataFactory = editDataFactory;
        }

        /// <summary>
        /// Every row is built here, so each carries the same dependencies as the factory.
        /// </summary>
        private PrescriptionDBRow CreateRow() => new PrescriptionDBRow(config, connectionFactory, directoryProvider, editDataFactory);

        public IPrescriptionDBRow FindByPrescriptionId(string uuid)
        {
            var model = CreateRow();

            // The ID is set before the query, so with no matching record the row is still
            // returned, with only PrescriptionId filled and the rest at defaults.
            model.PrescriptionId = uuid;

            var sql = @"
                    SELECT Status, AccessCode, PrescriptionId, DispensingResultId, StmByoinId, IssueDate, DispensingDate, RegisteredAt
                    FROM ElectronicPrescription
                    WHERE PrescriptionId = ?
                ";

            using (var conn = this.connectionFactory.Connect())
            using (var cmd = new OleDbCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@PrescriptionId", uuid);

                using (var reader = cmd.ExecuteReader())
                {
                    // If several records match, each overwrites the last, so the row ends with the
                    // last one read.
                    while (reader.Read())
                    {
                        Assign(model, reader);
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// Returns the first matching record. With none, it makes a new row with status 調剤中 and
        /// stores the ID on it through SaveStmByoinId.
        /// </summary>
        public IPrescriptionDBRow FindByStmByoinId(int id)
        {
            var sql = @"
                    SELECT Status, AccessCode, PrescriptionId, DispensingResultId, StmByoinId, IssueDate, DispensingDate, RegisteredAt
                    FROM ElectronicPrescription
                    WHERE StmByoinId = ?
                ";

            using (var conn = this.connectionFactory.Connect())
            using (var cmd = new OleDbCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@StmByoinId", id);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = CreateRow();
                        Assign(model, reader);
                        // Returning inside the loop stops at the first record; the using blocks
                        // still close the reader and the connection.
                        return model;
                    }
                }
            }

            var newModel = CreateRow();
            newModel.Status = PrescriptionStatus.調剤中;
            newModel.SaveStmByoinId(id);
            return newModel;
        }

        /// <summary>
        /// Reads the eight columns by name. Status is read with GetInt32 and no DBNull check, so a
        /// null Status would throw; every other column maps DBNull to null.
        /// </summary>
        private void Assign(PrescriptionDBRow model, OleDbDataReader reader)
        {
            model.Status = (PrescriptionStatus)reader.GetInt32(reader.GetOrdinal("Status"));
            model.AccessCode = reader.IsDBNull(reader.GetOrdinal("AccessCode")) ? null : reader.GetString(reader.GetOrdinal("AccessCode"));
            model.PrescriptionId = reader.IsDBNull(reader.GetOrdinal("PrescriptionId")) ? null : reader.GetString(reader.GetOrdinal("PrescriptionId"));
            model.DispensingResultId = reader.IsDBNull(reader.GetOrdinal("DispensingResultId")) ? null : reader.GetString(reader.GetOrdinal("DispensingResultId"));
            model.StmByoinId = reader.IsDBNull(reader.GetOrdinal("StmByoinId")) ? (int?)null : reader.GetInt32(reader.GetOrdinal("StmByoinId"));
            model.IssueDate = reader.IsDBNull(reader.GetOrdinal("IssueDate")) ? (DateTime?)null : reader.GetDateTime(reader.GetOrdinal("IssueDate"));
            model.DispensingDate = reader.IsDBNull(reader.GetOrdinal("DispensingDate")) ? (DateTime?)null : reader.GetDateTime(reader.GetOrdinal("DispensingDate"));
            model.RegisteredAt = reader.IsDBNull(reader.GetOrdinal("RegisteredAt")) ? (DateTime?)null : reader.GetDateTime(reader.GetOrdinal("RegisteredAt"));
        }

        public void Attach(I受付 受付)
        {
            foreach (var prescription in 受付.Children)
            {
                // Prescriptions without an 電子処方せんID are skipped.
                if (string.IsNullOrEmpty(prescription.電子処方せんID))
                    continue;
                // FindByPrescriptionId returns a row even when no record exists, so the paycode is
                // saved either way.
                FindByPrescriptionId(prescription.電子処方せんID).SaveStmByoinId(prescription.DataRow.paycode);
            }
        }

        public async Task<IEnumerable<IPrescriptionDBRow>> SearchAsync(PrescriptionStatus? status, DateTime? issueDateStart, DateTime? issueDateEnd, DateTime? dispensingDateStart, DateTime? dispensingDateEnd, DateTime? registerDateStart, DateTime? registerDateEnd, CancellationToken token)
        {
            // Fetching from the service happens only when both registration bounds are given;
            // otherwise only local data is searched.
            if (registerDateStart.HasValue && registerDateEnd.HasValue)
            {
                // The end day is included, as in the local search below: the list runs to its
                // last second.
                await this.FetchAsync(registerDateStart.Value, registerDateEnd.Value.Date.AddDays(1).AddSeconds(-1), token);
            }

            // The returned sequence is lazy: the query runs when it is enumerated, not when this
            // task completes.
            return this.Search(status, issueDateStart, issueDateEnd, dispensingDateStart, dispensingDateEnd, registerDateStart, registerDateEnd);
        }

        /// <summary>
        /// Asks for the dispensing results in the range and fetches them one at a time, awaiting
        /// each before the next; a missing body or list fetches nothing.
        /// </summary>
        private async Task FetchAsync(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            var result = await 調剤済み電子処方箋リストRequest.SendAsync(this.config, startDate, endDate, token);

            if (result.MessageBody?.DispensingResultList != null)
            {
                foreach (var 調剤実施結果IDリスト in result.MessageBody.DispensingResultList)
                {
                    await this.FetchAsync(調剤実施結果IDリスト.DispensingResultId, token);
                }
            }
        }

        private async Task FetchAsync(string dispensingResultId, CancellationToken token)
        {
            var response = await 調剤済み電子処方箋取得Request.SendAsync(this.config, dispensingResultId, token);
            var bin = response.MessageBody.DispensedPrescription;
            // The bytes are decoded as UTF-8 only to read the referenced prescription ID; the
            // undecoded bytes are what gets saved.
            var xml = Encoding.UTF8.GetString(bin);
            var result = DispensingXML.Parse(xml);

            FindByPrescriptionId(result.Dispensing.ReferencePrescription.PrescriptionId)
                .SaveDownloadedDispensingResult(bin);
        }

        /// <summary>
        /// Builds the WHERE clause and the parameter list side by side. OleDb placeholders are
        /// positional, so each Append must be added in the same order as its AddWithValue.
        /// </summary>
        private IEnumerable<IPrescriptionDBRow> Search(PrescriptionStatus? status, DateTime? issueDateStart, DateTime? issueDateEnd, DateTime? dispensingDateStart, DateTime? dispensingDateEnd, DateTime? registerDateStart, DateTime? registerDateEnd)
        {
            var sql = new StringBuilder();
            // Only records holding a prescription ID or a dispensing result ID are listed.
            sql.Append(@"
                SELECT Status, AccessCode, PrescriptionId, DispensingResultId, StmByoinId, IssueDate, DispensingDate, RegisteredAt
                FROM ElectronicPrescription
                WHERE (PrescriptionId IS NOT NULL OR DispensingResultId IS NOT NULL)
            ");

            using (var conn = this.connectionFactory.Connect())
            using (var cmd = new OleDbCommand())
            {
                if (status.HasValue)
                {
                    sql.Append(" AND Status = ?");
                    cmd.Parameters.AddWithValue("@Status", (int)status.Value);
                }
                // Start bounds use the date part only, so any time of day passed in is dropped.
                if (issueDateStart.HasValue)
                {
                    sql.Append(" AND IssueDate >= ?");
                    cmd.Parameters.AddWithValue("@IssueDateStart", issueDateStart.Value.Date);
                }
                if (issueDateEnd.HasValue)
                {
                    sql.Append(" AND IssueDate < ?");
                    // End bounds become "before the next midnight", so the whole end day is
                    // included: an end of day D at 15:00 becomes < D+1 00:00.
                    cmd.Parameters.AddWithValue("@IssueDateEnd", issueDateEnd.Value.Date.AddDays(1));
                }
                if (dispensingDateStart.HasValue)
                {
                    sql.Append(" AND DispensingDate >= ?");
                    cmd.Parameters.AddWithValue("@DispensingDateStart", dispensingDateStart.Value.Date);
                }
                if (dispensingDateEnd.HasValue)
                {
                    sql.Append(" AND DispensingDate < ?");
                    cmd.Parameters.AddWithValue("@DispensingDateEnd", dispensingDateEnd.Value.Date.AddDays(1));
                }
                if (registerDateStart.HasValue)
                {
                    sql.Append(" AND RegisteredAt >= ?");
                    cmd.Parameters.AddWithValue("@RegisterDateStart", registerDateStart.Value.Date);
                }
                if (registerDateEnd.HasValue)
                {
                    sql.Append(" AND RegisteredAt < ?");
                    cmd.Parameters.AddWithValue("@RegisterDateEnd", registerDateEnd.Value.Date.AddDays(1));
                }

                // Connection and text are set only after every clause has been appended, since the
                // SQL is still being built up to this point.
                cmd.Connection = conn;
                cmd.CommandText = sql.ToString();

                using (var reader = cmd.ExecuteReader())
                {
                    // Yielding inside the using blocks keeps the connection open until the caller
                    // finishes or disposes the enumeration.
                    while (reader.Read())
                    {
                        var model = CreateRow();
                        Assign(model, reader);
                        yield return model;
                    }
                }
            }
        }
    }
}
