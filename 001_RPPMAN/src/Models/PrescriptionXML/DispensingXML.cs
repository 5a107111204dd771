using System;
using System.Text;
using System.Xml.Linq;
using System.IO;

namespace RPPMAN.Models.PrescriptionXML
{
    /// <summary>
    /// Holds one dispensing document, read from a file, a string or Base64 text, or built with
    /// Create, and writes it back as XML; once Sign succeeds, output comes from the stored signed
    /// XML.
    /// </summary>
    public class DispensingXML
    {
        public Dispensing Dispensing { get; set; }
        public AdditionalInformation AdditionalDispensedInformation { get; set; }
        public Sign DispensingSign { get; set; }
        public string DispensingId { get; set; }
        public FileInfo FileInfo {  get; set; }
        /// <summary>
        /// Makes up to 10 attempts. An IOException waits 100 ms and retries, so a file still locked
        /// or being written gets about one second in total. Malformed XML returns null at once, and
        /// after 10 failed attempts the result is also null.
        /// </summary>
        public static DispensingXML Load(string uri)
        {
            for (int j = 0; j < 10; j++)
            {
                try
                {
                    XElement root = XElement.Load(uri);
                    DispensingXML dispensingXML = new DispensingXML();
                    dispensingXML.Load(root);
                    dispensingXML.FileInfo = new FileInfo(uri);
                    return dispensingXML;

                }
                catch (IOException)
                {
                }
                catch (System.Xml.XmlException)
                {
                    return null;
                }
                System.Threading.Thread.Sleep(100);
            }
            return null;
        }
        /// <summary>
        /// A null input gives null. Text that is not valid Base64 throws FormatException, and the
        /// decoded bytes are read as UTF-8 before parsing.
        /// </summary>
        public static DispensingXML DecodeParse(string encoded)
        {
            if (encoded == null) return null;
            byte[] byteArray = Convert.FromBase64String(encoded);
            return Parse(Encoding.UTF8.GetString(byteArray));
        }
        /// <summary>
        /// Unlike Load(string), nothing is retried or caught here, so malformed text throws
        /// XmlException to the caller.
        /// </summary>
        public static DispensingXML Parse(string text)
        {
            XElement root = XElement.Parse(text);
            DispensingXML dispensingXML = new DispensingXML();
            dispensingXML.Load(root);
            return dispensingXML;
        }
        /// <summary>
        /// Only the Dispensing part is always created. DispensingId, AdditionalDispensedInformation
        /// and DispensingSign stay as they were when their elements are absent.
        /// </summary>
        public void Load(XElement root)
        {
            Dispensing = new Dispensing();
            Dispensing.Load(root.Element("Dispensing"));
            XElement DispensingElement;
            DispensingElement = root.Element("DispensingManagement");
            if (DispensingElement != null)
            {
                var idEl = DispensingElement.Element("DispensingId");
                if (idEl != null)
                {
                    var valAttr = idEl.Attribute("Value");
                    this.DispensingId = valAttr.Value;
                }
            }
            DispensingElement = root.Element("AdditionalDispensedInformation");
            if (DispensingElement != null)
            {
                AdditionalDispensedInformation = new AdditionalInformation();
                AdditionalDispensedInformation.Load(DispensingElement);
            }
            DispensingElement = root.Element("DispensingSign");
            if (DispensingElement != null)
            {
                DispensingSign = new Sign();
                DispensingSign.Load(DispensingElement);
            }

        }
        /// <summary>
        /// Builds an unsigned object with no DispensingId, additional information or sign, so ToXML
        /// emits only the management header and the Dispensing part.
        /// </summary>
        public static DispensingXML Create(Prescription prescription, string document) 
        {
            DispensingXML dispensingXML = new DispensingXML();
            dispensingXML.Dispensing = new Dispensing();
            dispensingXML.Dispensing.ReferencePrescription = prescription;
            dispensingXML.Dispensing.DispensingDocument = document;
            return dispensingXML;
        }
        public XElement ToXML()
        {
            // After Sign has produced signed XML, the signed text is returned and later changes to
            // the properties are not reflected.
            if (signReturn != null && signReturn.SignedXML != null)
            {
                return XElement.Parse(signReturn.SignedXML);
            }


            XElement root = new XElement("Document");
            var ns = (XNamespace)"http://www.w3.org/2001/XMLSchema-instance";
            root.SetAttributeValue(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttributeValue("id", "Document");
            root.SetAttributeValue(ns + "noNamespaceSchemaLocation", "ED.xsd");
            XElement DispensingManagement = new XElement("DispensingManagement",
                new XAttribute("id", "DispensingManagement"),
                new XElement("Version", new XAttribute("Value", "EPD1.0"))
                );
            // The id element is written only when set, which matches Load leaving DispensingId
            // null when it is missing.
            if (DispensingId != null) { DispensingManagement.Add(new XElement("DispensingId", new XAttribute("Value", DispensingId))); }
            root.Add(DispensingManagement);
            root.Add(Dispensing.ToXML());
            if (AdditionalDispensedInformation != null)
            {
                XElement xe = AdditionalDispensedInformation.ToXML();
                // The element is renamed so that Load finds it again under
                // "AdditionalDispensedInformation" when the output is read back.
                xe.Name = "AdditionalDispensedInformation";
                root.Add(xe);
            }
            if (DispensingSign != null)
            {
                root.Add(DispensingSign.ToXML());
            }
            return root;
        }
        public string ToEncodedString()
        {
            string text;
            // Signed text is encoded exactly as returned by the service, without a prepended XML
            // declaration.
            if (signReturn != null && signReturn.SignedXML != null)
            {
                text = signReturn.SignedXML;
            }
            else
            {
                XElement root = ToXML();
                 // Unformatted output keeps the bytes identical to the ToString form, which is the
                 // text passed to the signer.
                 text = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                 + root.ToString(SaveOptions.DisableFormatting));
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));        }
        public override string ToString()
        {
            // Because this goes through ToXML, the result is the signed document once signReturn
            // holds signed XML.
            XElement root = ToXML();
            return ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + root.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Set by Sign and read by ToXML and ToEncodedString, so it changes what every later output
        /// returns.
        /// </summary>
        private ESigService.SignReturn signReturn;
        public ESigService.SignReturn Sign(string organization, ESigService.SignOption option = null)
        {
            var documentToBeSigned = this.ToString();
            // The result is stored even when SignedXML is null, and in that case the outputs keep
            // building XML from the properties.
            signReturn = ESigService.SignDispensing(organization, documentToBeSigned, option);
            return signReturn;
        }

        public ESigService.SignReturn Sign(RPPMAN.ModelInterfaces.IConfig config, ESigService.SignOption option = null)
        {
            // Delegates to the organization overload using the organization taken from the
            // configuration.
            return Sign(config.ModuleOrganization, option);
        }
    }
}
