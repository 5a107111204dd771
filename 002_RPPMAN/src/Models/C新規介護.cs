/*
 * A C介護 that always reports itself as unmodified and ignores assignments to IsModified. It is
 * built over one static kaigo element that every instance shares and that starts with an empty
 * 訪問日.
 */
using System.Xml;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    internal class C新規介護 : C介護
    {
        public override bool IsModified { get { return false; } set { } }

        private static readonly XmlElement dummyElement;

        static C新規介護()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<kaigolist><kaigo><訪問日></訪問日></kaigo></kaigolist>");
            dummyElement = doc.DocumentElement.FirstChild as XmlElement;
        }

        internal C新規介護(I患者 患者) : base(dummyElement, 患者) { }
    }
}
