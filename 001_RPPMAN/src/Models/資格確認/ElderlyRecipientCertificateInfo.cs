/*
 * Holds the four optional fields of an ElderlyRecipientCertificateInfo XML element and converts
 * between that element and this object. Load reads each child by name, and ToXML writes back only
 * the fields that have values, in a fixed order.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
    public class ElderlyRecipientCertificateInfo
    {
        /// <summary>
        /// 後期高齢者認定証交付年月日
        /// </summary>
        public DateTime? ElderlyRecipientCertificateDate { get; private set; }

        /// <summary>
        /// 後期高齢者認定証有効開始年月日
        /// </summary>
        public DateTime? ElderlyRecipientValidStartDate { get; private set; }

        /// <summary>
        /// 後期高齢者認定証有効終了年月日
        /// </summary>
        public DateTime? ElderlyRecipientValidEndDate { get; private set; }

        /// <summary>
        /// 後期高齢者認定証一部負担金割合
        /// </summary>
        public int? ElderlyRecipientContributionRatio { get; private set; }

        public ElderlyRecipientCertificateInfo()
        {
        }


        /// <summary>
        /// Returns null when the element itself is missing; every child is optional, since each
        /// lookup uses ?. and hands null to the Parse helper instead of throwing here.
        /// </summary>
        public static ElderlyRecipientCertificateInfo Load(XElement x)
        {
            if (x == null)
            {
                return null;
            }
            return new ElderlyRecipientCertificateInfo
            {
                ElderlyRecipientCertificateDate = Parse.OptionDate(x.Element("ElderlyRecipientCertificateDate")?.Value),
                ElderlyRecipientValidStartDate = Parse.OptionDate(x.Element("ElderlyRecipientValidStartDate")?.Value),
                ElderlyRecipientValidEndDate = Parse.OptionDate(x.Element("ElderlyRecipientValidEndDate")?.Value),
                ElderlyRecipientContributionRatio = Parse.OptionInt(x.Element("ElderlyRecipientContributionRatio")?.Value),
            };
        }

        public XElement ToXML()
        {
            var x = new XElement("ElderlyRecipientCertificateInfo");

            // The Gregorian calendar is set explicitly so yyyyMMdd always yields a four-digit
            // western year, eight digits in all, whatever calendar the user overrides on ja-JP
            // might choose.
            var culture = new CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new GregorianCalendar();

            if (ElderlyRecipientCertificateDate.HasValue)
            {
                x.Add(new XElement("ElderlyRecipientCertificateDate", ElderlyRecipientCertificateDate.Value.ToString("yyyyMMdd", culture)));
            }
            if (ElderlyRecipientValidStartDate.HasValue)
            {
                x.Add(new XElement("ElderlyRecipientValidStartDate", ElderlyRecipientValidStartDate.Value.ToString("yyyyMMdd", culture)));
            }
            if (ElderlyRecipientValidEndDate.HasValue)
            {
                x.Add(new XElement("ElderlyRecipientValidEndDate", ElderlyRecipientValidEndDate.Value.ToString("yyyyMMdd", culture)));
            }
            // Null properties are omitted rather than written as empty elements.
            if (ElderlyRecipientContributionRatio.HasValue)
            {
                x.Add(new XElement("ElderlyRecipientContributionRatio", ElderlyRecipientContributionRatio.Value));
            }

            return x;
        }
    }
}
