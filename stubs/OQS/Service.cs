/*
 * Stands in for the qualification-confirmation and e-prescription service by answering request
 * files out of a local register. Process parses the request XML and chooses a handler by API name,
 * and the handlers read and change the register's persons, prescriptions and dispensing results. A
 * prescription moves from Issued to Accepted, then to Collected or Dispensed, and can be moved
 * back again, with register.Save() after each change. Handlers also record the requesting
 * institution in LastInstitutionCode. A RequestException or a parse failure becomes an .err line,
 * while a refused request still gets a normal .xml answer with ProcessingResultStatus 2; drug
 * information can come back as a .pdf.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using RPPMAN.Stubs.ESigHPKI;
using static OQS.Register;

namespace OQS
{
	/// <summary>
	/// 読めない要求。.errファイルで答える
	/// </summary>
	class RequestException : Exception
	{
		public string Code { get; }

		public RequestException(string code, string message) : base(message)
		{
			Code = code;
		}
	}

	/// <summary>
	/// 結果ファイルの中身と拡張子
	/// </summary>
	class Answer
	{
		public string Extension;
		public byte[] Content;
	}

	/// <summary>
	/// Answers each request against the register. Wire values: SegmentOfResult 1 = processed,
	/// 9 = failed; ProcessingResultStatus 1 = done, 2 = refused (with ProcessingResultCode and
	/// ProcessingResultMessage); CharacterCodeIdentifier 0 = UTF-8. A request that cannot be read
	/// gets an .err line "yyyy/MM/dd HH:mm:ss [code] message" instead.
	/// </summary>
	class Service
	{
		const string 正常終了 = "1";
		const string エラー = "2";

		// 処方箋の状態
		const string Issued = "Issued";
		const string Accepted = "Accepted";
		const string Collected = "Collected";
		const string Dispensed = "Dispensed";

		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		readonly Register register;

		/// <summary>
		/// 最後の要求の医療機関コード(顔認証の結果を送る薬局)
		/// </summary>
		public string LastInstitutionCode { get; set; }

		public Service(Register register)
		{
			this.register = register;
		}

		public Answer Process(string api, string text)
		{
			try
			{
				var root = XElement.Parse(text);
				switch (api)
				{
					case "OQSsiquc01req": return Xml(資格確認(root));
					case "YZKsiquc01req": return 薬剤情報(root);
					case "EPSsiPIR07req": return Xml(処方箋受付(root));
					case "EPSsiPIR09req": return Xml(処方箋受付取消(root));
					case "EPSsiPIR10req": return Xml(処方箋回収(root));
					case "EPSsiPIR11req": return Xml(処方箋回収UNDO(root));
					case "EPSsiPIR13req": return Xml(処方箋ID検索(root));
					case "EPSsiDIM01req": return Xml(調剤結果登録(root));
					case "EPSsiDIM02req": return Xml(調剤結果取消(root));
					case "EPSsiDIM03req": return Xml(調剤結果変更(root));
					case "EPSsiDIM07req": return Xml(調剤結果リスト(root));
					case "EPSsiDIM08req": return Xml(調剤結果取得(root));
					case "EPSsiDMP03req": return Xml(重複投薬等チェック(root));
				}
				throw new RequestException("EOQS0002", $"{api} は扱えない要求です。");
			}
			catch (RequestException e)
			{
				return Error(e.Code, e.Message);
			}
			catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException)
			{
				return Error("EOQS0001", "要求電文の形式が正しくありません。" + e.Message);
			}
		}

		public static Answer Error(string code, string message)
		{
			var line = $"{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", Inv)} [{code}] {message.Replace("\r", " ").Replace("\n", " ")}";
			return new Answer { Extension = ".err", Content = new UTF8Encoding(false).GetBytes(line + "\r\n") };
		}

		public static Answer Xml(XElement root)
		{
			var text = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>" + root.ToString(SaveOptions.DisableFormatting);
			return new Answer { Extension = ".xml", Content = new UTF8Encoding(false).GetBytes(text) };
		}

		#region 電文の値
		static XElement Element(XElement parent, string name)
		{
			return parent.Element(name) ?? throw new RequestException("EOQS0001", $"{parent.Name}/{name} がありません。");
		}

		static string Required(XElement parent, string name)
		{
			var value = Element(parent, name).Value;
			if (value.Trim().Length == 0)
				throw new RequestException("EOQS0001", $"{parent.Name}/{name} が空です。");
			return value;
		}

		static string Optional(XElement parent, string name)
		{
			var value = parent.Element(name)?.Value;
			return string.IsNullOrWhiteSpace(value) ? null : value;
		}

		static DateTime ParseDate(string s) => DateTime.ParseExact(s, "yyyyMMdd", Inv);

		static DateTime ParseTime(string s) => DateTime.ParseExact(s, "yyyyMMddHHmmss", Inv);

		static DateTime ParseMonth(string s) => DateTime.ParseExact(s, "yyyyMM", Inv);

		static string D(DateTime d) => d.ToString("yyyyMMdd", Inv);

		static string T(DateTime d) => d.ToString("yyyyMMddHHmmss", Inv);

		/// <summary>
		/// 値が空なら要素を作らない(nullはXElementに足しても何も足さない)
		/// </summary>
		static XElement Opt(string name, string value) => string.IsNullOrEmpty(value) ? null : new XElement(name, value);
		#endregion

		#region 被保険者
		static string Norm(string s) => (s ?? "").Trim();

		/// <summary>
		/// 保険者番号(前後の空白は見ない)、記号、番号が一致する人。枝番は要求にあるときだけ比べる
		/// </summary>
		IEnumerable<XElement> FindPersons(string insurer, string symbol, string number, string branch)
		{
			return register.Persons.Where(p =>
				Norm(Attr(p, "InsurerNumber")) == Norm(insurer) &&
				Norm(Attr(p, "Symbol")) == Norm(symbol) &&
				Norm(Attr(p, "Number")) == Norm(number) &&
				(Norm(branch).Length == 0 || Norm(Attr(p, "Branch")) == Norm(branch)));
		}

		/// <summary>
		/// 資格の有効開始日から終了日まで、喪失日の前日まで有効
		/// </summary>
		static bool ValidOn(XElement p, DateTime date)
		{
			if (Date(p, "ValidFrom") is DateTime from && date < from) return false;
			if (Date(p, "ValidTo") is DateTime to && date > to) return false;
			if (Date(p, "LostDate") is DateTime lost && date >= lost) return false;
			return true;
		}

		static bool SameCard(XElement p, string insurer, string number, string branch)
		{
			return Norm(Attr(p, "InsurerNumber")) == Norm(insurer) && Norm(Attr(p, "Number")) == Norm(number) &&
				(Norm(branch).Length == 0 || Norm(Attr(p, "Branch")).Length == 0 || Norm(Attr(p, "Branch")) == Norm(branch));
		}
		#endregion

		#region 資格確認
		XElement 資格確認(XElement root)
		{
			var header = Element(root, "MessageHeader");
			var date = ParseDate(Required(header, "QualificationConfirmationDate"));
			var institution = Required(header, "MedicalInstitutionCode");
			LastInstitutionCode = institution;
			var info = Element(Element(root, "MessageBody"), "QualificationConfirmSearchInfo");
			var birthdate = ParseDate(Required(info, "Birthdate"));
			var matches = FindPersons(Required(info, "InsurerNumber"), Optional(info, "InsuredCardSymbol"),
					Required(info, "InsuredIdentificationNumber"), Optional(info, "InsuredBranchNumber"))
				.Where(p => Date(p, "Birthdate") == birthdate)
				.ToList();
			var consent = Optional(info, "LimitApplicationCertificateRelatedConsFlg") == "1";
			return Qualification(matches, date, institution, consent);
		}

		/// <summary>
		/// 1人に決まれば資格確認日の有効・無効(無効で、同じ人の別の資格がその日に有効なら「新しい資格あり」)、
		/// 決まらなければ該当なし・複数該当
		/// </summary>
		public XElement Qualification(List<XElement> matches, DateTime date, string institution, bool consent)
		{
			string validity;
			var shown = new List<XElement>(matches);
			if (matches.Count == 0)
			{
				validity = "4"; // 該当資格なし
			}
			else if (matches.Count > 1)
			{
				validity = "5"; // 複数該当
			}
			else if (ValidOn(matches[0], date))
			{
				validity = "1"; // 有効
			}
			else
			{
				var p = matches[0];
				var newer = register.Persons.Where(q => q != p && Attr(q, "Birthdate") == Attr(p, "Birthdate") &&
					Attr(q, "NameKana") == Attr(p, "NameKana") && ValidOn(q, date)).ToList();
				validity = newer.Any() ? "3" : "2"; // 無効_新しい資格あり : 無効
				shown.AddRange(newer);
			}

			var body = new XElement("MessageBody");
			if (shown.Count == 0)
			{
				body.Add(new XElement("ProcessingResultStatus", エラー),
					new XElement("ProcessingResultCode", "EOQS1001"),
					new XElement("ProcessingResultMessage", "該当する資格がありません。"));
			}
			else
			{
				body.Add(new XElement("ProcessingResultStatus", 正常終了));
			}
			body.Add(new XElement("QualificationValidity", validity));
			if (shown.Count > 0)
			{
				body.Add(new XElement("ResultList", shown.Select(p => QualificationResult(p, date, consent))));
			}
			return new XElement("XmlMsg",
				new XElement("MessageHeader",
					new XElement("ProcessExecutionTime", T(DateTime.Now)),
					new XElement("QualificationConfirmationDate", D(date)),
					new XElement("MedicalInstitutionCode", institution),
					new XElement("SegmentOfResult", 正常終了),
					new XElement("CharacterCodeIdentifier", "0")),
				body);
		}

		static XElement QualificationResult(XElement p, DateTime date, bool consent)
		{
			var lost = Date(p, "LostDate");
			var end = Date(p, "ValidTo") ?? lost?.AddDays(-1);
			var x = new XElement("ResultOfQualificationConfirmation",
				new XElement("InsuredCardClassification", Attr(p, "CardClassification").Length > 0 ? Attr(p, "CardClassification") : "01"),
				new XElement("InsurerNumber", Attr(p, "InsurerNumber")),
				Opt("InsuredCardSymbol", Attr(p, "Symbol")),
				new XElement("InsuredIdentificationNumber", Attr(p, "Number")),
				Opt("InsuredBranchNumber", Attr(p, "Branch")),
				Opt("PersonalFamilyClassification", Attr(p, "Relation")),
				new XElement("InsuredName", Attr(p, "InsuredName").Length > 0 ? Attr(p, "InsuredName") : Attr(p, "Name")),
				new XElement("Name", Attr(p, "Name")),
				Opt("NameKana", Attr(p, "NameKana")),
				new XElement("Sex1", Attr(p, "Sex")),
				new XElement("Birthdate", Attr(p, "Birthdate")),
				Opt("Address", Attr(p, "Address")),
				Opt("PostNumber", Attr(p, "PostNumber")),
				Opt("InsuredCardValidDate", Attr(p, "ValidFrom")),
				Opt("InsuredCardExpirationDate", end.HasValue ? D(end.Value) : null),
				Opt("InsuredPartialContributionRatio", Attr(p, "Ratio")),
				Opt("ReasonOfLoss", (lost.HasValue && date >= lost) ? Attr(p, "ReasonOfLoss") : null),
				new XElement("InsurerName", Attr(p, "InsurerName")));
			if (consent)
			{
				x.Add(new XElement("LimitApplicationCertificateRelatedConsFlg", "1"),
					new XElement("LimitApplicationCertificateRelatedConsTime", T(DateTime.Now)));
				// The certificate is shown only with the patient's consent, and only while it is in force.
				var limit = p.Element("LimitCertificate");
				if (limit != null && Date(limit, "ValidFrom") <= date && date <= Date(limit, "ValidTo"))
				{
					x.Add(new XElement("LimitApplicationCertificateRelatedInfo",
						new XElement("LimitApplicationCertificateClassification", Attr(limit, "Classification")),
						new XElement("LimitApplicationCertificateClassificationFlag", Attr(limit, "Flag")),
						new XElement("LimitApplicationCertificateDate", Attr(limit, "Date")),
						new XElement("LimitApplicationCertificateValidStartDate", Attr(limit, "ValidFrom")),
						new XElement("LimitApplicationCertificateValidEndDate", Attr(limit, "ValidTo"))));
				}
			}
			return x;
		}
		#endregion

		#region 薬剤情報等
		/// <summary>
		/// 登録された調剤結果から、その人の対象年月の薬剤を集める。種別1・3はPDF、2・4はXML
		/// </summary>
		Answer 薬剤情報(XElement root)
		{
			var header = Element(root, "MessageHeader");
			var institution = Required(header, "MedicalInstitutionCode");
			LastInstitutionCode = institution;
			var insurer = Required(header, "InsurerNumber");
			var symbol = Optional(header, "InsuranceCardSymbol");
			var number = Required(header, "InsuredPersonIdentificationNumber");
			var branch = Optional(header, "BranchNumber");
			var body = Element(root, "MessageBody");
			var start = ParseMonth(Required(body, "StartDate"));
			var end = ParseMonth(Required(body, "EndDate")).AddMonths(1).AddDays(-1);
			var category = Required(body, "FileCategory");
			if (!new[] { "1", "2", "3", "4" }.Contains(category))
				throw new RequestException("EOQS0001", $"FileCategory {category} はありません。");

			var requestInfo = new XElement("RequestInfo",
				new XElement("ReqMedicalInstitutionCode", institution),
				new XElement("ReqInsurerNumber", insurer),
				Opt("ReqInsuranceCardSymbol", symbol),
				new XElement("ReqInsuredPersonIdentificationNumber", number),
				Opt("ReqBranchNumber", branch),
				new XElement("ReqStartDate", start.ToString("yyyyMM", Inv)),
				new XElement("ReqEndDate", end.ToString("yyyyMM", Inv)),
				new XElement("ReqFileCategory", category));
			var header2 = new XElement("MessageHeader", new XElement("ProcessExecutionTime", T(DateTime.Now)), requestInfo);

			var persons = FindPersons(insurer, symbol, number, branch).Where(p => ValidOn(p, DateTime.Today)).ToList();
			if (persons.Count != 1)
			{
				header2.Add(new XElement("ResultCode", "9"),
					new XElement("MessageId", "EYZK0001"),
					new XElement("MessageContents", persons.Count == 0 ? "有効な資格が見つかりません。" : "複数の資格が該当します。枝番を指定してください。"),
					new XElement("CharacterCodeIdentifier", "0"));
				return Xml(new XElement("XmlMsg", header2));
			}
			var person = persons[0];
			var drugs = (from r in register.Results
						 where Attr(r, "Cancelled") != "1" && SameCard(person, Attr(r, "InsurerNumber"), Attr(r, "Number"), Attr(r, "Branch"))
						 let csv = DispensingCsv.Parse(DispensingDocument(Convert.FromBase64String(r.Value)))
						 where csv.DispensingDate >= start && csv.DispensingDate <= end
						 from drug in csv.Drugs
						 orderby csv.DispensingDate
						 select new { csv, drug }).ToList();
			var title = (category == "1" || category == "2") ? "薬剤情報" : "薬剤診療情報";

			if (category == "1" || category == "3")
			{
				var lines = new List<string>
				{
					title,
					$"{Attr(person, "Name")}（{Attr(person, "NameKana")}）  生年月日 {Attr(person, "Birthdate")}",
					$"保険者番号 {Attr(person, "InsurerNumber")}  記号 {Attr(person, "Symbol")}  番号 {Attr(person, "Number")}",
					$"対象 {start:yyyy/MM} ～ {end:yyyy/MM}",
					"",
				};
				lines.AddRange(drugs.Select(x => $"{x.csv.DispensingDate:yyyy/MM/dd}  {x.drug.Name}  {x.drug.Quantity.ToString("0.###", Inv)}{x.drug.Unit}  {x.drug.Usage} {x.drug.Days.ToString("0.###", Inv)}{x.drug.DaysUnit}  {x.csv.PharmacyName}"));
				if (drugs.Count == 0)
				{
					lines.Add("対象期間の調剤情報はありません。");
				}
				return new Answer { Extension = ".pdf", Content = Pdf.Write(lines) };
			}

			header2.Add(QuaInf(person), new XElement("ResultCode", "1"), new XElement("CharacterCodeIdentifier", "0"));
			return Xml(new XElement("XmlMsg", header2,
				new XElement("MessageBody",
					drugs.Select(x => new XElement("DrugInfo",
						new XElement("DispensingDate", D(x.csv.DispensingDate.Value)),
						new XElement("PharmacyName", x.csv.PharmacyName),
						new XElement("MedicalInstitutionName", x.csv.InstitutionName),
						new XElement("DrugCode", x.drug.Code),
						new XElement("DrugName", x.drug.Name),
						new XElement("Quantity", x.drug.Quantity.ToString("0.###", Inv)),
						new XElement("Unit", x.drug.Unit),
						new XElement("Usage", x.drug.Usage),
						new XElement("Days", x.drug.Days.ToString("0.###", Inv)))))));
		}

		static XElement QuaInf(XElement p)
		{
			var birth = Date(p, "Birthdate").Value;
			var age = DateTime.Today.Year - birth.Year - (DateTime.Today < birth.AddYears(DateTime.Today.Year - birth.Year) ? 1 : 0);
			return new XElement("QuaInf",
				new XElement("InsNum", Attr(p, "InsurerNumber")),
				Opt("InsCdSym", Attr(p, "Symbol")),
				new XElement("InsCdNum", Attr(p, "Number")),
				Opt("BrancNum", Attr(p, "Branch")),
				new XElement("KanaName", Attr(p, "NameKana")),
				new XElement("Name", Attr(p, "Name")),
				new XElement("Birth", Attr(p, "Birthdate")),
				new XElement("Age", age.ToString(Inv)),
				new XElement("AdmGendCode", Attr(p, "Sex")));
		}
		#endregion

		#region 電子処方箋 共通
		static XElement EpsHeader(XElement request, params object[] more)
		{
			var file = request.Element("MessageHeader")?.Element("ArbitraryFileIdentifier")?.Value;
			return new XElement("MessageHeader",
				Opt("ArbitraryFileIdentifier", file),
				new XElement("SegmentOfResult", 正常終了),
				more,
				new XElement("CharacterCodeIdentifier", "0"));
		}

		/// <summary>
		/// 処理結果状況だけのメッセージボディ。codeがあれば断ったとき
		/// </summary>
		static XElement Status(string code = null, string message = null, string name = "MessageBody")
		{
			return new XElement(name,
				new XElement("ProcessingResultStatus", code == null ? 正常終了 : エラー),
				Opt("ProcessingResultCode", code),
				Opt("ProcessingResultMessage", message));
		}

		static XElement Eps(XElement request, XElement body) => new XElement("XmlMsg", EpsHeader(request), body);

		string Institution(XElement root)
		{
			var code = Required(Element(root, "MessageHeader"), "MedicalInstitutionCode");
			LastInstitutionCode = code;
			return code;
		}

		static void Set(XElement e, string name, string value)
		{
			e.SetAttributeValue(name, string.IsNullOrEmpty(value) ? null : value);
		}
		#endregion

		#region 処方箋
		XElement 処方箋受付(XElement root)
		{
			var pharmacy = Institution(root);
			var body = Element(root, "MessageBody");
			var persons = FindPersons(Required(body, "InsurerNumber"), Optional(body, "InsuredCardSymbol"),
				Required(body, "InsuredIdentificationNumber"), Optional(body, "InsuredBranchNumber")).ToList();
			var accessCode = Norm(Required(body, "AccessCode"));
			var rx = register.Prescriptions.FirstOrDefault(x => Attr(x, "AccessCode") == accessCode);
			if (rx == null || !persons.Contains(register.Person(Attr(rx, "Person"))))
			{
				return Eps(root, Status("EEPS3011", "引換番号と被保険者の情報に合う処方箋がありません。"));
			}
			var refusal = Accept(rx, pharmacy);
			if (refusal != null)
			{
				return Eps(root, Status("EEPS3012", refusal));
			}
			return Eps(root, PrescriptionBody(rx));
		}

		/// <summary>
		/// 発行済の処方箋をこの薬局の受付にする。この薬局で受付済ならそのまま。それ以外は断る理由を返す
		/// </summary>
		public string Accept(XElement rx, string pharmacy)
		{
			switch (Attr(rx, "Status"))
			{
				case Issued:
					Set(rx, "Status", Accepted);
					Set(rx, "Pharmacy", pharmacy);
					Set(rx, "AcceptedAt", T(DateTime.Now));
					register.Save();
					return null;
				case Accepted:
					return Attr(rx, "Pharmacy") == pharmacy ? null : "この処方箋は他の薬局で受付済です。";
				case Collected:
					return "この処方箋は回収されています。";
				case Dispensed:
					return "この処方箋は調剤済です。";
			}
			return "この処方箋は受け付けられません。";
		}

		public XElement PrescriptionBody(XElement rx)
		{
			var today = DateTime.Today;
			var expire = Date(rx, "ExpireDate");
			var flag = (expire.HasValue && today > expire) ? "1" : (Date(rx, "IssueDate") is DateTime issue && today < issue) ? "2" : "0";
			var x = Status();
			x.Add(new XElement("PrescriptionId", Attr(rx, "Id")),
				new XElement("PrescriptionInfo", Convert.ToBase64String(Encoding.UTF8.GetBytes(SignedPrescription(rx)))),
				new XElement("IssueType", "1"),
				Opt("ExpireInfo", expire.HasValue ? D(expire.Value) : null),
				new XElement("ExpireFlg", flag));
			return x;
		}

		/// <summary>
		/// 処方箋のXML(医師の署名つき)。初めて要るときに作って署名し、登録簿に残す
		/// </summary>
		string SignedPrescription(XElement rx)
		{
			var stored = rx.Element("SignedDocument");
			if (stored != null)
			{
				return stored.Value;
			}
			var csv = string.Join("\r\n", rx.Element("Document").Value.Split('\n').Select(x => x.Trim()).Where(x => x.Length > 0)) + "\r\n";
			XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
			var document = new XElement("Document",
				new XAttribute(XNamespace.Xmlns + "xsi", xsi.NamespaceName),
				new XAttribute("id", "Document"),
				new XAttribute(xsi + "noNamespaceSchemaLocation", "EP.xsd"),
				new XElement("Prescription",
					new XElement("PrescriptionManagement", new XAttribute("id", "PrescriptionManagement"),
						new XElement("Version", new XAttribute("Value", "EPS1.0")),
						new XElement("PrescriptionId", new XAttribute("Value", Attr(rx, "Id")))),
					new XElement("PrescriptionDocument", new XAttribute("id", "PrescriptionDocument"),
						Convert.ToBase64String(Encoding.UTF8.GetBytes(csv)))));
			var doc = XmlSignature.Load("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + document.ToString(SaveOptions.DisableFormatting));
			var prescription = (XmlElement)doc.DocumentElement.FirstChild;
			XmlSignature.Sign(doc, prescription, "PrescriptionSign", new[] { "PrescriptionManagement", "PrescriptionDocument" });
			var text = doc.OuterXml;
			rx.Add(new XElement("SignedDocument", text));
			register.Save();
			return text;
		}

		XElement Prescription(XElement body)
		{
			var id = Required(body, "PrescriptionId");
			return register.Prescription(Norm(id));
		}

		XElement 処方箋受付取消(XElement root)
		{
			var pharmacy = Institution(root);
			var rx = Prescription(Element(root, "MessageBody"));
			if (rx == null || Attr(rx, "Status") != Accepted || Attr(rx, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3031", "この薬局で受付中の処方箋ではありません。"));
			}
			Set(rx, "Status", Issued);
			Set(rx, "Pharmacy", null);
			Set(rx, "AcceptedAt", null);
			register.Save();
			return Eps(root, Status());
		}

		XElement 処方箋回収(XElement root)
		{
			var pharmacy = Institution(root);
			var body = Element(root, "MessageBody");
			var rx = Prescription(body);
			var reason = Required(body, "CancelReason");
			if (rx == null || Attr(rx, "Status") != Accepted || Attr(rx, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3051", "この薬局で受付中の処方箋ではありません。"));
			}
			Set(rx, "Status", Collected);
			Set(rx, "CancelReason", reason);
			register.Save();
			return Eps(root, Status());
		}

		XElement 処方箋回収UNDO(XElement root)
		{
			var pharmacy = Institution(root);
			var rx = Prescription(Element(root, "MessageBody"));
			if (rx == null || Attr(rx, "Status") != Collected || Attr(rx, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3181", "この薬局で回収した処方箋ではありません。"));
			}
			Set(rx, "Status", Accepted);
			Set(rx, "CancelReason", null);
			register.Save();
			return Eps(root, Status());
		}

		/// <summary>
		/// その人の処方箋のうち、この薬局で受付中のもの(交付日で絞れる)
		/// </summary>
		XElement 処方箋ID検索(XElement root)
		{
			var pharmacy = Institution(root);
			var body = Element(root, "MessageBody");
			var persons = FindPersons(Required(body, "InsurerNumber"), Optional(body, "InsuredCardSymbol"),
				Required(body, "InsuredIdentificationNumber"), Optional(body, "InsuredBranchNumber")).ToList();
			var from = Optional(body, "IssueDateFrom") is string f ? ParseDate(f) : DateTime.MinValue;
			var to = Optional(body, "IssueDateTo") is string t ? ParseDate(t) : DateTime.MaxValue;
			var list = register.Prescriptions.Where(rx => persons.Contains(register.Person(Attr(rx, "Person"))) &&
				Attr(rx, "Status") == Accepted && Attr(rx, "Pharmacy") == pharmacy &&
				Date(rx, "IssueDate") >= from && Date(rx, "IssueDate") <= to);
			var x = Status();
			x.Add(list.Select(rx => new XElement("ReceptionPrescriptionIdList",
				new XElement("IssueMedicalInstitutionCode", Attr(rx, "IssuerCode")),
				new XElement("IssueMedicalInstitutionName", Attr(rx, "IssuerName")),
				new XElement("PrescriptionId", Attr(rx, "Id")),
				new XElement("AccessCode", Attr(rx, "AccessCode")),
				new XElement("CreateDateTime", Attr(rx, "IssueDate") + "000000"))));
			return Eps(root, x);
		}
		#endregion

		#region 調剤結果
		XElement 調剤結果登録(XElement root)
		{
			var pharmacy = Institution(root);
			var results = Element(root, "MessageBody").Elements("DispensingResult").ToList();
			if (results.Count == 0)
				throw new RequestException("EOQS0001", "DispensingResult がありません。");
			var units = results.Select(x => Dispensing(pharmacy, x.Value, null, "DispensingResultUnit")).ToList();
			var errors = units.Count(x => x.Element("ProcessingResultStatus").Value != 正常終了);
			return new XElement("XmlMsg",
				EpsHeader(root,
					new XElement("NumberOfProcessingResult", units.Count),
					new XElement("NumberOfNormalProcessing", units.Count - errors),
					new XElement("NumberOfError", errors)),
				new XElement("MessageBody", units));
		}

		XElement 調剤結果変更(XElement root)
		{
			var pharmacy = Institution(root);
			var body = Element(root, "MessageBody");
			var existing = register.Result(Norm(Required(body, "DispensingResultId")));
			if (existing == null || Attr(existing, "Cancelled") == "1" || Attr(existing, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3111", "この薬局が登録した有効な調剤結果IDではありません。"));
			}
			return Eps(root, Dispensing(pharmacy, Required(body, "DispensingResult"), existing, "MessageBody"));
		}

		/// <summary>
		/// 調剤結果1件を調べて登録する。XMLの形、CSV、調剤の署名、参照する処方箋の状態を見て、
		/// 問題がなければ調剤結果IDを振り(変更では元のID)、DispensingManagementに入れて返す
		/// </summary>
		XElement Dispensing(string pharmacy, string encoded, XElement existing, string name)
		{
			var xmlChecks = new List<XElement>();
			var verify = new List<XElement>();
			DispensingCsv csv = null;
			XmlDocument doc = null;
			XmlElement management = null;
			string refused = null;
			XElement rx = null;
			try
			{
				doc = XmlSignature.Load(Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
			}
			catch (Exception e) when (e is FormatException || e is XmlException)
			{
				xmlChecks.Add(Check("XmlCheckResultList", "X0001E", "調剤結果XMLを読み込めません。" + e.Message));
			}
			if (doc != null)
			{
				var root = doc.DocumentElement;
				management = root["DispensingManagement"];
				var document = root["Dispensing"]?["DispensingDocument"];
				if (root.LocalName != "Document" || management == null || document == null)
				{
					xmlChecks.Add(Check("XmlCheckResultList", "X0002E", "Document/DispensingManagement と Dispensing/DispensingDocument が要ります。"));
				}
				else
				{
					try
					{
						csv = DispensingCsv.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(document.InnerText)));
					}
					catch (FormatException)
					{
						xmlChecks.Add(Check("XmlCheckResultList", "X0003E", "DispensingDocument がBASE64ではありません。"));
					}
				}

				var signature = XmlSignature.FindSignature(doc, "DispensingSign");
				var signed = signature != null && Verified(doc, signature);
				verify.Add(new XElement("VerifyResultList",
					new XElement("Status", signature == null ? "4" : signed ? "0" : "3"),
					new XElement("Message", signature == null ? "調剤の署名がありません。" : signed ? "署名を検証しました。" : "署名を検証できませんでした。"),
					new XElement("SignId", "DispensingSign"),
					signed ? null : new XElement("FailureReasons",
						new XElement("MessageKey", "DispensingSign"),
						new XElement("MessageCode", signature == null ? "VE0002" : "VE0004"),
						new XElement("Message", signature == null ? "署名がありません。" : "署名が一致しません。"))));
				if (!signed)
				{
					refused = "調剤結果の署名が検証できません。";
				}

				var prescriptionId = root["Dispensing"]?["ReferencePrescription"]?["PrescriptionManagement"]?["PrescriptionId"]?.GetAttribute("Value");
				if (!string.IsNullOrEmpty(prescriptionId))
				{
					rx = register.Prescription(prescriptionId);
					var mine = rx != null && Attr(rx, "Pharmacy") == pharmacy;
					var state = rx == null ? null : Attr(rx, "Status");
					// A change may re-register the prescription this result already dispensed.
					var allowed = mine && (state == Accepted || (existing != null && state == Dispensed && Attr(rx, "DispensingResultId") == Attr(existing, "Id")));
					if (!allowed)
					{
						refused = "参照する処方箋はこの薬局で受付中ではありません。";
					}
				}
			}

			var csvChecks = (csv?.Problems ?? Enumerable.Empty<KeyValuePair<string, string>>())
				.Select(x => Check("CsvCheckResultList", x.Key, x.Value)).ToList();
			if (xmlChecks.Any(IsError) || csvChecks.Any(IsError))
			{
				refused = "調剤結果の形式に誤りがあります。";
			}

			XElement unit;
			if (refused != null)
			{
				unit = Status("EEPS3071", refused, name);
			}
			else
			{
				var id = existing != null ? Attr(existing, "Id") : Guid.NewGuid().ToString();
				foreach (var old in management.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "DispensingId").ToList())
				{
					management.RemoveChild(old);
				}
				var idElement = doc.CreateElement("DispensingId");
				idElement.SetAttribute("Value", id);
				management.AppendChild(idElement);
				var text = doc.OuterXml;

				var stored = existing ?? new XElement("DispensingResult", new XAttribute("Id", id));
				Set(stored, "Pharmacy", pharmacy);
				Set(stored, "PrescriptionId", rx == null ? null : Attr(rx, "Id"));
				Set(stored, "InsurerNumber", csv.InsurerNumber);
				Set(stored, "Symbol", csv.Symbol);
				Set(stored, "Number", csv.Number);
				Set(stored, "Branch", csv.Branch);
				Set(stored, "DispensingDate", D(csv.DispensingDate.Value));
				Set(stored, "RegisteredAt", T(DateTime.Now));
				stored.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
				if (existing == null)
				{
					register.Add(stored);
				}
				if (rx != null)
				{
					Set(rx, "Status", Dispensed);
					Set(rx, "DispensingResultId", id);
				}
				register.Save();

				unit = Status(name: name);
				unit.Add(new XElement("DispensingResult", stored.Value));
			}
			unit.Add(xmlChecks, csvChecks, verify);
			return unit;
		}

		static bool Verified(XmlDocument doc, XmlElement signature)
		{
			try
			{
				return XmlSignature.Verify(doc, signature);
			}
			catch (System.Security.Cryptography.CryptographicException)
			{
				return false;
			}
		}

		static XElement Check(string name, string code, string message) =>
			new XElement(name, new XElement("ResultCode", code), new XElement("ResultMessage", message));

		static bool IsError(XElement check) => check.Element("ResultCode").Value.EndsWith("E");

		XElement 調剤結果取消(XElement root)
		{
			var pharmacy = Institution(root);
			var result = register.Result(Norm(Required(Element(root, "MessageBody"), "DispensingResultId")));
			if (result == null || Attr(result, "Cancelled") == "1" || Attr(result, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3091", "この薬局が登録した有効な調剤結果IDではありません。"));
			}
			Set(result, "Cancelled", "1");
			var rx = register.Prescription(Attr(result, "PrescriptionId"));
			if (rx != null && Attr(rx, "DispensingResultId") == Attr(result, "Id"))
			{
				Set(rx, "Status", Accepted);
				Set(rx, "DispensingResultId", null);
			}
			register.Save();
			return Eps(root, Status());
		}

		/// <summary>
		/// この薬局が登録した有効な調剤結果のうち、登録日時が範囲内のもの
		/// </summary>
		XElement 調剤結果リスト(XElement root)
		{
			var pharmacy = Institution(root);
			var body = Element(root, "MessageBody");
			var start = ParseTime(Required(body, "DispensingResultListStartDate"));
			var end = ParseTime(Required(body, "DispensingResultListEndDate"));
			var x = Status();
			x.Add(register.Results
				.Where(r => Attr(r, "Pharmacy") == pharmacy && Attr(r, "Cancelled") != "1" && Time(r, "RegisteredAt") >= start && Time(r, "RegisteredAt") <= end)
				.OrderBy(r => Attr(r, "RegisteredAt"))
				.Select(r => new XElement("DispensingResultList", new XElement("DispensingResultId", Attr(r, "Id")))));
			return Eps(root, x);
		}

		XElement 調剤結果取得(XElement root)
		{
			var pharmacy = Institution(root);
			var result = register.Result(Norm(Required(Element(root, "MessageBody"), "DispensingResultId")));
			if (result == null || Attr(result, "Pharmacy") != pharmacy)
			{
				return Eps(root, Status("EEPS3161", "この薬局が登録した調剤結果IDではありません。"));
			}
			var x = Status();
			x.Add(new XElement("DispensedPrescription", result.Value));
			return Eps(root, x);
		}

		static string DispensingDocument(byte[] xml)
		{
			var doc = XmlSignature.Load(Encoding.UTF8.GetString(xml));
			var document = doc.DocumentElement["Dispensing"]["DispensingDocument"].InnerText;
			return Encoding.UTF8.GetString(Convert.FromBase64String(document));
		}
		#endregion

		#region 重複投薬等チェック
		/// <summary>
		/// 調剤前の調剤結果CSVの薬品を、同じ人の登録済みの調剤結果と比べる。同じ薬品コード(無ければ名称)で、
		/// 前の調剤の服用期間がこの調剤日に掛かっていれば重複投薬
		/// </summary>
		XElement 重複投薬等チェック(XElement root)
		{
			Institution(root);
			var body = Element(root, "MessageBody");
			var csv = DispensingCsv.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Required(body, "DispensingResultInfo"))));
			var excludeSame = Optional(body, "SameMedicalInstitutionAlertFlg") == "1";
			var noConsent = Optional(body, "OralBrowsingConsent") == "0";

			var result = csv.HasError ? Status("EEPS1031", "調剤結果CSVに誤りがあります。") : Status();
			if (!csv.HasError)
			{
				var past = (from r in register.Results
							where Attr(r, "Cancelled") != "1" && Norm(Attr(r, "InsurerNumber")) == Norm(csv.InsurerNumber) && Norm(Attr(r, "Number")) == Norm(csv.Number) &&
								(Norm(csv.Branch).Length == 0 || Norm(Attr(r, "Branch")) == Norm(csv.Branch))
							let p = DispensingCsv.Parse(DispensingDocument(Convert.FromBase64String(r.Value)))
							where p.DispensingDate != null && !(excludeSame && p.InstitutionCode.Length > 0 && p.InstitutionCode == csv.InstitutionCode)
							select p).ToList();
				var checks = new List<XElement>();
				foreach (var drug in csv.Drugs)
				{
					foreach (var p in past)
					{
						foreach (var old in p.Drugs.Where(x => (drug.Code.Length > 0) ? x.Code == drug.Code : x.Name == drug.Name))
						{
							if (p.DispensingDate > csv.DispensingDate || p.LastDay(old) < csv.DispensingDate)
								continue;
							checks.Add(new XElement("CheckResult",
								new XElement("MessageId", 1),
								new XElement("MessageCategory", "重複投薬"),
								new XElement("PharmaceuticalsIngredientName", drug.Name),
								new XElement("Message", $"{p.DispensingDate:yyyy/MM/dd}に調剤された{old.Name}の服用期間と重なっています。"),
								new XElement("TargetPharmaceuticalCodeType", CodeType(drug.CodeType)),
								new XElement("TargetPharmaceuticalCode", drug.Code),
								new XElement("TargetPharmaceuticalName", drug.Name),
								new XElement("TargetDispensingQuantity", (int)Math.Round(drug.Quantity)),
								new XElement("TargetUsage", drug.Usage ?? ""),
								Opt("TargetDosageForm", drug.DaysUnit),
								new XElement("PastDate", D(p.DispensingDate.Value)),
								new XElement("PastPharmaceuticalCodeType", CodeType(old.CodeType)),
								Opt("PastPharmaceuticalCode", old.Code),
								new XElement("PastPharmaceuticalName", old.Name),
								Opt("PastMedicalInstitutionName", noConsent ? null : p.InstitutionName),
								Opt("PastInsurancePharmacyName", noConsent ? null : p.PharmacyName),
								new XElement("PastDispensingQuantity", (int)Math.Round(old.Quantity)),
								Opt("PastUsage", old.Usage),
								Opt("PastDosageForm", old.DaysUnit)));
						}
					}
				}
				result.Add(new XElement("CheckResultBody",
					new XElement("InsurerNumber", csv.InsurerNumber),
					new XElement("InsuredIdentificationNumber", csv.Number),
					new XElement("CheckDate", D(DateTime.Today)),
					new XElement("TargetDate", D(csv.DispensingDate.Value)),
					new XElement("TargetMedicalInstitutionName", csv.InstitutionName),
					new XElement("CheckResultList", checks)));
			}
			if (csv.Problems.Any())
			{
				result.Add(new XElement("CsvCheckResultBody", csv.Problems.Select(x => Check("CsvCheckResultList", x.Key, x.Value))));
			}
			return Eps(root, result);
		}

		/// <summary>
		/// 調剤結果CSVの薬品コード種別(1:なし、2:レセプト電算)。他は1として扱う
		/// </summary>
		static string CodeType(string type) => type == "2" ? "2" : "1";
		#endregion
	}
}
