/*
 * Maps the MessageBody of a 資格確認 result between XML and typed properties, with Parse handling enum
 * codes. Load takes the confirmation date from outside the body and passes it to every
 * ResultOfQualificationConfirmation it builds. ToXML writes an optional element only when its
 * property is non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 資格確認結果のメッセージボディ
	/// </summary>
	public class 資格確認ResponseBody
	{
		/// <summary>
		/// 処理結果状況
		/// </summary>
		public 処理結果状況 ProcessingResultStatus { get; set; }

		/// <summary>
		/// 処理結果メッセージ
		/// </summary>
		public string ProcessingResultMessage { get; set; }

		/// <summary>
		/// 資格有効性
		/// </summary>
		public 資格有効性? QualificationValidity { get; set; }

		/// <summary>
		/// 資格確認結果のリスト。ResultList要素が無ければnull
		/// </summary>
		public IEnumerable<ResultOfQualificationConfirmation> ResultList { get; set; }

		/// <summary>
		/// Each result is read against 資格確認日, the header's confirmation date, which its IsValid
		/// compares with.
		/// </summary>
		public void Load(XElement x, DateTime 資格確認日) {
			// A missing ProcessingResultStatus element throws NullReferenceException; an unknown
			// code gives the enum's [Default] or FormatException.
			this.ProcessingResultStatus = Parse.Enum<処理結果状況>(x.Element("ProcessingResultStatus").Value);
			this.ProcessingResultMessage = x.Element("ProcessingResultMessage")?.Value;
			this.QualificationValidity = Parse.OptionEnum<資格有効性>(x.Element("QualificationValidity")?.Value);
			var list = x.Element("ResultList");
			// Without a ResultList element, the property keeps its prior value, which is null on a
			// new object.
			if (list != null) {
				// ToList parses the results once; child elements with any other name are skipped.
				this.ResultList = list.Elements(nameof(ResultOfQualificationConfirmation)).Select(y => new ResultOfQualificationConfirmation(y, 資格確認日)).ToList();
			}
		}

		public XElement ToXML() {
			var x = new XElement("MessageBody",
				new XElement("ProcessingResultStatus", Parse.Format(this.ProcessingResultStatus)));
			// A null property writes no element, but an empty message string is still written.
			if (this.ProcessingResultMessage != null) {
				x.Add(new XElement("ProcessingResultMessage", this.ProcessingResultMessage));
			}
			if (this.QualificationValidity != null) {
				x.Add(new XElement("QualificationValidity", Parse.Format(this.QualificationValidity.Value)));
			}
			if (this.ResultList != null) {
				x.Add(new XElement("ResultList", this.ResultList.Select(y => y.ToXML())));
			}
			return x;
		}
	}
}
