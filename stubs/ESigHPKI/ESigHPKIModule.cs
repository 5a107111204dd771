// Stand-in for the 電子処方箋署名共通モジュール (HPKI signing module, COM ProgID
// FJJ.ESigHPKI.COM.ESigService), not the real module. It is compiled into RPPMAN.exe off Windows,
// where COM is missing; ESigService finds it by its [ProgId] and calls it as it would call the COM
// object. It signs the dispensing XML with an XML signature made with a key of this process
// (XmlSignature.cs) and verifies the signatures of prescriptions and dispensing results. No
// signing card is read and no password is asked: the PIN of the option is handed back as given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Xml;

namespace RPPMAN.Stubs.ESigHPKI
{
	/// <summary>
	/// 署名モジュールの代わり。戻り値は 0:OK、1:Warning、-1:Error、結果は [{ReasonCode, ReasonMessage}] のJSON
	/// </summary>
	[ComVisible(true)]
	[ProgId("FJJ.ESigHPKI.COM.ESigService")]
	public class ESigHPKIModule
	{
		const int OK = 0;
		const int Error = -1;

		/// <summary>
		/// 調剤情報に署名する。Dispensing(とAdditionalDispensedInformation)を署名し、署名を
		/// Documentの末尾のDispensingSignに置く。前の署名は置き換える
		/// </summary>
		public int SignXAdESDispensing(string organization, string targetXML, string signOption,
			out string signedXml, out string inputedPin, out string signResults)
		{
			signedXml = null;
			var option = ReadOption(signOption);
			inputedPin = option.TryGetValue("PIN", out var pin) ? pin : null;

			XmlDocument doc;
			try
			{
				doc = XmlSignature.Load(targetXML);
			}
			catch (XmlException e)
			{
				signResults = Results("SE0001", "署名対象のXMLを読み込めません。" + e.Message);
				return Error;
			}
			var root = doc.DocumentElement;
			var ids = new[] { "Dispensing", "AdditionalDispensedInformation" }
				.Select(name => root[name]?.GetAttribute("id"))
				.Where(id => !string.IsNullOrEmpty(id))
				.ToList();
			if (root.LocalName != "Document" || root["Dispensing"] == null || ids.Count == 0)
			{
				signResults = Results("SE0002", "署名対象の調剤情報(Document/Dispensing)がありません。");
				return Error;
			}
			foreach (var old in root.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "DispensingSign").ToList())
			{
				root.RemoveChild(old);
			}
			option.TryGetValue("HashAlgorithm", out var hash);
			XmlSignature.Sign(doc, root, "DispensingSign", ids, hash);
			signedXml = doc.OuterXml;
			signResults = Results("NONE", "署名しました。");
			return OK;
		}

		/// <summary>
		/// 署名を検証する。オプションのTargetSignで処方箋の署名(既定)か調剤の署名かを選ぶ
		/// </summary>
		public int VerifyXAdESPrescription(string organization, string targetXML, string verifyOption, out string verifyResults)
		{
			var option = ReadOption(verifyOption);
			var wrapper = option.TryGetValue("TargetSign", out var target) && target == "DispensingSign" ? "DispensingSign" : "PrescriptionSign";

			XmlDocument doc;
			try
			{
				doc = XmlSignature.Load(targetXML);
			}
			catch (XmlException e)
			{
				verifyResults = Results("VE0001", "検証対象のXMLを読み込めません。" + e.Message);
				return Error;
			}
			var signature = XmlSignature.FindSignature(doc, wrapper);
			if (signature == null)
			{
				verifyResults = Results("VE0002", $"署名({wrapper})がありません。");
				return Error;
			}
			bool valid;
			try
			{
				valid = XmlSignature.Verify(doc, signature);
			}
			catch (System.Security.Cryptography.CryptographicException e)
			{
				verifyResults = Results("VE0003", "署名を検証できません。" + e.Message);
				return Error;
			}
			if (!valid)
			{
				verifyResults = Results("VE0004", "署名が一致しません。署名の後に内容が変更されています。");
				return Error;
			}
			verifyResults = Results("NONE", "署名を検証しました。");
			return OK;
		}

		/// <summary>
		/// オプションのJSONを項目名と値の文字列に
		/// </summary>
		private static Dictionary<string, string> ReadOption(string json)
		{
			var result = new Dictionary<string, string>();
			if (string.IsNullOrWhiteSpace(json))
			{
				return result;
			}
			using (var doc = JsonDocument.Parse(json))
			{
				foreach (var item in doc.RootElement.EnumerateObject())
				{
					result[item.Name] = item.Value.ValueKind == JsonValueKind.String ? item.Value.GetString() : item.Value.GetRawText();
				}
			}
			return result;
		}

		private static string Results(string code, string message)
		{
			return JsonSerializer.Serialize(new[] { new { ReasonCode = code, ReasonMessage = message } });
		}
	}
}
