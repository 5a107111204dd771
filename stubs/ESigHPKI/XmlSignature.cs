// Stand-in for the HPKI signature of the 電子処方箋署名共通モジュール (not the real module): an
// XML digital signature (System.Security.Cryptography.Xml) with a key made by this process and
// carried in the signature's KeyInfo. No signing card, no certificate chain. Used by the signing
// module stand-in (ESigHPKIModule.cs) and by the OQS stand-in (stubs/OQS) for the prescriptions it
// issues and the dispensing results it checks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace RPPMAN.Stubs.ESigHPKI
{
	/// <summary>
	/// Signs elements by their id attribute: the signature, inside a wrapper element such as
	/// DispensingSign or PrescriptionSign, references "#id" of each signed element with exclusive
	/// C14N. Elements outside those (DispensingManagement, which the service fills in later) may
	/// change without breaking it.
	/// </summary>
	internal static class XmlSignature
	{
		public const string DsigNamespace = SignedXml.XmlDsigNamespaceUrl;

		private static readonly Lazy<RSA> Key = new Lazy<RSA>(() =>
		{
			var rsa = RSA.Create();
			rsa.KeySize = 2048;
			return rsa;
		});

		/// <summary>
		/// ハッシュアルゴリズム名(SHA256, SHA384, SHA512)から署名方式とダイジェスト方式
		/// </summary>
		private static (string signature, string digest) Methods(string hash)
		{
			switch (hash)
			{
				case "SHA384":
					return (SignedXml.XmlDsigRSASHA384Url, SignedXml.XmlDsigSHA384Url);
				case "SHA512":
					return (SignedXml.XmlDsigRSASHA512Url, SignedXml.XmlDsigSHA512Url);
				default:
					return (SignedXml.XmlDsigRSASHA256Url, SignedXml.XmlDsigSHA256Url);
			}
		}

		/// <summary>
		/// idsの要素に署名し、parentの末尾に作るwrapperName要素の中に署名を置く
		/// </summary>
		public static XmlElement Sign(XmlDocument doc, XmlElement parent, string wrapperName, IEnumerable<string> ids, string hash = null)
		{
			var (signatureMethod, digestMethod) = Methods(hash);
			var signedXml = new SignedXml(doc) { SigningKey = Key.Value };
			signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
			signedXml.SignedInfo.SignatureMethod = signatureMethod;
			foreach (var id in ids)
			{
				var reference = new Reference("#" + id) { DigestMethod = digestMethod };
				reference.AddTransform(new XmlDsigExcC14NTransform());
				signedXml.AddReference(reference);
			}
			var keyInfo = new KeyInfo();
			keyInfo.AddClause(new RSAKeyValue(Key.Value));
			signedXml.KeyInfo = keyInfo;
			signedXml.ComputeSignature();

			var wrapper = doc.CreateElement(wrapperName);
			wrapper.AppendChild(doc.ImportNode(signedXml.GetXml(), true));
			parent.AppendChild(wrapper);
			return wrapper;
		}

		/// <summary>
		/// wrapperName要素の中の署名を探す。無ければnull
		/// </summary>
		public static XmlElement FindSignature(XmlDocument doc, string wrapperName)
		{
			var ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("ds", DsigNamespace);
			return doc.SelectSingleNode($"//{wrapperName}/ds:Signature", ns) as XmlElement;
		}

		/// <summary>
		/// 署名値と、参照する各要素のダイジェストを検証する。鍵は署名のKeyInfoのもの
		/// </summary>
		public static bool Verify(XmlDocument doc, XmlElement signature)
		{
			var signedXml = new SignedXml(doc);
			signedXml.LoadXml(signature);
			var key = signedXml.KeyInfo.OfType<RSAKeyValue>().FirstOrDefault();
			if (key == null || signedXml.SignedInfo.References.Count == 0)
			{
				return false;
			}
			return signedXml.CheckSignature(key.Key);
		}

		/// <summary>
		/// 空白を保ったまま読む(署名の計算が変わらないように)
		/// </summary>
		public static XmlDocument Load(string xml)
		{
			var doc = new XmlDocument { PreserveWhitespace = true };
			doc.LoadXml(xml);
			return doc;
		}
	}
}
