/*
 * Holds the DispensingResultUnit entries of a registration reply. Load builds one unit from each
 * DispensingResultUnit child element into a list. ToXML writes the units back in the same order
 * under a new MessageBody element, and it throws if the list was never set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 調剤結果登録Responseボディ
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果登録ResponseBody
    {
        public IEnumerable<DispensingResultUnit> DispensingResultUnit { get; set; }

        public void Load(XElement x)
        {
            this.DispensingResultUnit = x.Elements("DispensingResultUnit").Select(y => new DispensingResultUnit(y)).ToList();
        }

        public XElement ToXML()
        {
            var body = new XElement("MessageBody");

            foreach (var item in this.DispensingResultUnit)
            {
                body.Add(item.ToXML());
            }
            return body;
        }
    }
}
