/*
 * Builds, serializes and restores the medication-information request message. Callers use
 * SendAsync to send the message directly, or Create to get only its XML text. Both paths fill a
 * fresh instance through SetData from the configuration and the patient search data. ToXML writes
 * a header with insurer and card identifiers and a body with a month range and a file category.
 * Load reads the same layout back, using the same forced-Gregorian culture for the months.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 薬剤・特定健診等情報取得要求
	/// API識別ID : YZKsiquc01req
	/// </summary>
	public class 薬剤情報等Request : MessageBase
	{
		#region 継承したプロパティ
		/// <summary>
		/// These three fixed identifiers are inherited overrides that label this message type for
		/// the shared MessageBase machinery.
		/// </summary>
		public override string 外部インターフェース名 => "薬剤情報等閲覧要求";
		public override string API識別ID => "YZKsiquc01req";
		public override string 外部IF_ID => "YZK-IF-001";
		#endregion

		#region 追加したプロパティ
		/// <summary>
		/// 医療提供施設コード
		/// </summary>
		public string MedicalInstitutionCode { get; set; }

		/// <summary>
		/// 保険者番号
		/// </summary>
		public string InsurerNumber { get; set; }

		/// <summary>
		/// 被保険者証（被扶養者証）記号
		/// </summary>
		public string InsuranceCardSymbol { get; set; }

		/// <summary>
		/// 被保険者証（被扶養者証）番号
		/// </summary>
		public string InsuredPersonIdentificationNumber { get; set; }

		/// <summary>
		/// 被保険者証枝番
		/// </summary>
		public string BranchNumber { get; set; }

		/// <summary>
		/// 対象調剤年月（開始）
		/// </summary>
		public DateTime StartDate { get; set; }

		/// <summary>
		/// 対象調剤年月（終了）
		/// </summary>
		public DateTime EndDate { get; set; }

		/// <summary>
		/// 要求ファイル種別
		/// </summary>
		public 要求ファイル種別_薬剤診療 FileCategory { get; set; }
		#endregion

		#region 静的メソッド
		/// <summary>
		/// 薬剤・特定健診等情報取得要求電文を送信
		/// </summary>
		/// <param name="token"></param>
		/// <param name="config"></param>
		/// <param name="searchInfo"></param>
		/// <param name="fileCategory"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public static async Task<薬剤情報等Response> SendAsync(CancellationToken token, IConfig config, QualificationConfirmSearchInfo searchInfo,要求ファイル種別_薬剤診療 fileCategory, DateTime startDate, DateTime endDate) {
			// A new instance is filled before sending, so no request state is shared between
			// calls.
			var request = new 薬剤情報等Request();
			request.SetData(config, searchInfo, fileCategory, startDate, endDate);
			// The `as` cast yields null instead of throwing when the base send returns anything
			// other than a 薬剤情報等Response.
			return await request.SendAsyncBase(config, token) as 薬剤情報等Response;
		}

		/// <summary>
		/// 薬剤情報等要求電文(XML)を生成
		/// </summary>
		/// <param name="config"></param>
		/// <param name="searchInfo"></param>
		/// <returns></returns>
		public static string Create(IConfig config, QualificationConfirmSearchInfo searchInfo, 要求ファイル種別_薬剤診療 fileCategory, DateTime startDate, DateTime endDate) {

			// Create<T> is given a callback that fills the instance it creates. This keeps the
			// filling logic identical to SendAsync's.
			return Create<薬剤情報等Request>(config, x => {
				x.SetData(config, searchInfo,fileCategory,startDate,endDate);
			});
		}

		#endregion

		#region オーバーライドメソッド
		public override XElement ToXML() {
			// The Gregorian calendar is forced so that "yyyy" is always the Western year, even if
			// user overrides select a different calendar.
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();

			var messageHeader = new XElement("MessageHeader");
			messageHeader.Add(new XElement("MedicalInstitutionCode", MedicalInstitutionCode));
			messageHeader.Add(new XElement("InsurerNumber", InsurerNumber));
			// The symbol and branch number are optional. They are left out when null or empty, and
			// Load turns their absence back into null.
			if (!string.IsNullOrEmpty(InsuranceCardSymbol)) {
				messageHeader.Add(new XElement("InsuranceCardSymbol", InsuranceCardSymbol));
			}
			messageHeader.Add(new XElement("InsuredPersonIdentificationNumber", InsuredPersonIdentificationNumber));
			if (!string.IsNullOrEmpty(BranchNumber)) {
				messageHeader.Add(new XElement("BranchNumber", BranchNumber));
			}

			var messageBody = new XElement("MessageBody");
			// Only the year and month are written, as six digits. Any day or time in StartDate and
			// EndDate is dropped here.
			messageBody.Add(new XElement("StartDate", StartDate.ToString("yyyyMM", culture)));
			messageBody.Add(new XElement("EndDate", EndDate.ToString("yyyyMM", culture)));
			// The category is written as its underlying integer value.
			messageBody.Add(new XElement("FileCategory", (int)FileCategory));

			return new XElement("XmlMsg", messageHeader, messageBody);
		}
		#endregion

		#region private メソッド
		private void SetData(IConfig config, QualificationConfirmSearchInfo searchInfo, 要求ファイル種別_薬剤診療 fileCategory, DateTime startDate, DateTime endDate) {
			// The institution code comes from configuration, and the patient identifiers come from
			// the search data. The two date bounds and the category are taken as given, with no
			// check that start is not after end.
			this.MedicalInstitutionCode = config.Get医療機関コード();
			this.InsurerNumber = searchInfo.InsurerNumber;
			this.InsuranceCardSymbol = searchInfo.InsuredCardSymbol;
			this.InsuredPersonIdentificationNumber = searchInfo.InsuredIdentificationNumber;
			this.BranchNumber = searchInfo.InsuredBranchNumber;
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.FileCategory = fileCategory;
		}
		#endregion

		#region 注意：static Loadメソッドの定義が書けない。
		// XMLからクラスを復元するために、lordメソッドは、
		// 継承クラス各クラスごとに、staticメソッドで再定義すること

		/// <summary>
		/// XMLからクラスを復元する
		/// </summary>
		/// <param name="uri"></param>
		/// <returns></returns>
		public static 薬剤情報等Request Load(string uri)
		{
			return LoadResult<薬剤情報等Request>(uri);
		}

		#endregion

		#region オーバーライドメソッド
		/// <summary>
		/// The elements are read by name, so their order in the XML does not matter.
		/// MedicalInstitutionCode, InsurerNumber, InsuredPersonIdentificationNumber and
		/// FileCategory are required, and a missing one throws.
		/// </summary>
		protected override void Load(XElement doc) {
			var header = doc.Element("MessageHeader");
			this.MedicalInstitutionCode = header.Element("MedicalInstitutionCode").Value;
			this.InsurerNumber = header.Element("InsurerNumber").Value;
			this.InsuranceCardSymbol = header.Element("InsuranceCardSymbol")?.Value;
			this.InsuredPersonIdentificationNumber = header.Element("InsuredPersonIdentificationNumber").Value;
			this.BranchNumber = header.Element("BranchNumber")?.Value;

			var body = doc.Element("MessageBody");

			// The culture here must match ToXML's, so that a six-digit month written there parses
			// back to the first day of that month at midnight.
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();
			var date = body.Element("StartDate")?.Value;
			// A missing or malformed month is skipped silently, so StartDate and EndDate then keep
			// whatever value they already held.
			if (date != null && DateTime.TryParseExact(date, "yyyyMM", culture, DateTimeStyles.AssumeLocal, out var v1)) {
				this.StartDate = v1;
			}
			date = body.Element("EndDate")?.Value;
			if (date != null && DateTime.TryParseExact(date, "yyyyMM", culture, DateTimeStyles.AssumeLocal, out var v2)) {
				this.EndDate = v2;
			}
			// FileCategory has no null guard, so this element must be present.
			this.FileCategory = Parse.Enum<要求ファイル種別_薬剤診療>(body.Element("FileCategory").Value);
		}
		#endregion
	}
}
