/*
 * Reads and writes a whole prescription document whose root holds a Prescription element, and
 * passes it to ESigService for signature verification. Load(uri) reads a file with retries, while
 * Parse and DecodeParse work from text, Base64 or bytes. All of these end in the instance Load,
 * which also keeps the source text when it is given one. ToXML and ToString rebuild the document.
 * Verify checks the kept source text when it exists and otherwise falls back to the rebuilt text.
 */
using RPPMAN.ModelInterfaces;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionXML
{
    public class PrescriptionXML
    {
        /// <summary>
        /// 処方箋内容
        /// </summary>
        public Prescription Prescription { get; set; }

        /// <summary>
        /// このXMLを読み込んだファイルのFileInfo
        /// Loadで設定されます。
        /// 保存を意図するものではない
        /// </summary>
        public FileInfo FileInfo { get; set; }

        /// <summary>
        /// Tries up to ten times. An IOException, which includes a missing file, waits 100 ms and
        /// retries, so a file that never opens gives null after about a second. Malformed XML
        /// returns null at once. Any other exception propagates, such as a missing element or bad
        /// Base64 inside the document.
        /// </summary>
        public static PrescriptionXML Load(string uri)
        {
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    var src = File.ReadAllText(uri, Encoding.UTF8);
                    var o = Parse(src);
                    // FileInfo is set only on this path; the Parse methods leave it null.
                    o.FileInfo = new FileInfo(uri);
                    return o;
                }
                catch (IOException)
                {
                    // ファイルがアクセスできないなら、0.1秒まって再挑戦
                    Thread.Sleep(100);
                    continue;
                }
                catch (XmlException)
                {
                    return null;
                }
            }
            // Reached only after all ten attempts have failed with IOException.
            return null;
        }

        public static PrescriptionXML DecodeParse(string encoded)
        {
            var bytes = System.Convert.FromBase64String(encoded);
            return Parse(Encoding.UTF8.GetString(bytes));
        }

        /// <summary>
        /// The original text is passed on so that Verify checks exactly what was parsed.
        /// </summary>
        public static PrescriptionXML Parse(string text)
        {
            var root = XElement.Parse(text);
            var x = new PrescriptionXML();
            x.Load(root, text);
            return x;
        }

        public static PrescriptionXML Parse(byte[] bytes)
        {
            return Parse(Encoding.UTF8.GetString(bytes));
        }

        string text = null;
        /// <summary>
        /// The root passed in is the document element, not the Prescription element, and its
        /// Prescription child is required.
        /// </summary>
        public void Load(XElement root, string text=null)
        {
            this.Prescription = new Prescription();
            this.Prescription.Load(root.Element("Prescription"));

            this.text = text; // 検証用
        }

        /// <summary>
        /// Rebuilds the Document root around the Prescription element. The root gets the XML Schema
        /// instance namespace, id Document and EP.xsd as its schema location.
        /// </summary>
        public XElement ToXML()
        {
            XNamespace xni = "http://www.w3.org/2001/XMLSchema-instance";
            var root = new XElement("Document");
            root.SetAttributeValue(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttributeValue("id", "Document");
            root.SetAttributeValue(xni + "noNamespaceSchemaLocation", "EP.xsd");

            var c = Prescription.ToXML();
            c.Name = "Prescription";
            root.Add(c);

            return root;
        }

        public override string ToString()
        {
            var root = ToXML();

            // Formatting is disabled, so no whitespace is added between elements.
            var s = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                root.ToString(SaveOptions.DisableFormatting);
            return s;
        }

        /// <summary>
        /// ToString()の結果をBase64で符号化した文字列
        /// </summary>
        public string ToEncodedString()
        {
            var src = this.ToString();
            var encoded = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(src));
            return encoded;
        }

        /// <summary>
        /// 確認結果
        /// </summary>
        public ESigService.VerifyReturn Verify(string organization)
        {
            // The organization value test skips ESigService and returns OK with the text [].
            if (organization == "test")
            {
                // TEST用の固定値
                return new ESigService.VerifyReturn(
                    (int)ESigService.ReturnCode.OK,
                    "[]"
                    );
            }
            // When the object came from Parse, the original text is verified. Otherwise the
            // document is rebuilt exactly as ToString does.
            var src = text;
            if (src == null)
            {
                var root = ToXML();
                src = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                    root.ToString(SaveOptions.DisableFormatting);
            }
            var r = ESigService.VerifyPrescription(organization, src, null);
            return r;
        }

        public ESigService.VerifyReturn Verify(IConfig config)
        {
            return Verify(config.ModuleOrganization);
        }
        public static ESigService.VerifyReturn Verify(IConfig config, byte[] data)
        {
            return Verify(config.ModuleOrganization, data);
        }

        /// <summary>
        /// Uses the same test short-cut as the instance Verify. Otherwise the bytes are decoded as
        /// UTF-8 and verified as given, without being parsed.
        /// </summary>
        public static ESigService.VerifyReturn Verify(string organization, byte[] data)
        {
            if (organization == "test")
            {
                // TEST用の固定値
                return new ESigService.VerifyReturn(
                    (int)ESigService.ReturnCode.OK,
                    "[]"
                    );
            }
            var r = ESigService.VerifyPrescription(organization, Encoding.UTF8.GetString(data), null);
            return r;
        }
    }
}
