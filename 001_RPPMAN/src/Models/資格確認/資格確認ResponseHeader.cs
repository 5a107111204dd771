using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 資格確認結果のメッセージヘッダー
	/// </summary>
	public class 資格確認ResponseHeader
	{
		/// <summary>
		/// 処理実行日時
		/// </summary>
		public DateTime ProcessExecutionTime { get; set; }

		/// <summary>
		/// 資格確認年月日
		/// </summary>
		public DateTime QualificationConfirmationDate { get; set; }

		/// <summary>
		/// 処理結果区分
		/// </summary>
		public 処理結果区分 SegmentOfResult { get; set; }

		/// <summary>
		/// エラーコード
		/// </summary>
		public 処理結果コード ErrorCode { get; set; }

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string ErrorMessage { get; set; }

		/// <summary>
		/// ProcessExecutionTime and SegmentOfResult are required. An error reply may lack the
		/// confirmation date, which then stays default; the error code and message stay null when
		/// absent.
		/// </summary>
		public void Load(XElement x) {
			this.ProcessExecutionTime = Parse.DateTime(x.Element("ProcessExecutionTime").Value);
			this.QualificationConfirmationDate = Parse.OptionDate(x.Element("QualificationConfirmationDate")?.Value) ?? default;
			this.SegmentOfResult = Parse.Enum<処理結果区分>(x.Element("SegmentOfResult").Value);
			var code = x.Element("ErrorCode")?.Value;
			this.ErrorCode = (code != null) ? new 処理結果コード(code) : null;
			this.ErrorMessage = x.Element("ErrorMessage")?.Value;
		}

		public XElement ToXML() {
			var culture = new CultureInfo("ja-JP", true);
			culture.DateTimeFormat.Calendar = new GregorianCalendar();

			var x = new XElement("MessageHeader",
				new XElement("ProcessExecutionTime", this.ProcessExecutionTime.ToString("yyyyMMddHHmmss", culture)),
				new XElement("QualificationConfirmationDate", this.QualificationConfirmationDate.ToString("yyyyMMdd", culture)),
				new XElement("SegmentOfResult", Parse.Format(this.SegmentOfResult)));
			if (this.ErrorCode != null) {
				x.Add(new XElement("ErrorCode", this.ErrorCode.Code));
			}
			if (this.ErrorMessage != null) {
				x.Add(new XElement("ErrorMessage", this.ErrorMessage));
			}
			return x;
		}
	}
}
