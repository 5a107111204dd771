/*
 * Maps a LimitApplicationCertificateRelatedInfo XML element to five fields and back. Load treats
 * the element as present only if it has a LimitApplicationCertificateValidEndDate child, and then
 * requires all five children. ToXML always writes all five, turning the 適用区分 value into a prefixed
 * code.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// 限度額適用認定証関連
    /// </summary>
    public class LimitApplicationCertificateRelatedInfo
    {
        /// <summary>
        /// 限度額適用認定証区分
        /// </summary>
        public 限度額適用認定証区分 LimitApplicationCertificateClassification { get; private set; }

        /// <summary>
        /// 限度額適用認定証適用区分
        /// </summary>
        public 限度額適用認定証適用区分 LimitApplicationCertificateClassificationFlag { get; set; }

        /// <summary>
        /// 限度額適用認定証交付年月日
        /// </summary>
        public DateTime LimitApplicationCertificateDate { get; private set; }

        /// <summary>
        /// 限度額適用認定証有効開始年月日
        /// </summary>
        public DateTime LimitApplicationCertificateValidStartDate { get; private set; }

        /// <summary>
        /// 限度額適用認定証有効終了年月日
        /// </summary>
        public DateTime LimitApplicationCertificateValidEndDate { get; private set; }

        /// <summary>
        /// Fields keep their defaults here; apart from the flag, which has a public setter, values
        /// can only come from Load.
        /// </summary>
        public LimitApplicationCertificateRelatedInfo()
        {
        }

        public static LimitApplicationCertificateRelatedInfo Load(XElement x)
        {
            if (x == null)
            {
                return null;
            }
            // Without an end date the whole block is treated as absent and null is returned, even
            // if other children exist.
            if (x.Element("LimitApplicationCertificateValidEndDate") == null)
            {
                return null;
            }
            // Each child is read with .Value and no ?., so once the end date exists, any other
            // missing child throws NullReferenceException.
            return new LimitApplicationCertificateRelatedInfo
            {
                LimitApplicationCertificateClassification = Parse.Enum<限度額適用認定証区分>(x.Element("LimitApplicationCertificateClassification").Value),
                LimitApplicationCertificateClassificationFlag = Parse.Enum<限度額適用認定証適用区分>(x.Element("LimitApplicationCertificateClassificationFlag").Value),
                LimitApplicationCertificateDate = Parse.Date(x.Element("LimitApplicationCertificateDate").Value),
                LimitApplicationCertificateValidStartDate = Parse.Date(x.Element("LimitApplicationCertificateValidStartDate").Value),
                LimitApplicationCertificateValidEndDate = Parse.Date(x.Element("LimitApplicationCertificateValidEndDate").Value),
            };
        }

        /// <summary>
        /// Elements follow one fixed order, and dates use the Gregorian yyyyMMdd form, eight digits
        /// long.
        /// </summary>
        public XElement ToXML()
        {
            var culture = new CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new GregorianCalendar();

            return new XElement("LimitApplicationCertificateRelatedInfo",
                new XElement("LimitApplicationCertificateClassification", Parse.Format(LimitApplicationCertificateClassification)),
                new XElement("LimitApplicationCertificateClassificationFlag", Get適用区分Code()),
                new XElement("LimitApplicationCertificateDate", LimitApplicationCertificateDate.ToString("yyyyMMdd", culture)),
                new XElement("LimitApplicationCertificateValidStartDate", LimitApplicationCertificateValidStartDate.ToString("yyyyMMdd", culture)),
                new XElement("LimitApplicationCertificateValidEndDate", LimitApplicationCertificateValidEndDate.ToString("yyyyMMdd", culture))
                );
        }

        /// <summary>
        /// Turns the enum's integer into its code: 100–199 become A plus two digits (103 → A03),
        /// 200–299 become B plus two digits (215 → B15), and any other value is written as plain
        /// decimal (5 → 5).
        /// </summary>
        private string Get適用区分Code()
        {
            int val = (int)LimitApplicationCertificateClassificationFlag;
            if (100 <= val && val <= 199)
            {
                return $"A{val - 100:00}";
            }
            if (200 <= val && val <= 299)
            {
                return $"B{val - 200:00}";
            }
            return val.ToString();
        }
    }
}
