/*
 * Keeps one patient's care entries as a bindable list backed by a single XmlDocument, where each
 * kaigo element backs one C介護. Load rebuilds the list from the patient's file. Save writes the
 * document back and resets each entry's snapshot, and NewChild appends a new element together with
 * its entry.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    public class C介護List : BindingList<C介護>
    {
        private readonly I患者 患者;
        private XmlDocument document;
        private XmlElement rootElement;
        private bool hasChanges = false;

        public C介護List(I患者 患者)
            : base()
        {
            this.患者 = 患者;
            this.document = new XmlDocument();
            this.document.LoadXml("<kaigolist />");
            this.rootElement = this.document.DocumentElement;
        }

        /// <summary>
        /// The data directory string is concatenated as it is, so it is expected to end with a
        /// separator. For example, directory data\ and patient ID 42 give data\kaigo\42.xml.
        /// </summary>
        private string GetFileName()
        {
            return string.Format("{0}kaigo\\{1}.xml", Util.GetDataDirectory(), 患者.ID);
        }

        /// <summary>
        /// A missing file gives an empty kaigolist root. The list is then cleared and refilled from
        /// every kaigo element at any depth, and each entry is loaded with a fresh snapshot.
        /// </summary>
        public void Load()
        {
            string fileName = GetFileName();
            if (File.Exists(fileName))
            {
                document = new XmlDocument();
                document.Load(fileName);
                rootElement = document.DocumentElement;
            }
            else
            {
                document = new XmlDocument();
                document.LoadXml("<kaigolist />");
                rootElement = document.DocumentElement;
            }

            Clear();
            foreach (var elem in rootElement.GetElementsByTagName("kaigo").OfType<XmlElement>())
            {
                C介護 surgery = C介護.Load(elem, 患者);
                Add(surgery);
            }

            hasChanges = false;
        }

        public void Save()
        {
            string fileName = GetFileName();
            document.Save(fileName);

            foreach (C介護 surgery in this)
            {
                surgery.IsModified = false;
            }

            hasChanges = false;
        }

        /// <summary>
        /// True when the list's own flag is set or when any entry reports IsModified.
        /// </summary>
        public bool HasChanges()
        {
            if (hasChanges)
                return true;

            foreach (C介護 surgery in this)
            {
                if (surgery.IsModified)
                    return true;
            }

            return false;
        }

        public C介護 NewChild()
        {
            var elem = document.CreateElement("kaigo");
            rootElement.AppendChild(elem);

            C介護 result = C介護.Create(elem, 患者);
            Add(result);

            return result;
        }
    }
}
