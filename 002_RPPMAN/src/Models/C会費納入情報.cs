/*
 * Holds membership and module licence entries, keyed by prefecture code and pharmacy code, inside
 * an XML Data element that also carries an Expires attribute. Save encrypts the Data element with
 * AES-256 using Util.Key and Util.IV, then adds an enveloped RSA-SHA1 signature made with a
 * certificate's private key. Load checks that signature against an embedded public key before
 * decrypting. Check and HasModuleLicense search the decrypted entries, so entries are added before
 * Save, and Load runs before any check on a stored file.
 */
using System;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.IO;
using System.Text.RegularExpressions;
using RPPMAN.Properties;
using RPPMAN.Enums;
using Microsoft.Win32;

namespace RPPMAN.Models
{
    public class C会費納入情報
    {
        /// <summary>
        /// The result of Check. WARN marks the month just after the grace period for the previous
        /// year's membership.
        /// </summary>
        public enum CheckResult
        {
            OK,
            WARN,
            NG,
        }

        private XmlDocument m_xml;
        private XmlElement m_data;

        /// <summary>
        /// Starts an empty document whose Data element carries Expires, which is the 使用期限 setting
        /// written in local-time XML form.
        /// </summary>
        public C会費納入情報()
        {
            m_xml = new XmlDocument();
            m_xml.LoadXml("<Root><Data/></Root>");

            m_data = m_xml.GetElementsByTagName("Data")[0] as XmlElement;
            XmlAttribute attr = m_xml.CreateAttribute("Expires");
            attr.Value = XmlConvert.ToString(Settings.Default.使用期限, XmlDateTimeSerializationMode.Local);
            m_data.Attributes.Append(attr);
        }

        /// <summary>
        /// A Member entry holds the year as given, the prefecture as its numeric enum value, and
        /// the pharmacy code text.
        /// </summary>
        public void Add(int year, 都道府県コード 都道府県, string 薬局コード)
        {
            XmlElement child = m_xml.CreateElement("Member");

            XmlAttribute a1 = m_xml.CreateAttribute("Year");
            a1.Value = year.ToString();
            child.Attributes.Append(a1);

            XmlAttribute a2 = m_xml.CreateAttribute("Kencode");
            a2.Value = ((int)都道府県).ToString();
            child.Attributes.Append(a2);

            XmlAttribute a3 = m_xml.CreateAttribute("Ykkcode");
            a3.Value = 薬局コード;
            child.Attributes.Append(a3);

            m_data.AppendChild(child);
        }

        public void AddModuleLicense(都道府県コード 都道府県, string 薬局コード)
        {
            XmlElement child = m_xml.CreateElement("ModuleLicense");

            XmlAttribute a2 = m_xml.CreateAttribute("Kencode");
            a2.Value = ((int)都道府県).ToString();
            child.Attributes.Append(a2);

            XmlAttribute a3 = m_xml.CreateAttribute("Ykkcode");
            a3.Value = 薬局コード;
            child.Attributes.Append(a3);

            m_data.AppendChild(child);
        }

        public void Save(string fileName, string certFileName)
        {
            EncryptedXml exml = new EncryptedXml();
            RijndaelManaged rmKey = new RijndaelManaged();
            rmKey.KeySize = 256;
            rmKey.Key = Util.Key;
            rmKey.IV = Util.IV;

            // With content set to false, the whole Data element is encrypted, tags included.
            // ReplaceElement then swaps it for the EncryptedData element, so after Save this
            // object's document holds only the encrypted form.
            byte[] ret = exml.EncryptData(m_data, rmKey, false);

            EncryptedData data = new EncryptedData();
            data.Type = EncryptedXml.XmlEncElementUrl;
            data.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url);
            data.CipherData.CipherValue = ret;

            EncryptedXml.ReplaceElement(m_data, data, false);

            X509Certificate2 cert = new X509Certificate2(certFileName);
            SignedXml signedXml = new SignedXml(m_xml);
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.SigningKey = cert.PrivateKey;
            // An empty Uri with the enveloped transform signs the whole document except the
            // Signature element itself. The signature is computed after encryption, so it covers
            // the ciphertext.
            Reference reference = new Reference();
            reference.Uri = "";
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);
            signedXml.AddReference(reference);
            signedXml.ComputeSignature();

            XmlElement xelem = signedXml.GetXml();
            m_xml.DocumentElement.AppendChild(m_xml.ImportNode(xelem, true));

            m_xml.Save(fileName);
        }

        public void Load(string fileName)
        {
            m_xml = new XmlDocument();
            m_xml.Load(fileName);

            SignedXml signedXml = new SignedXml(m_xml);

            // Uses the first Signature element in the file.
            XmlElement xelem = m_xml.GetElementsByTagName("Signature")[0] as XmlElement;
            signedXml.LoadXml(xelem);

            RSA key = RSA.Create();
            key.FromXmlString("<RSAKeyValue><Modulus>qdRsIkPfPikKn+AcvBFCJg8SCUjwxkItKjgTW038AtJk4DiVtRoJuzBn3Eri0iPDTCkXVOkc0KoCu22PPHxEqImN92ykfjKhoweMjuJVqkFAOqQ32dqIjJ4pQ5zFIiWzStF1orsAtb+7oX3ONgTMtpXe7oGUIBWzf2y4dewfQe8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            // When the signature does not verify, nothing is decrypted and the method returns
            // normally.
            if (!signedXml.CheckSignature(key))
            {
                return;
            }

            XmlElement xel = m_xml.GetElementsByTagName("EncryptedData")[0] as XmlElement;

            EncryptedData data = new EncryptedData();
            data.LoadXml(xel);

            EncryptedXml exml = new EncryptedXml();
            RijndaelManaged rmKey = new RijndaelManaged();
            rmKey.KeySize = 256;
            rmKey.Key = Util.Key;
            rmKey.IV = Util.IV;

            // Decrypts with the same key and IV that Save uses, and puts the recovered Data
            // element back in place of EncryptedData.
            byte[] ret = exml.DecryptData(data, rmKey);
            exml.ReplaceData(xel, ret);

            m_data = m_xml.GetElementsByTagName("Data")[0] as XmlElement;
            XmlConvert.ToDateTime(m_data.GetAttribute("Expires"), XmlDateTimeSerializationMode.Local);
        }

        /// <summary>
        /// Returns at the first matching entry that grants OK. A WARN from one entry stands unless
        /// a later matching entry returns OK, and no match at all gives NG.
        /// </summary>
        public CheckResult Check(DateTime d, 都道府県コード 都道府県, string 薬局コード)
        {
            // These two pairs of prefecture and pharmacy code return OK without reading any entry.
            if (都道府県 == 都道府県コード.富山県 && 薬局コード == "9951173")
                return CheckResult.OK;

            if (都道府県 == 都道府県コード.東京都 && 薬局コード == "9999999")
                return CheckResult.OK;

            int ken = (int)都道府県;
            // Non-digit characters are removed before parsing, so 12-3456 becomes 123456, and a
            // code with no digits makes int.Parse throw. Stored codes are parsed as numbers too,
            // so leading zeros do not affect matching.
            int ykk = int.Parse(Regex.Replace(薬局コード, @"\D", ""));

            XmlElement data = m_xml.GetElementsByTagName("Data")[0] as XmlElement;
            var result = CheckResult.NG;
            foreach (XmlElement member in data.GetElementsByTagName("Member"))
            {
                if (ken == XmlConvert.ToInt32(member.GetAttribute("Kencode")) &&
                    ykk == XmlConvert.ToInt32(member.GetAttribute("Ykkcode")))
                {
                    int year = XmlConvert.ToInt32(member.GetAttribute("Year"));
                    // Years below 200 get 1988 added; for example, a stored 22 becomes 2010.
                    if (year < 200)
                        year += 1988;

                    // start is the last month in which the previous year's membership still
                    // counts. It is 5, or 8 when d falls in 2010.
                    int start = 5;
                    if (d.Year == 2010)
                        start = 8;

                    // From January to March only the previous year counts. For example, with d in
                    // February, an entry for the year before gives OK and an entry for the current
                    // year does not.
                    if (d.Month <= 3)
                    {
                        if (d.Year - 1 == year) return CheckResult.OK;
                        continue;
                    }

                    // From April up to start, an entry for either the current or the previous year
                    // gives OK.
                    if (d.Month <= start)
                    {
                        if (d.Year == year) return CheckResult.OK;
                        if (d.Year - 1 == year) return CheckResult.OK;
                        continue;
                    }

                    if (d.Year == year) return CheckResult.OK;

                    // After start, only the current year gives OK. In month start + 1, for example
                    // June in most years, a previous-year entry yields WARN; in later months it
                    // leaves NG.
                    if (d.Month == start + 1 && d.Year - 1 == year) result = CheckResult.WARN;
                }
            }
            return result;
        }

        /// <summary>
        /// Matches codes the same way Check does, but a code with no digits, or one too large to
        /// parse, returns false instead of throwing.
        /// </summary>
        public bool HasModuleLicense(都道府県コード 都道府県, string 薬局コード)
        {
            int ken = (int)都道府県;
            int ykk;
            if (!int.TryParse(Regex.Replace(薬局コード, @"\D", ""), out ykk))
                return false;

            XmlElement data = m_xml.GetElementsByTagName("Data")[0] as XmlElement;

            foreach (XmlElement member in data.GetElementsByTagName("ModuleLicense"))
            {
                if (ken == XmlConvert.ToInt32(member.GetAttribute("Kencode")) &&
                    ykk == XmlConvert.ToInt32(member.GetAttribute("Ykkcode")))
                    return true;
            }
            return false;
        }
    }
}
