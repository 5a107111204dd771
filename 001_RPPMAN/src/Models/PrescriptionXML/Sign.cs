/*
 * Keeps the signature element exactly as loaded and hands the same element back from ToXML.
 */
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionXML
{
    /// <summary>
    /// 電子署名
    /// </summary>
    public class Sign
    {
        XElement elem = null;

        /// <summary>
        /// 署名要素をそのまま保持する
        /// </summary>
        public void Load(XElement x)
        {
            this.elem = x;
        }

        /// <summary>
        /// Returns null if Load has never been called.
        /// </summary>
        public XElement ToXML()
        {
            return this.elem;
        }

    }
}
