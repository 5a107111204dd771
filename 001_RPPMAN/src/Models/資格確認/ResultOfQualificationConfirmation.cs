/*
 * Reads one qualification-confirmation result out of XML into typed properties and writes it back
 * with the same element names, so a saved result can be reloaded.
 * ResultOfQualificationConfirmation.Load takes each value from a child element named after its
 * property. It hands nested blocks to ElderlyRecipientCertificateInfo,
 * LimitApplicationCertificateRelatedInfo, SpecificDiseasesCertificateInfo and MedicalTicketInfo,
 * and ToXML mirrors that layout. The confirmation date is not stored in this XML, so it must be
 * passed to Load; IsValid and 一部負担金割合 are then computed on every read from the loaded fields.
 * Enum, date and number text is converted through the Parse helper in both directions, and
 * 薬剤情報等QuaInf follows the same load/serialize pattern under its own root name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
    /// <summary>
    /// Most setters are private, so values normally arrive through Load; callers can still assign
    /// InsurerNumber, the card symbol, number and branch, Birthdate, the limit-certificate flag and
    /// info, the specific-disease flag and 資格確認日 directly.
    /// </summary>
    public class ResultOfQualificationConfirmation
    {
        /// <summary>
        /// 被保険者証区分
        /// </summary>
        public 被保険者証区分 InsuredCardClassification { get; private set; }

        /// <summary>
        /// 保険者番号
        /// </summary>
        public string InsurerNumber { get; set; }

        /// <summary>
        /// 被保険者証記号
        /// </summary>
        public string InsuredCardSymbol { get; set; }

        /// <summary>
        /// 被保険者証番号
        /// </summary>
        public string InsuredIdentificationNumber { get; set; }

        /// <summary>
        /// 被保険者証枝番
        /// </summary>
        public string InsuredBranchNumber { get; set; }

        /// <summary>
        /// 本人家族区分
        /// </summary>
        public 本人家族区分? PersonalFamilyClassification { get; private set; }

        /// <summary>
        /// 被保険者氏名
        /// </summary>
        public string InsuredName { get; private set; }

        /// <summary>
        /// 氏名（券面）
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 氏名（その他）
        /// </summary>
        public string NameOfOther { get; private set; }

        /// <summary>
        /// 氏名（カナ）（券面）
        /// </summary>
        public string NameKana { get; private set; }

        /// <summary>
        /// 氏名（カナ）（その他）
        /// </summary>
        public string NameOfOtherKana { get; private set; }

        /// <summary>
        /// 性別（券面）
        /// </summary>
        public 性別 Sex1 { get; private set; }

        /// <summary>
        /// 性別（その他）
        /// </summary>
        public 性別 Sex2 { get; private set; }

        /// <summary>
        /// 生年月日
        /// </summary>
        public DateTime Birthdate { get; set; }

        /// <summary>
        /// 住所
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string PostNumber { get; private set; }

        /// <summary>
        /// 被保険者証交付年月日
        /// </summary>
        public DateTime? InsuredCertificateIssuanceDate { get; private set; }

        /// <summary>
        /// 被保険者証有効開始年月日
        /// </summary>
        public DateTime? InsuredCardValidDate { get; private set; }

        /// <summary>
        /// 被保険者証有効終了年月日
        /// </summary>
        public DateTime? InsuredCardExpirationDate { get; private set; }

        /// <summary>
        /// 負担区分
        /// </summary>
        public int? InsuredPartialContributionRatio { get; private set; }

        /// <summary>
        /// 未就学区分
        /// </summary>
        public 未就学区分? PreschoolClassification { get; private set; }


        /// <summary>
        /// 資格喪失事由
        /// </summary>
        public 資格喪失事由? ReasonOfLoss { get; private set; }

        /// <summary>
        /// 保険者名称
        /// </summary>
        public string InsurerName { get; private set; }


        /// <summary>
        /// 高齢受給者証情報
        /// </summary>
        public ElderlyRecipientCertificateInfo ElderlyRecipientCertificateInfo { get; private set; }


        /// <summary>
        /// 限度額適用認定証等関連情報の同意フラグ
        /// </summary>
        public 限度額適用認定証同意フラグ? LimitApplicationCertificateRelatedConsFlg { get; set; }

        /// <summary>
        /// 同意された時刻
        /// </summary>
        public DateTime? LimitApplicationCertificateRelatedConsTime { get; private set; }

        /// <summary>
        /// 限度額適用認定証等関連情報
        /// </summary>
        public LimitApplicationCertificateRelatedInfo LimitApplicationCertificateRelatedInfo { get; set; }



        /// <summary>
        /// 特定疾病療養受療証関連情報の同意フラグ
        /// </summary>
        public 同意フラグ有無? SpecificDiseasesCertificateRelatedConsFlg { get; set; }

        /// <summary>
        /// 同意された時刻
        /// </summary>
        public DateTime? SpecificDiseasesCertificateRelatedConsTime { get; private set; }

        /// <summary>
        /// 特定疾病療養受療証等情報リスト
        /// </summary>
        public IEnumerable<SpecificDiseasesCertificateInfo> SpecificDiseasesCertificateList { get; private set; }


        /// <summary>
        /// 公費単独レセプトに関する情報リスト
        /// </summary>
        public IEnumerable<MedicalTicketInfo> PublicExpenseResultList { get; private set; }



        /// <summary>
        /// 特定健診等情報の同意フラグ
        /// </summary>
        public 同意フラグ有無? SpecificHealthCheckupsInfoConsFlg { get; private set; }

        /// <summary>
        /// 特定健診等情報の同意時刻
        /// </summary>
        public DateTime? SpecificHealthCheckupsInfoConsTime { get; private set; }


        /// <summary>
        /// 薬剤情報等の同意フラグ
        /// </summary>
        public 同意フラグ有無? PharmacistsInfoConsFlg { get; private set; }

        /// <summary>
        /// 薬剤情報等の同意時刻
        /// </summary>
        public DateTime? PharmacistsInfoConsTime { get; private set; }

        /// <summary>
        /// 薬剤情報等の閲覧可能期限
        /// </summary>
        public DateTime? PharmacistsInfoAvailableTime { get; private set; }



        /// <summary>
        /// 任意識別子
        /// </summary>
        public string ArbitraryIdentifier { get; private set; }

        /// <summary>
        /// 照会番号
        /// </summary>
        public string ReferenceNumber { get; private set;  }


        /// <summary>
        /// 資格確認日
        /// </summary>
        public DateTime 資格確認日 { get; set; }


        /// <summary>
        /// 生成
        /// </summary>
        public ResultOfQualificationConfirmation() 
        {
            // With no XML there is no recorded confirmation date, so today's date (time part
            // midnight) becomes the reference for IsValid. All other properties keep their
            // defaults: null for optional values and the zero value for non-nullable enums.
            this.資格確認日 = DateTime.Today;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public ResultOfQualificationConfirmation(XElement x, DateTime 資格確認日) 
        { 
            // All state, including 資格確認日, is filled by Load; the date comes from the argument, not
            // from the XML.
            Load(x, 資格確認日);
        }


        /// <summary>
        /// Each property is read from the child of x whose name equals the property name via
        /// nameof, so renaming a property changes the XML it expects. Elements read with plain
        /// .Value (InsuredCardClassification, Name, Sex1, Birthdate, InsurerName) are required:
        /// when one is missing, x.Element returns null and the access throws
        /// NullReferenceException. The rest use ?. and pass null on. Element order inside x does
        /// not matter.
        /// </summary>
        public void Load(XElement x, DateTime 資格確認日)
        {
            this.InsuredCardClassification = Parse.Enum<被保険者証区分>(x.Element(nameof(InsuredCardClassification)).Value);
            this.InsurerNumber = x.Element(nameof(InsurerNumber))?.Value;
            this.InsuredCardSymbol = x.Element(nameof(InsuredCardSymbol))?.Value;
            this.InsuredIdentificationNumber = x.Element(nameof(InsuredIdentificationNumber))?.Value;
            this.InsuredBranchNumber = x.Element(nameof(InsuredBranchNumber))?.Value;
            this.PersonalFamilyClassification = Parse.OptionEnum<本人家族区分>(x.Element(nameof(PersonalFamilyClassification))?.Value);
            this.InsuredName = x.Element(nameof(InsuredName))?.Value;
            this.Name = x.Element(nameof(Name)).Value;
            this.NameOfOther = x.Element(nameof(NameOfOther))?.Value;
            this.NameKana = x.Element(nameof(NameKana))?.Value;
            this.NameOfOtherKana = x.Element(nameof(NameOfOtherKana))?.Value;
            this.Sex1 = Parse.Enum<性別>(x.Element(nameof(Sex1)).Value);
            // Unlike Sex1, a missing Sex2 element sends null into Parse.Enum and the result is
            // stored as is; ToXML leaves Sex2 out when it equals 性別.未設定.
            this.Sex2 = Parse.Enum<性別>(x.Element(nameof(Sex2))?.Value);
            this.Birthdate = Parse.Date(x.Element(nameof(Birthdate)).Value);
            this.Address = x.Element(nameof(Address))?.Value;
            this.PostNumber = x.Element(nameof(PostNumber))?.Value;
            this.InsuredCertificateIssuanceDate = Parse.OptionDate(x.Element(nameof(InsuredCertificateIssuanceDate))?.Value);
            this.InsuredCardValidDate = Parse.OptionDate(x.Element(nameof(InsuredCardValidDate))?.Value);
            this.InsuredCardExpirationDate = Parse.OptionDate(x.Element(nameof(InsuredCardExpirationDate))?.Value);
            // The ratio is kept as the raw stored integer; 一部負担金割合 divides it by ten when read.
            this.InsuredPartialContributionRatio = Parse.OptionInt(x.Element(nameof(InsuredPartialContributionRatio))?.Value);
            this.PreschoolClassification = Parse.OptionEnum<未就学区分>(x.Element(nameof(PreschoolClassification))?.Value);
            this.ReasonOfLoss = Parse.OptionEnum<資格喪失事由>(x.Element(nameof(ReasonOfLoss))?.Value);
            this.InsurerName = x.Element(nameof(InsurerName)).Value;

            // The nested block is handed to the type's static Load even when the element is
            // absent, in which case x.Element yields null; the qualified name selects the type
            // rather than the property of the same name.
            this.ElderlyRecipientCertificateInfo = RPPMAN.Models.資格確認.ElderlyRecipientCertificateInfo.Load(x.Element(nameof(RPPMAN.Models.資格確認.ElderlyRecipientCertificateInfo)));


            // Each consent flag and its time are read independently, so either may be present
            // without the other, and ToXML writes each one only when it is set.
            this.LimitApplicationCertificateRelatedConsFlg = Parse.OptionEnum<限度額適用認定証同意フラグ>(x.Element(nameof(LimitApplicationCertificateRelatedConsFlg))?.Value);
            this.LimitApplicationCertificateRelatedConsTime = Parse.OptionDateTime(x.Element(nameof(LimitApplicationCertificateRelatedConsTime))?.Value);
          
            this.LimitApplicationCertificateRelatedInfo = RPPMAN.Models.資格確認.LimitApplicationCertificateRelatedInfo.Load(x.Element(nameof(RPPMAN.Models.資格確認.LimitApplicationCertificateRelatedInfo)));


            this.SpecificDiseasesCertificateRelatedConsFlg = Parse.OptionEnum<同意フラグ有無>(x.Element(nameof(SpecificDiseasesCertificateRelatedConsFlg))?.Value);
            this.SpecificDiseasesCertificateRelatedConsTime = Parse.OptionDateTime(x.Element(nameof(SpecificDiseasesCertificateRelatedConsTime))?.Value);
            // The two lists are replaced only when their container element exists. An empty
            // container yields an empty list, while a missing one leaves the property as it was
            // (null on a fresh instance). ToXML keeps that difference by writing a container only
            // for non-null lists.
            XElement e = x.Element(nameof(SpecificDiseasesCertificateList));
            if (e != null)
            {
                // Only children named SpecificDiseasesCertificateInfo are taken; ToList builds the
                // items now, so the list does not depend on the source XElement staying unchanged.
                this.SpecificDiseasesCertificateList = e.Elements(nameof(SpecificDiseasesCertificateInfo)).Select(y => new SpecificDiseasesCertificateInfo(y)).ToList();
            }
            e = x.Element(nameof(PublicExpenseResultList));
            if (e != null)
            {
                this.PublicExpenseResultList = e.Elements(nameof(MedicalTicketInfo)).Select(y => new MedicalTicketInfo(y)).ToList();
            }
            this.SpecificHealthCheckupsInfoConsFlg = Parse.OptionEnum<同意フラグ有無>(x.Element(nameof(SpecificHealthCheckupsInfoConsFlg))?.Value);
            this.SpecificHealthCheckupsInfoConsTime = Parse.OptionDateTime(x.Element(nameof(SpecificHealthCheckupsInfoConsTime))?.Value);

            this.PharmacistsInfoConsFlg = Parse.OptionEnum<同意フラグ有無>(x.Element(nameof(PharmacistsInfoConsFlg))?.Value);
            this.PharmacistsInfoConsTime = Parse.OptionDateTime(x.Element(nameof(PharmacistsInfoConsTime))?.Value);
            this.PharmacistsInfoAvailableTime = Parse.OptionDateTime(x.Element(nameof(PharmacistsInfoAvailableTime))?.Value);

            this.ArbitraryIdentifier = x.Element(nameof(ArbitraryIdentifier))?.Value;
            this.ReferenceNumber = x.Element(nameof(ReferenceNumber))?.Value;

            // This is set last and from the caller because ToXML never writes it; reloading saved
            // XML therefore needs the confirmation date kept elsewhere.
            this.資格確認日 = 資格確認日;
        }

        /// <summary>
        /// Returns false when 資格確認日 is before the card's start date, after its end date, or after
        /// the elderly certificate's end date; any absent date sets no limit. The comparisons are
        /// strict, so an end date equal to 資格確認日 still counts as valid, while a start date one day
        /// later makes the result false. DateTime comparison includes the time of day, so a 資格確認日
        /// carrying a time after midnight is already past an end date that holds only a date.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.InsuredCardValidDate != null && this.InsuredCardValidDate > this.資格確認日) return false;
                if (this.InsuredCardExpirationDate != null && this.InsuredCardExpirationDate.Value < this.資格確認日) return false;
                // The elderly block is reached through ?., so a missing block skips this test, and
                // only its end date is compared.
                if (this.ElderlyRecipientCertificateInfo?.ElderlyRecipientValidEndDate != null && this.ElderlyRecipientCertificateInfo.ElderlyRecipientValidEndDate.Value < this.資格確認日) return false;
                return true;
            }
        }

        /// <summary>
        /// Chooses the value by precedence. The card class 被保険者資格証明書 gives 10 and 医療扶助 gives 0,
        /// whatever the other fields hold. For any other class, the elderly certificate ratio wins
        /// over the insured ratio, a preschool entry then gives 2, and everything else falls back
        /// to 3.
        /// </summary>
        public decimal 一部負担金割合
        { 
            get
            {
                switch (this.InsuredCardClassification)
                {
                    case 被保険者証区分.被保険者資格証明書: return 10;
                    case 被保険者証区分.医療扶助: return 0;
                    // Every other card class, including the enum's default value, goes through the
                    // chain below.
                    default :
                        if (this.ElderlyRecipientCertificateInfo != null && this.ElderlyRecipientCertificateInfo.ElderlyRecipientContributionRatio != null)
                        {
                            // The stored ratio is divided by 10 in decimal arithmetic, so a stored
                            // 30 becomes 3.0 and a stored 15 becomes 1.5, with no integer
                            // truncation.
                            return this.ElderlyRecipientCertificateInfo.ElderlyRecipientContributionRatio.Value / 10.0m;
                        }
                        else
                        if (this.InsuredPartialContributionRatio != null)
                        {
                            // Reached only when there is no elderly block or it carries no ratio;
                            // the same divide-by-ten scaling applies.
                            return this.InsuredPartialContributionRatio.Value / 10.0m;
                        }
                        else
                        if (this.PreschoolClassification != null && this.PreschoolClassification == 未就学区分.未就学該当)
                        {
                            // Applies only when neither stored ratio exists, so a preschool flag
                            // never overrides an explicit ratio.
                            return 2;
                        }
                        return 3;
                } 
            }
        }

        public XElement ToXML() 
        {
            // A ja-JP culture with its calendar forced to Gregorian makes yyyy a four-digit
            // Western year even if the user's regional settings pick another calendar; each ToXML
            // in this file repeats the same setup.
            System.Globalization.CultureInfo c = new CultureInfo("ja-JP", true);
            c.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

            // These elements are always written, even when a string is null; XElement then
            // produces an empty element, so a null InsurerNumber, for example, reads back through
            // Load as an empty string rather than null.
            var x =  new XElement(nameof(ResultOfQualificationConfirmation)
                , new XElement(nameof(InsuredCardClassification), Parse.Format(this.InsuredCardClassification))
                , new XElement(nameof(InsurerNumber), this.InsurerNumber)
                , new XElement(nameof(InsuredCardSymbol), this.InsuredCardSymbol)
                , new XElement(nameof(InsuredIdentificationNumber), this.InsuredIdentificationNumber)
                , new XElement(nameof(InsuredBranchNumber), this.InsuredBranchNumber)
                , new XElement(nameof(InsuredName), this.InsuredName)
                , new XElement(nameof(Name), this.Name)
                , new XElement(nameof(NameKana), this.NameKana)
                , new XElement(nameof(Sex1), Parse.Format(this.Sex1))
                , new XElement(nameof(Birthdate), Birthdate.ToString("yyyyMMdd", c))
                , new XElement(nameof(Address), this.Address)
                , new XElement(nameof(PostNumber), this.PostNumber)
                , new XElement(nameof(InsurerName), this.InsurerName)
                );

            // Optional values are added only when set, so on reload Load finds no element and
            // takes its optional path. Dates use yyyyMMdd and consent or availability times use
            // yyyyMMddHHmmss; for example, a time of 9:05:07 ends in 090507.
            if (this.PersonalFamilyClassification != null)
            {
                x.Add(new XElement(nameof(PersonalFamilyClassification), Parse.Format(this.PersonalFamilyClassification.Value)));
            }
            if (this.NameOfOther != null)
            {
                x.Add(new XElement(nameof(NameOfOther), this.NameOfOther));
            }
            if (this.NameOfOtherKana != null)
            {
                x.Add(new XElement(nameof(NameOfOtherKana), this.NameOfOtherKana));
            }
            // Sex2 is not nullable, so 性別.未設定 is treated as no value here and left out.
            if (this.Sex2 != 性別.未設定)
            {
                x.Add(new XElement(nameof(Sex2), Parse.Format(this.Sex2)));
            }
            if (this.InsuredCertificateIssuanceDate != null)
            {
                x.Add(new XElement(nameof(InsuredCertificateIssuanceDate), this.InsuredCertificateIssuanceDate.Value.ToString("yyyyMMdd", c)));
            }
            if (this.InsuredCardValidDate != null)
            {
                x.Add(new XElement(nameof(InsuredCardValidDate), this.InsuredCardValidDate.Value.ToString("yyyyMMdd", c)));
            }
            if (this.InsuredCardExpirationDate != null)
            {
                x.Add(new XElement(nameof(InsuredCardExpirationDate), this.InsuredCardExpirationDate.Value.ToString("yyyyMMdd", c)));
            }
            if (this.InsuredPartialContributionRatio != null)
            {
                // The int is converted by XElement itself into plain digits such as 30, which Load
                // reads back through Parse.OptionInt.
                x.Add(new XElement(nameof(InsuredPartialContributionRatio), this.InsuredPartialContributionRatio.Value));
            }
            if (this.PreschoolClassification != null)
            {
                x.Add(new XElement(nameof(PreschoolClassification), Parse.Format(this.PreschoolClassification.Value)));
            }
            if (this.ReasonOfLoss != null)
            {
                x.Add(new XElement(nameof(ReasonOfLoss), Parse.Format(this.ReasonOfLoss.Value)));
            }
            if (this.ElderlyRecipientCertificateInfo != null)
            {
                // Nested objects serialize themselves. For a round trip, their ToXML must produce
                // an element named after the type, because Load looks each block up by that name.
                x.Add(this.ElderlyRecipientCertificateInfo.ToXML());
            }

            if (this.LimitApplicationCertificateRelatedConsFlg != null)
            {
                x.Add(new XElement(nameof(LimitApplicationCertificateRelatedConsFlg), Parse.Format(this.LimitApplicationCertificateRelatedConsFlg.Value)));
            }
            if (this.LimitApplicationCertificateRelatedConsTime != null)
            {
                x.Add(new XElement(nameof(LimitApplicationCertificateRelatedConsTime), this.LimitApplicationCertificateRelatedConsTime.Value.ToString("yyyyMMddHHmmss", c)));
            }
            if (this.LimitApplicationCertificateRelatedInfo != null)
            {
                x.Add(this.LimitApplicationCertificateRelatedInfo.ToXML());

            }

            if (this.SpecificDiseasesCertificateRelatedConsFlg != null)
            {
                x.Add(new XElement(nameof(SpecificDiseasesCertificateRelatedConsFlg), Parse.Format(this.SpecificDiseasesCertificateRelatedConsFlg.Value)));
            }
            if (this.SpecificDiseasesCertificateRelatedConsTime != null)
            {
                x.Add(new XElement(nameof(SpecificDiseasesCertificateRelatedConsTime), this.SpecificDiseasesCertificateRelatedConsTime.Value.ToString("yyyyMMddHHmmss", c)));
            }
            if (this.SpecificDiseasesCertificateList != null)
            {
                // The container is written even for an empty list, so an empty list and a null
                // list stay distinct after reload.
                XElement e = new XElement(nameof(SpecificDiseasesCertificateList));
                foreach (var n in this.SpecificDiseasesCertificateList)
                {
                    e.Add(n.ToXML());
                }
                x.Add(e);
            }
            if (this.PublicExpenseResultList != null)
            {
                XElement e = new XElement(nameof(PublicExpenseResultList));
                foreach (var n in this.PublicExpenseResultList)
                {
                    e.Add(n.ToXML());
                }
                x.Add(e);
            }
            if (this.SpecificHealthCheckupsInfoConsFlg != null)
            {
                x.Add(new XElement(nameof(SpecificHealthCheckupsInfoConsFlg), Parse.Format(this.SpecificHealthCheckupsInfoConsFlg.Value)));
            }
            if (this.SpecificHealthCheckupsInfoConsTime != null)
            {
                x.Add(new XElement(nameof(SpecificHealthCheckupsInfoConsTime), this.SpecificHealthCheckupsInfoConsTime.Value.ToString("yyyyMMddHHmmss", c)));
            }
            if (this.PharmacistsInfoConsFlg != null)
            {
                x.Add(new XElement(nameof(PharmacistsInfoConsFlg), Parse.Format(this.PharmacistsInfoConsFlg.Value)));
            }
            if (this.PharmacistsInfoConsTime != null)
            {
                x.Add(new XElement(nameof(PharmacistsInfoConsTime), this.PharmacistsInfoConsTime.Value.ToString("yyyyMMddHHmmss", c)));
            }
            if (this.PharmacistsInfoAvailableTime != null)
            {
                x.Add(new XElement(nameof(PharmacistsInfoAvailableTime), this.PharmacistsInfoAvailableTime.Value.ToString("yyyyMMddHHmmss", c)));
            }
            if (this.ArbitraryIdentifier != null)
            {
                x.Add(new XElement(nameof(ArbitraryIdentifier), this.ArbitraryIdentifier));
            }
            if (this.ReferenceNumber != null)
            {
                x.Add(new XElement(nameof(ReferenceNumber), this.ReferenceNumber));
            }
            // Elements come out in a different order than Load reads them in, which has no effect
            // because Load finds every element by name.
            return x;
        }
    }


    /// <summary>
    /// 特定疾病療養受療証等情報
    /// </summary>
    public class SpecificDiseasesCertificateInfo
    {
        /// <summary>
        /// 特定疾病療養受療証認定疾病区分
        /// </summary>
        public 特定疾病療養受療証認定疾病区分 SpecificDiseasesDiseaseCategory { get; set; }

        /// <summary>
        /// 特定疾病療養受療証認定年月日
        /// </summary>
        public DateTime SpecificDiseasesCertificateDate { get; set; }

        /// <summary>
        /// 特定疾病療養受療証・医療全書の有効開始年月日
        /// </summary>
        public DateTime SpecificDiseasesValidStartDate { get; set; }

        /// <summary>
        /// 特定疾病療養受療証の有効終了年月日
        /// </summary>
        public DateTime? SpecificDiseasesValidEndDate { get; set; }

        /// <summary>
        /// 特定疾病療養費の自己負担限度額
        /// </summary>
        public int SpecificDiseasesSelfPay { get; set; }



        /// <summary>
        /// Leaves every property at its default; the end date stays null and the other dates stay
        /// at DateTime.MinValue.
        /// </summary>
        public SpecificDiseasesCertificateInfo() 
        {
        }

        /// <summary>
        /// Category, certification date, start date and self-pay amount are required: a missing
        /// element throws NullReferenceException, and int.Parse throws FormatException when the
        /// self-pay text is not an integer. Only the end date may be absent.
        /// </summary>
        public SpecificDiseasesCertificateInfo(XElement x)
        {
            this.SpecificDiseasesDiseaseCategory = Parse.Enum<特定疾病療養受療証認定疾病区分>(x.Element(nameof(SpecificDiseasesDiseaseCategory)).Value);
            this.SpecificDiseasesCertificateDate = Parse.Date(x.Element(nameof(SpecificDiseasesCertificateDate)).Value);
            this.SpecificDiseasesValidStartDate = Parse.Date(x.Element(nameof(SpecificDiseasesValidStartDate)).Value);
            this.SpecificDiseasesValidEndDate = Parse.OptionDate(x.Element(nameof(SpecificDiseasesValidEndDate))?.Value);

            this.SpecificDiseasesSelfPay = int.Parse(x.Element(nameof(SpecificDiseasesSelfPay)).Value);
        }

        public XElement ToXML()
        {
            System.Globalization.CultureInfo c = new CultureInfo("ja-JP", true);
            c.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

            var x = new XElement(nameof(SpecificDiseasesCertificateInfo)
                , new XElement(nameof(SpecificDiseasesDiseaseCategory), Parse.Format(this.SpecificDiseasesDiseaseCategory))
                , new XElement(nameof(SpecificDiseasesCertificateDate), this.SpecificDiseasesCertificateDate.ToString("yyyyMMdd", c))
                , new XElement(nameof(SpecificDiseasesValidStartDate), this.SpecificDiseasesValidStartDate.ToString("yyyyMMdd", c))
                , new XElement(nameof(SpecificDiseasesSelfPay), this.SpecificDiseasesSelfPay)
                );

            // The end date is written only when present, so a record without one sends null to
            // Parse.OptionDate on reload.
            if (this.SpecificDiseasesValidEndDate != null)
            {
                x.Add(new XElement(nameof(SpecificDiseasesValidEndDate), this.SpecificDiseasesValidEndDate.Value.ToString("yyyyMMdd", c)));
            }
            return x;
        }
    }

    /// <summary>
    /// Holds one code string that is fixed at construction; nothing here checks or interprets it.
    /// </summary>
    public class 処理結果コード 
    {
        public string Code { get; private set; }

        public 処理結果コード(string code) 
        { 
            this.Code = code;
        }
    }

    /// <summary>
    /// The property names double as XML element names. ToXML writes them under a root named QuaInf,
    /// while Load accepts any element whose children carry those names.
    /// </summary>
    public class 薬剤情報等QuaInf
    {
        public string InsNum { get; set; }
        public string InsCdSym { get; set; }
        public string InsCdNum { get; set; }
        public string BrancNum { get; set; }
        public string KanaName { get; set; }
        public string KanaName2 { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public DateTime Birth { get; set; }
        public int Age { get; set; }
        public 性別 AdmGendCode { get; set; }
        public 性別? AdmGendCode2 { get; set; }
        public string RefNum { get; set; }

        /// <summary>
        /// InsNum, InsCdNum, KanaName, Name, Birth, Age and AdmGendCode are required and throw
        /// NullReferenceException when missing; Age also throws FormatException on non-numeric
        /// text. The other fields may be absent and then become null.
        /// </summary>
        public void Load(XElement x) 
        { 
            this.InsNum = x.Element(nameof(InsNum)).Value;
            this.InsCdSym = x.Element(nameof(InsCdSym))?.Value;
            this.InsCdNum = x.Element(nameof(InsCdNum)).Value;
            this.BrancNum = x.Element(nameof(BrancNum))?.Value;
            this.KanaName = x.Element(nameof(KanaName)).Value;
            this.KanaName2 = x.Element(nameof(KanaName2))?.Value;
            this.Name = x.Element(nameof(Name)).Value;
            this.Name2 = x.Element(nameof(Name2))?.Value;
            this.Birth = Parse.Date(x.Element(nameof(Birth)).Value);
            this.Age = int.Parse(x.Element(nameof(Age)).Value);
            this.AdmGendCode = Parse.Enum<性別>(x.Element(nameof(AdmGendCode)).Value);
            this.AdmGendCode2 = Parse.Enum<性別>(x.Element(nameof(AdmGendCode2))?.Value);
            // Whatever Parse.Enum returns, a result of 未設定 is stored as null, so ToXML, which
            // tests for null, leaves AdmGendCode2 out.
            if (this.AdmGendCode2 == 性別.未設定) this.AdmGendCode2 = null;
            this.RefNum = x.Element(nameof(RefNum))?.Value;
        }

        /// <summary>
        /// XMLに変換する
        /// </summary>
        public XElement ToXML() 
        {
            System.Globalization.CultureInfo c = new CultureInfo("ja-JP", true);
            c.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

            // The root is the literal name QuaInf rather than the class name, unlike the other
            // ToXML methods in this file.
            var x = new XElement("QuaInf");

            x.Add(new XElement(nameof(InsNum), this.InsNum));
            // Optional strings are written only when non-empty, so both null and an empty string
            // disappear from the output and reload as null.
            if (!string.IsNullOrEmpty(this.InsCdSym)) 
            {
                x.Add(new XElement(nameof(InsCdSym), this.InsCdSym));
            }
            x.Add(new XElement(nameof(InsCdNum), this.InsCdNum));
            if (!string.IsNullOrEmpty(this.BrancNum))
            {
                x.Add(new XElement(nameof(BrancNum), this.BrancNum));
            }
            x.Add(new XElement(nameof(KanaName), this.KanaName));
            if (!string.IsNullOrEmpty(this.KanaName2))
            {
                x.Add(new XElement(nameof(KanaName2), this.KanaName2));
            }
            x.Add(new XElement(nameof(Name), this.Name));
            if (!string.IsNullOrEmpty(this.Name2))
            {
                x.Add(new XElement(nameof(Name2), this.Name2));
            }
            x.Add(new XElement(nameof(Birth), this.Birth.ToString("yyyyMMdd", c)));
            // Age is written as plain decimal digits, which Load reads back with int.Parse.
            x.Add(new XElement(nameof(Age), this.Age.ToString()));
            x.Add(new XElement(nameof(AdmGendCode), Parse.Format(this.AdmGendCode)));
            if (this.AdmGendCode2 != null)
            {
                x.Add(new XElement(nameof(AdmGendCode2), Parse.Format(this.AdmGendCode2.Value)));
            }
            if (!string.IsNullOrEmpty(this.RefNum))
            {
                x.Add(new XElement(nameof(RefNum), this.RefNum));
            }

            return x;
        }
    }
}
