/*
 * Holds the reception prescription ID entries of a search result, one object per
 * ReceptionPrescriptionIdList element, on top of what the base body reads and writes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RPPMAN.Models;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 処方箋ID検索ResponseBody : ResponseBody
    {
        public IEnumerable<ReceptionPrescriptionIdList> ReceptionPrescriptionIdList { get; set; }

        public override void Load(XElement x)
        {
            base.Load(x);
            // ToList reads the entries once; when there are none the list is empty, not null.
            this.ReceptionPrescriptionIdList = x.Elements("ReceptionPrescriptionIdList").Select(y => new ReceptionPrescriptionIdList(y)).ToList();
        }

        public override XElement ToXML()
        {
            var body = base.ToXML();
            foreach (var item in this.ReceptionPrescriptionIdList)
            {
                body.Add(item.ToXML());
            }
            return body;
        }
    }
}
