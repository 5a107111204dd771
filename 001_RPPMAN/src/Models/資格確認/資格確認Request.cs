/*
 * Builds, sends and restores the qualification-confirmation request message. SendAsync and Create
 * both fill a fresh instance through SetData, which takes the institution code from configuration
 * and keeps the caller's search-data object. ToXML puts the confirmation date and the institution
 * code in the header and the search data's own XML in the body. Load rebuilds the search data
 * first, because the date property is stored inside it.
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
	/// 資格確認要求
	/// API識別ID : OQSsiquc01req
	/// 
	/// 資格確認要求(OUP/送信)に含まれる各電文の赤字項目定義において、
	/// 以下の項目が記載されている場合には、必須項目として扱ってください。
	/// ・（赤字） REQ_医療機関番号有無＝”有”の時
	/// </summary>
	public class 資格確認Request : MessageBase
	{
		#region 継承したプロパティ
		public override string 外部インターフェース名 => "資格確認要求";
		public override string API識別ID => "OQSsiquc01req";
		public override string 外部IF_ID => "OQS-IF-001";
		#endregion

		#region 追加したプロパティ
		/// <summary>
		/// 資格確認年月日(yyyyMMdd)
		/// </summary>
		public DateTime QualificationConfirmationDate
		{
			// This property has no storage of its own. Reading or writing it goes through
			// SearchInfo, so SearchInfo must be set first or a NullReferenceException follows.
			get
			{
				return this.SearchInfo.QualificationConfirmationDate;
			}
			set
			{
				this.SearchInfo.QualificationConfirmationDate = value;
			}
		}

		/// <summary>
		/// 医療提供施設コード
		/// </summary>
		public string MedicalInstitutionCode { get; set; }

		/// <summary>
		/// 資格確認検索データ
		/// </summary>
		public QualificationConfirmSearchInfo SearchInfo { get; set; }
		#endregion

		#region 静的メソッド
		/// <summary>
		/// 資格確認要求電文を送信
		/// </summary>
		/// <param name="token"></param>
		/// <param name="config"></param>
		/// <param name="searchInfo"></param>
		/// <returns></returns>
		public static async Task<資格確認Response> SendAsync(IConfig config, QualificationConfirmSearchInfo searchInfo, CancellationToken token) {
			var request = new 資格確認Request();
			request.SetData(config, searchInfo);
			// The `as` cast returns null instead of throwing if the base send yields anything
			// other than a 資格確認Response.
			return await request.SendAsyncBase(config, token) as 資格確認Response;
		}

		/// <summary>
		/// 資格確認要求電(XML)を生成
		/// </summary>
		/// <param name="config"></param>
		/// <param name="searchInfo"></param>
		/// <returns></returns>
		public static string Create(IConfig config,QualificationConfirmSearchInfo searchInfo) {

			// Create<T> receives a callback that fills its new instance, which keeps this path
			// identical to SendAsync's setup.
			return Create<資格確認Request>(config, x => {
				x.SetData(config, searchInfo);
			});
		}

		#endregion

		#region オーバーライドメソッド
		public override XElement ToXML() {

			// The Gregorian calendar is forced so that the eight-digit "yyyyMMdd" date uses the
			// Western year.
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();

			return new XElement("XmlMsg", 
				new XElement("MessageHeader", 
					new XElement("QualificationConfirmationDate", this.QualificationConfirmationDate.ToString("yyyyMMdd",culture)),
					new XElement("MedicalInstitutionCode", this.MedicalInstitutionCode)),
				new XElement("MessageBody",
					this.SearchInfo.ToXML()));
		}
		#endregion

		#region private メソッド
		private void SetData(IConfig config, QualificationConfirmSearchInfo searchInfo) {
			this.MedicalInstitutionCode = config.Get医療機関コード();
			// The caller's object is stored as is, so setting QualificationConfirmationDate on
			// this request changes the caller's search data too.
			this.SearchInfo = searchInfo;
		}
		#endregion

		#region 注意：static Loadメソッドの定義が書けない。
		// XMLからクラスを復元するために、lordメソッドは、
		// 継承クラス各クラスごとに、staticメソッドで再定義すること

		public static 資格確認Request Load(string uri) {
			return LoadResult<資格確認Request>(uri);
		}

		#endregion

		#region オーバーライドメソッド
		protected override void Load(XElement doc) {
			var header = doc.Element("MessageHeader");
			var body = doc.Element("MessageBody");

			// MedicalInstitutionCode, the body's QualificationConfirmSearchInfo element and
			// QualificationConfirmationDate are all read without null guards.
			this.MedicalInstitutionCode = header.Element("MedicalInstitutionCode").Value;
			var docSearchInfo = body.Element("QualificationConfirmSearchInfo");
			// SearchInfo has to exist before the date assignment below, because the date setter
			// writes into it.
			this.SearchInfo = new QualificationConfirmSearchInfo();
			this.SearchInfo.Load(docSearchInfo);

			// The header's date is applied last, so it replaces any date that SearchInfo.Load may
			// have set.
			this.QualificationConfirmationDate = Parse.Date(header.Element("QualificationConfirmationDate").Value);
		}
		#endregion
	}
}
