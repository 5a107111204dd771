/*
 * Holds one electronic prescription's state and keeps it in step with an ElectronicPrescription
 * database table and XML files under the data directory. The save methods set fields, write the
 * prescription or dispensing-result XML named after its ID, and then upsert the row. The row key
 * is PrescriptionId, or StmByoinId when PrescriptionId is null. The async cancel, withdraw and
 * undo methods send a request built from config and the relevant ID. They change and persist the
 * row only when the result level is not Error, and they return the results in every case.
 */
using RPPMAN.Factories;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.PrescriptionXML;
using RPPMAN.ModelInterfaces;
using RPPMAN.Providers;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RPPMAN.Models
{
    public class PrescriptionDBRow : IPrescriptionDBRow
    {
        private readonly IConfig config;
        private readonly IReceptConnectionFactory connectionFactory;
        private readonly IDirectoryProvider directoryProvider;
        private readonly IEditDataFactory editDataFactory;

        public PrescriptionDBRow(IConfig config, IReceptConnectionFactory connectionFactory, IDirectoryProvider directoryProvider, IEditDataFactory editDataFactory)
        {
            this.config = config;
            this.connectionFactory = connectionFactory;
            this.directoryProvider = directoryProvider;
            this.editDataFactory = editDataFactory;
        }

        /// <summary>
        /// Stored as its integer value in the Status column.
        /// </summary>
        public PrescriptionStatus Status { get; set; }
        public string? AccessCode { get; set; }
        public string? PrescriptionId { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? DispensingDate { get; set; }
        public DateTime? RegisteredAt { get; set; }
        /// <summary>
        /// Reads from disk on each access, from the file named after PrescriptionId in the 電子処方せん
        /// folder, after asking the provider to create that folder.
        /// </summary>
        public RPPMAN.Models.PrescriptionXML.PrescriptionXML PrescriptionXML
        {
            get
            {
                var directory = Path.Combine(directoryProvider.GetDataDirectory(), "電子処方せん");
                directoryProvider.CreateDirectory(directory);             
                return RPPMAN.Models.PrescriptionXML.PrescriptionXML.Load(Path.Combine(directory, $"{PrescriptionId}.xml"));
            }
        }
        public string? DispensingResultId { get; set; }
        /// <summary>
        /// Loads on demand in the same way as PrescriptionXML, keyed by DispensingResultId in the
        /// 調剤済電子処方せん folder.
        /// </summary>
        public DispensingXML DispensingXML
        {
            get
            {
                var directory = Path.Combine(directoryProvider.GetDataDirectory(), "調剤済電子処方せん");
                directoryProvider.CreateDirectory(directory);                
                return DispensingXML.Load(Path.Combine(directory, $"{DispensingResultId}.xml"));
            }
        }
        public int? StmByoinId { get; set; }

        /// <summary>
        /// PrescriptionId is not set here, so it must already hold the ID used for the file name
        /// and the row key. The bytes are parsed only to read the issue date from the embedded CSV
        /// document; the file stores the raw bytes unchanged.
        /// </summary>
        public void SavePrescription(string accessCode, byte[] prescription)
        { 
            Status = PrescriptionStatus.調剤中;
            AccessCode = accessCode;
            var prescriptionXML = RPPMAN.Models.PrescriptionXML.PrescriptionXML.Parse(prescription);
            var csv = new PrescriptionCSV.PrescriptionCSV(editDataFactory);
            csv.Load(prescriptionXML.Prescription.PrescriptionDocument);
            IssueDate = csv.処方せん交付年月日;
            SavePrescriptionXML(prescription);
            SaveDB();
        }

        /// <summary>
        /// Persists only this ID; when PrescriptionId is null, the row is found or created by this
        /// value.
        /// </summary>
        public void SaveStmByoinId(int? stmByoinId)
        {
            StmByoinId = stmByoinId;
            SaveDB();
        }

        /// <summary>
        /// DispensingResultId is set from the parsed XML before the file is written, because the
        /// file name comes from it. RegisteredAt takes the current local time.
        /// </summary>
        public void SaveDispensingResult(byte[] dispensing, DateTime dispensingDate)
        {
            var dispensingXML = DispensingXML.Parse(Encoding.UTF8.GetString(dispensing));
            Status = PrescriptionStatus.調剤済;
            DispensingResultId = dispensingXML.DispensingId;
            DispensingDate = dispensingDate;
            RegisteredAt = DateTime.Now;
            SaveDispensingResultXML(dispensing);
            SaveDB();
        }

        /// <summary>
        /// Unlike SaveDispensingResult, both dates come from the CSV inside the downloaded result
        /// and stay null if no line carries them. The prescription file is rebuilt from the
        /// reference prescription that the result contains.
        /// </summary>
        public void SaveDownloadedDispensingResult(byte[] dispensing)
        {
            var dispensingXML = DispensingXML.Parse(Encoding.UTF8.GetString(dispensing));
            Status = PrescriptionStatus.調剤済;
            DispensingResultId = dispensingXML.DispensingId;
            var date = GetDispensingDate(dispensingXML.Dispensing.DispensingDocument);
            DispensingDate = date;
            RegisteredAt = date;
            SaveDispensingResultXML(dispensing);
            SavePrescriptionFromDownloadedDispensing(dispensingXML);
            SaveDB();
        }

        /// <summary>
        /// Scans for the first line whose first field is 5 and whose second field parses as
        /// yyyyMMdd; a line such as 5,YYYYMMDD,... yields that day at midnight. Null input or no
        /// match gives null.
        /// </summary>
        private DateTime? GetDispensingDate(string dispensingCSV)
        {
            if (dispensingCSV == null)
                return null;
            CultureInfo culture = new CultureInfo("ja-JP", true);
            // Pins the calendar to Gregorian so that yyyy is read as a Western year.
            culture.DateTimeFormat.Calendar = new GregorianCalendar();
            var lines = dispensingCSV.Split('\n');
            foreach (var line in lines)
            {
                var items = line.Split(',');
                if (items[0] == "5" &&
                    DateTime.TryParseExact(items[1], "yyyyMMdd", culture, DateTimeStyles.AssumeLocal, out var date))
                    return date;
            }
            return null;
        }

        private void SavePrescriptionFromDownloadedDispensing(DispensingXML dispensing)
        {
            var csv = new PrescriptionCSV.PrescriptionCSV(editDataFactory);
            csv.Load(dispensing.Dispensing.ReferencePrescription.PrescriptionDocument);
            IssueDate = csv.処方せん交付年月日;
            // The rebuilt document holds only the reference prescription and replaces any earlier
            // file with the same PrescriptionId.
            var xml = new RPPMAN.Models.PrescriptionXML.PrescriptionXML();
            xml.Prescription = dispensing.Dispensing.ReferencePrescription;
            SavePrescriptionXML(xml);
        }

        private void SavePrescriptionXML(RPPMAN.Models.PrescriptionXML.PrescriptionXML prescription)
        {
            var directory = Path.Combine(directoryProvider.GetDataDirectory(), "電子処方せん");
            directoryProvider.CreateDirectory(directory);            
            var path = Path.Combine(directory, $"{PrescriptionId}.xml");
            var xml = prescription.ToXML();
            // ToString on the returned XML node omits a declaration, so one is prepended, and
            // DisableFormatting keeps the output without added whitespace. WriteAllText writes
            // UTF-8 by default, which matches the declaration.
            var text = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                xml.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            File.WriteAllText(path, text);
        }

        private void SavePrescriptionXML(byte[] prescription)
        {
            var directory = Path.Combine(directoryProvider.GetDataDirectory(), "電子処方せん");
            directoryProvider.CreateDirectory(directory);            
            var path = Path.Combine(directory, $"{PrescriptionId}.xml");
            File.WriteAllBytes(path, prescription);
        }

        private void SaveDispensingResultXML(byte[] dispensing)
        {
            var directory = Path.Combine(directoryProvider.GetDataDirectory(), "調剤済電子処方せん");
            directoryProvider.CreateDirectory(directory);            
            var path = Path.Combine(directory, $"{DispensingResultId}.xml");
            File.WriteAllBytes(path, dispensing);
        }

        private void SaveDB()
        {
            // Without a PrescriptionId, the row is keyed by StmByoinId instead.
            if(PrescriptionId == null)
            {
                SaveDBNoPrescription();
                return;
            }
            // Looks up an existing row first: a hit means UPDATE and no hit means INSERT.
            var selectSql = "SELECT Id FROM ElectronicPrescription WHERE PrescriptionId = ?";
            // The connection stays open for both commands and is disposed when the method ends.
            using var cn = connectionFactory.Connect();
            object? id = null;
            using (var cmd = new OleDbCommand(selectSql, cn))
            {
                cmd.Parameters.AddWithValue("@PrescriptionId", PrescriptionId);
                id = cmd.ExecuteScalar();
            }
            string sql;
            if (id != null)
            {
                // OleDb binds ? parameters by position, not by name, so the Add calls below must
                // follow this column order. PrescriptionId comes last in both statements, so one
                // parameter list fits either one.
                sql = @"
                        UPDATE ElectronicPrescription
                        SET
                            Status = ?, 
                            AccessCode = ?,
                            DispensingResultId = ?,
                            StmByoinId = ?,
                            IssueDate = ?,
                            DispensingDate = ?,
                            RegisteredAt = ?
                        WHERE PrescriptionId = ?
                    ";
            }
            else
            {
                sql = @"
                        INSERT INTO ElectronicPrescription
                        (Status, AccessCode, DispensingResultId, StmByoinId, IssueDate, DispensingDate, RegisteredAt, PrescriptionId)
                        VALUES
                        (?, ?, ?, ?, ?, ?, ?, ?)
                    ";
            }

            using var cmd1 = new OleDbCommand(sql, cn);
            cmd1.Parameters.AddWithValue("@Status", (int)Status);
            cmd1.Parameters.AddWithValue("@AccessCode", AccessCode ?? (object)DBNull.Value);
            cmd1.Parameters.AddWithValue("@DispensingResultId", DispensingResultId ?? (object)DBNull.Value);
            cmd1.Parameters.AddWithValue("@StmByoinId", StmByoinId.HasValue ? (object)StmByoinId.Value : DBNull.Value);
            cmd1.Parameters.AddWithValue("@IssueDate", IssueDate.HasValue ? (object)IssueDate.Value : DBNull.Value);
            cmd1.Parameters.AddWithValue("@DispensingDate", DispensingDate.HasValue ? (object)DispensingDate.Value : DBNull.Value);
            if(RegisteredAt.HasValue)
            {
                var date = RegisteredAt.Value;
                // Drops the sub-second part, so 12:34:56.789 becomes 12:34:56.
                date = date.AddTicks(-(date.Ticks % TimeSpan.TicksPerSecond));
                cmd1.Parameters.AddWithValue("@RegisteredAt", date);
            }
            else
            {
                cmd1.Parameters.AddWithValue("@RegisteredAt", DBNull.Value);
            }
            
            cmd1.Parameters.AddWithValue("@PrescriptionId", PrescriptionId ?? (object)DBNull.Value);
            cmd1.ExecuteNonQuery();
        }

        private void SaveDBNoPrescription()
        {
            // Mirrors SaveDB but is keyed by StmByoinId: StmByoinId is the last parameter, and
            // PrescriptionId is written as an ordinary column.
            var selectSql = "SELECT Id FROM ElectronicPrescription WHERE StmByoinId = ?";
            using var cn = connectionFactory.Connect();
            object? id = null;
            using (var cmd = new OleDbCommand(selectSql, cn))
            {
                cmd.Parameters.AddWithValue("@StmByoinId", StmByoinId);
                id = cmd.ExecuteScalar();
            }
            string sql;
            if (id != null)
            {
                sql = @"
                        UPDATE ElectronicPrescription
                        SET
                            Status = ?, 
                            AccessCode = ?,
                            PrescriptionId = ?,
                            DispensingResultId = ?,                            
                            IssueDate = ?,
                            DispensingDate = ?,
                            RegisteredAt = ?
                        WHERE StmByoinId = ?
                    ";
            }
            else
            {
                sql = @"
                        INSERT INTO ElectronicPrescription
                        (Status, AccessCode, PrescriptionId, DispensingResultId, IssueDate, DispensingDate, RegisteredAt, StmByoinId)
                        VALUES
                        (?, ?, ?, ?, ?, ?, ?, ?)
                    ";
            }

            using var cmd1 = new OleDbCommand(sql, cn);
            cmd1.Parameters.AddWithValue("@Status", (int)Status);
            cmd1.Parameters.AddWithValue("@AccessCode", AccessCode ?? (object)DBNull.Value);
            cmd1.Parameters.AddWithValue("@PrescriptionId", PrescriptionId ?? (object)DBNull.Value);
            cmd1.Parameters.AddWithValue("@DispensingResultId", DispensingResultId ?? (object)DBNull.Value);            
            cmd1.Parameters.AddWithValue("@IssueDate", IssueDate.HasValue ? (object)IssueDate.Value : DBNull.Value);
            cmd1.Parameters.AddWithValue("@DispensingDate", DispensingDate.HasValue ? (object)DispensingDate.Value : DBNull.Value);
            if (RegisteredAt.HasValue)
            {
                var date = RegisteredAt.Value;
                date = date.AddTicks(-(date.Ticks % TimeSpan.TicksPerSecond));
                cmd1.Parameters.AddWithValue("@RegisteredAt", date);
            }
            else
            {
                cmd1.Parameters.AddWithValue("@RegisteredAt", DBNull.Value);
            }
            cmd1.Parameters.AddWithValue("@StmByoinId", StmByoinId.HasValue ? (object)StmByoinId.Value : DBNull.Value);
            cmd1.ExecuteNonQuery();
        }

        public async Task<IEnumerable<ResultItem>> 処方せん受付取消(CancellationToken token)
        {
            // Cancels the reception; the status returns to 未受付 unless the result level is Error.
            var res = await 処方せん受付取消Request.SendAsync(config, PrescriptionId, token);
            if(ResultList.Level(res.ResultList) != ResultItemLevel.Error)
            {
                Status = PrescriptionStatus.未受付;
                SaveDB();
            }
            return res.ResultList;
        }

        public async Task<IEnumerable<ResultItem>> 調剤結果取消(CancellationToken token)
        {
            // Clears the stored result ID but leaves Status and the result XML file as they are.
            var res = await 調剤結果取消Request.SendAsync(config, DispensingResultId, token);
            if (ResultList.Level(res.ResultList) != ResultItemLevel.Error)
            {
                DispensingResultId = null;
                SaveDB();
            }
            return res.ResultList;
        }

        public async Task<IEnumerable<ResultItem>> 処方せん回収(string reason, CancellationToken token)
        {
            // Withdraws the prescription with the given reason; on success the status becomes 無効.
            var res = await 処方せん回収Request.SendAsync(config, PrescriptionId, reason, token);
            if (ResultList.Level(res.ResultList) != ResultItemLevel.Error)
            {
                Status = PrescriptionStatus.無効;
                SaveDB();
            }
            return res.ResultList;
        }

        public async Task<IEnumerable<ResultItem>> 処方せん回収Undo(CancellationToken token)
        {
            // Undoes a withdrawal; on success the status goes back to 調剤中.
            var res = await 処方せん回収UNDORequest.SendAsync(config, PrescriptionId, token);
            if (ResultList.Level(res.ResultList) != ResultItemLevel.Error)
            {
                Status = PrescriptionStatus.調剤中;
                SaveDB();
            }
            return res.ResultList;
        }

    }
}
