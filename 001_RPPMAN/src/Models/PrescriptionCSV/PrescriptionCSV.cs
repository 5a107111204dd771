/*
 * Parses comma-separated prescription text into a list of typed records and exposes header values
 * by reading the first record of each kind on every property access. Load passes each row to
 * ParseRecord, which picks a record class from the integer in the first field, or makes a
 * VersionRecord when that field is not an integer. Rows that throw are kept in errors, and reading
 * goes on. The accessors, 剤List and EditData all read from Records, so Load must run before them;
 * the static Parse overloads build an instance and call Load in one step.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using RPPMAN.Models.PrescriptionCSV.Records;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace RPPMAN.Models.PrescriptionCSV
{
	public class PrescriptionCSV : IPrescriptionCSV
	{
		/// <summary>
		/// Cache filled on the first read of 剤List and reused after that.
		/// </summary>
		private IEnumerable<I剤情報> _剤List;
		private readonly List<IRecord> records = new List<IRecord>();
		/// <summary>
		/// Holds one ErrorInfo for each row that failed to read or parse; HasErrors and ErrorText
		/// are derived from it.
		/// </summary>
		private readonly List<ErrorInfo> errors = new List<ErrorInfo>();

		public PrescriptionCSV(IEditDataFactory factory)
		{
			this.患者List = null;
			this.Factory = factory;
			this.編集中の受付 = null;
		}
		public PrescriptionCSV(IEnumerable<I患者> 患者List, IEditDataFactory factory)
		{
			this.患者List = 患者List;
			this.Factory = factory;
			this.編集中の受付 = null;
		}
		/// <summary>
		/// Limits 患者List to the single patient of 編集中の受付; the argument must be non-null because its
		/// 患者 is read here.
		/// </summary>
		public PrescriptionCSV(I受付 編集中の受付, IEditDataFactory factory)
		{
			this.患者List = new[] { 編集中の受付.患者 };
			this.Factory = factory;
			this.編集中の受付 = 編集中の受付;
		}

		public IEnumerable<I患者> 患者List { get; }
		public I受付 編集中の受付 { get; }

		public IEditDataFactory Factory { get; }

		public ReadOnlyCollection<IRecord> Records => records.AsReadOnly();
		public bool HasErrors => errors.Count > 0;
		public string ErrorText => string.Join("\n", errors.Select(x => x.ToString()));

		/// <summary>
		/// Throws InvalidOperationException from First when no version record was loaded, unlike
		/// the accessors below, which fall back to a default.
		/// </summary>
		public string Version => this.Records.OfType<IVersionRecord>().First().Version;
		/// <summary>
		/// Each accessor rescans Records and uses only the first record of its type. When there is
		/// none, value results take the shown default or null, and most strings are null, but
		/// 医療機関郵便番号, 医療機関所在地, 医療機関電話番号 and 診療科名 give string.Empty.
		/// </summary>
		public 点数表コード 医療機関コード種別 => this.Records.OfType<I医療機関Record>().FirstOrDefault()?.種別 ?? 点数表コード.医科;
		public string 医療機関コード => this.Records.OfType<I医療機関Record>().FirstOrDefault()?.医療機関コード;
		public 都道府県コード 医療機関都道府県 => this.Records.OfType<I医療機関Record>().FirstOrDefault()?.都道府県 ?? 都道府県コード.NONE;
		public string 医療機関名称 => this.Records.OfType<I医療機関Record>().FirstOrDefault()?.名称;
		public string 医療機関郵便番号 => this.Records.OfType<I医療機関所在地Record>().FirstOrDefault() is I医療機関所在地Record r ? r.郵便番号 : string.Empty;
		public string 医療機関所在地 => this.Records.OfType<I医療機関所在地Record>().FirstOrDefault() is I医療機関所在地Record r ? r.所在地 : string.Empty;
		public string 医療機関電話番号 => this.Records.OfType<I医療機関電話Record>().FirstOrDefault() is I医療機関電話Record r ? r.電話番号 : string.Empty;
		public 診療科コード種別 診療科コード種別 => this.Records.OfType<I診療科Record>().FirstOrDefault()?.種別 ?? 診療科コード種別.コードなし;
		public 診療科コード? 診療科コード => this.Records.OfType<I診療科Record>().FirstOrDefault()?.コード;
		public string 診療科名 => this.Records.OfType<I診療科Record>().FirstOrDefault() is I診療科Record r ? r.名 : string.Empty;
		public string 医師コード => this.Records.OfType<I医師Record>().FirstOrDefault()?.コード;
		public string 医師カナ氏名 => this.Records.OfType<I医師Record>().FirstOrDefault()?.カナ氏名;
		public string 医師漢字氏名 => this.Records.OfType<I医師Record>().FirstOrDefault()?.漢字氏名;
		public string 患者コード => this.Records.OfType<I患者氏名Record>().FirstOrDefault()?.コード;
		public string 患者漢字氏名 => this.Records.OfType<I患者氏名Record>().FirstOrDefault()?.漢字氏名;
		public string 患者カナ氏名 => this.Records.OfType<I患者氏名Record>().FirstOrDefault()?.カナ氏名;
		public 男女区分コード 患者性別 => this.Records.OfType<I患者性別Record>().FirstOrDefault()?.性別 ?? 男女区分コード.NONE;
		public DateTime 患者生年月日 => this.Records.OfType<I患者生年月日Record>().FirstOrDefault()?.生年月日 ?? DateTime.MinValue;
		public 患者一部負担金区分コード? 一部負担金区分 => this.Records.OfType<I患者一部負担区分Record>().FirstOrDefault()?.一部負担金区分;
		public 保険種別コード? 保険種別 => this.Records.OfType<I保険種別Record>().FirstOrDefault()?.保険種別;
		public string 保険者番号 => this.Records.OfType<I保険者番号Record>().FirstOrDefault()?.保険者番号;
		public string 被保険者証記号 => this.Records.OfType<I記号番号Record>().FirstOrDefault()?.記号;
		/// <summary>
		/// The number and the branch number go through StrConv with VbStrConv.Narrow, so wide
		/// characters come back in narrow form; with no 記号番号 record the result is null.
		/// </summary>
		public string 被保険者証番号 => this.Records.OfType<I記号番号Record>().FirstOrDefault()?.番号 is string x ? Strings.StrConv(x, VbStrConv.Narrow, 1041) : null;
		/// <summary>
		/// With no 記号番号 record this falls back to 被保険者_被扶養者コード.被保険者.
		/// </summary>
		public 被保険者_被扶養者コード 被保険者_被扶養者 => this.Records.OfType<I記号番号Record>().FirstOrDefault()?.被保険者_被扶養者 ?? 被保険者_被扶養者コード.被保険者;
		public string 被保険者証枝番 => this.Records.OfType<I記号番号Record>().FirstOrDefault()?.枝番 is string x ? Strings.StrConv(x, VbStrConv.Narrow, 1041) : null;
		/// <summary>
		/// Unlike the single-value accessors, returns every 公費 record, filtered again on each
		/// enumeration.
		/// </summary>
		public IEnumerable<I公費Record> 公費List => this.Records.OfType<I公費Record>();
		public string 特殊公費負担者番号 => this.Records.OfType<I特殊公費Record>().FirstOrDefault()?.負担者番号;
		public string 特殊公費受給者番号 => this.Records.OfType<I特殊公費Record>().FirstOrDefault()?.受給者番号;
		public DateTime 処方せん交付年月日 => this.Records.OfType<I処方せん交付年月日Record>().FirstOrDefault()?.交付年月日 ?? DateTime.MinValue;
		public DateTime? 使用期限年月日 => this.Records.OfType<I使用期限年月日Record>().FirstOrDefault()?.使用期限年月日;
		public int? 分割回数 => this.Records.OfType<I分割指示Record>().FirstOrDefault()?.分割回数;
		public int? 分割回 => this.Records.OfType<I分割指示Record>().FirstOrDefault()?.分割回;
		public int? 総使用回数 => this.Records.OfType<Iリフィル処方箋情報Record>().FirstOrDefault()?.総使用回数;
		public IEnumerable<I備考Record> 備考List => this.Records.OfType<I備考Record>();

		public IEnumerable<I剤情報> 剤List
		{
			get
			{
				if (this._剤List == null)
				{
					// Builds one C剤情報 for each 剤形 record (type 101), passing this object, the full
					// record list and that record's RP番号; ToList fixes the result, so later reads
					// return the same objects.
					this._剤List = this.Records.OfType<I剤形Record>().Select(record => new C剤情報(this, this.Records, record.RP番号)).ToList();
				}
				return this._剤List;
			}
		}

		private I処方せん editData;
		public I処方せん EditData
		{
			get
			{
                // With a null Factory nothing is created and null is returned; otherwise
                // Create処方せん runs once and its result is kept.
                if (this.editData == null && this.Factory != null)
                    this.editData = this.Factory.Create処方せん(this);
                return this.editData;
			}
		}

		public static IPrescriptionCSV Parse(string str, IEditDataFactory factory)
		{
            // Only this overload returns null for null or empty input; the others always call
            // Load, which leaves Records empty for null.
            if (string.IsNullOrEmpty(str)) return null;

            var prescriptionCsv = new PrescriptionCSV(factory);
			prescriptionCsv.Load(str);
			return prescriptionCsv;
		}
		public static IPrescriptionCSV Parse(string str, IEnumerable<I患者> 患者List, IEditDataFactory factory)
		{
			var prescriptionCsv = new PrescriptionCSV(患者List, factory);
			prescriptionCsv.Load(str);
			return prescriptionCsv;
		}
		public static IPrescriptionCSV Parse(string str, I受付 編集中の受付, IEditDataFactory factory)
		{
			var prescriptionCsv = new PrescriptionCSV(編集中の受付, factory);
			prescriptionCsv.Load(str);
			return prescriptionCsv;
		}
		public void Load(string str)
		{
			// Clears earlier records so that a second Load replaces them instead of appending to
			// them.
			records.Clear();
			if (str == null)
			{
				return;
			}
			// The string is encoded and decoded with the same Encoding.Default, so TextFieldParser
			// can split it into comma-delimited rows.
			using (var stream = new MemoryStream(Encoding.Default.GetBytes(str)))
			using (var parser = new TextFieldParser(stream, Encoding.Default))
			{
				parser.TextFieldType = FieldType.Delimited;
				parser.SetDelimiters(",");
				// Zero-based index of the row being read; it also advances after failed rows, so
				// error numbers match row positions.
				var lineNo = 0;
				while (!parser.EndOfData)
				{
					// Declared outside the try so the catch can tell whether ReadFields itself
					// failed (fields still null) or a later step did.
					RecordFields fields = null;
					try
					{
						fields = new RecordFields(parser.ReadFields());
						var record = ParseRecord(fields);
						records.Add(record);
						// A non-matching version row is kept, and the rest of the input is
						// skipped. For example, a first field of ABC ends loading here, while
						// JAHIS10 lets it continue.
						if (record is VersionRecord versionRecord && !versionRecord.Is処方せん)
						{
							return;
						}
					}
					catch (Exception ex)
					{
						// When ReadFields threw, the raw text from parser.ErrorLine is stored as a
						// one-field row instead.
						errors.Add(new ErrorInfo(lineNo, fields ?? new RecordFields(new[] { parser.ErrorLine }), ex));
					}
					lineNo++;
				}
			}
		}

		private IRecord ParseRecord(RecordFields fields)
		{
			// An empty or non-numeric first field is treated as the version row; numeric values
			// are mapped below by record number.
			if (!int.TryParse(fields[0], out int レコード番号))
			{
				return new VersionRecord(fields);
			}
			switch (レコード番号)
			{
				case 1:
					return new 医療機関Record(fields);
				case 2:
					return new 医療機関所在地Record(fields);
				case 3:
					return new 医療機関電話Record(fields);
				case 4:
					return new 診療科Record(fields);
				case 5:
					return new 医師Record(fields);
				case 11:
					return new 患者氏名Record(fields);
				case 12:
					return new 患者性別Record(fields);
				case 13:
					return new 患者生年月日Record(fields);
				case 14:
					return new 患者一部負担区分Record(fields);
				case 21:
					return new 保険種別Record(fields);
				case 22:
					return new 保険者番号Record(fields);
				case 23:
					return new 記号番号Record(fields);
				case 24:
					return new 負担_給付率Record(fields);
				case 25:
					return new 職務上の事由Record(fields);
				// Record numbers 27, 28 and 29 all build a 公費Record.
				case 27:
				case 28:
				case 29:
					return new 公費Record(fields);
				case 30:
					return new 特殊公費Record(fields);
				case 31:
					return new レセプト種別Record(fields);
				case 51:
					return new 処方せん交付年月日Record(fields);
				case 52:
					return new 使用期限年月日Record(fields);
				// Record numbers 60 and 61 both build a 麻薬施用Record.
				case 60:
				case 61:
					return new 麻薬施用Record(fields);
				case 62:
					return new 残薬確認欄Record(fields);
				case 63:
					return new 分割指示Record(fields);
				case 64:
					return new リフィル処方箋情報Record(fields);
				case 81:
					return new 備考Record(fields);
				case 82:
					return new 処方せん番号Record(fields);
				case 101:
					return new 剤形Record(fields);
				case 102:
					return new 分割指示調剤数量Record(fields);
				case 111:
					return new 用法Record(fields);
				case 181:
					return new 用法補足Record(fields);
				case 201:
					return new 薬品Record(fields);
				case 211:
					return new 単位変換Record(fields);
				case 221:
					return new 不均等Record(fields);
				case 231:
					return new 負担区分Record(fields);
				case 241:
					return new 一回服用量Record(fields);
				case 281:
					return new 薬品補足Record(fields);
				case 301:
					return new 提供診療情報Record(fields);
				case 302:
					return new 検査値データ等Record(fields);
				// An unlisted number, such as 99, throws here; Load catches the exception, records
				// it as an error for that row and keeps reading.
				default:
					throw new NotImplementedException($"Unknown record type: {レコード番号}");
			}
		}
	}
}
