/*
 * Holds the dispensing result entries of the list reply, one DispensingResultList object per
 * matching element, added to what the base body handles.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RPPMAN.Models;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋リストResponseBody : ResponseBody
    {
        public IEnumerable<DispensingResultList> DispensingResultList { get; set; }

        public override void Load(XElement x)
        {
            base.Load(x);
            this.DispensingResultList = x.Elements("DispensingResultList").Select(y => new DispensingResultList(y)).ToList();
        }

        public override XElement ToXML()
        {
            var body = base.ToXML();
            // The list must have been loaded or assigned first, because a null list throws here.
            foreach (var item in this.DispensingResultList)
            {
                body.Add(item.ToXML());
            }
            return body;
        }
    }
}
