/*
 * Turns one MedicalTicketInfo into an ordered list of label/text rows for display.
 * MedicalTicketViewModel keeps the info, and its Fields getter yields one
 * MedicalTicketFieldViewModel per row, passing the shared messenger to each. Some rows are always
 * produced; others appear only when their value is non-null or has a value. Each row turns its
 * value into text once, when it is built. Dates and months show the Gregorian year followed by the
 * year from the culture given by Util.Get和暦Culture, in parentheses.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.資格確認;
using System;
using System.Collections.Generic;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class MedicalTicketViewModel : ViewModelBase, IMedicalTicketViewModel
    {
        private readonly MedicalTicketInfo info;
        public MedicalTicketViewModel(IMessenger messenger, MedicalTicketInfo info)
            : base(messenger)
        {
            this.info = info;
        }

        /// <summary>
        /// An iterator: each enumeration runs the body again and builds new row objects, so rows
        /// are not cached, and the row order is the order of the yield statements.
        /// </summary>
        public IEnumerable<IMedicalTicketFieldViewModel> Fields
        {
            get
            {
                yield return new MedicalTicketFieldViewModel(Messenger, "種別", info.TicketType);
                yield return new MedicalTicketFieldViewModel(Messenger, "有効開始年月日", DateToString(info.MedicalTicketValidDate));
                yield return new MedicalTicketFieldViewModel(Messenger, "有効終了年月日", DateToString(info.MedicalTicketExpirationDate));

                // Optional rows are skipped rather than built, because the row constructor calls
                // ToString on its value.
                if (info.IssueNumber != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "交付番号", info.IssueNumber);

                yield return new MedicalTicketFieldViewModel(Messenger, "診療年月", MonthToString(info.MedicalTreatmentMonth));

                yield return new MedicalTicketFieldViewModel(Messenger, "指定医療機関コード", info.DesignatedMedicalInstitutionCode);
                yield return new MedicalTicketFieldViewModel(Messenger, "指定医療機関フラグ", info.DesignatedMedicalInstitutionFlag);
                yield return new MedicalTicketFieldViewModel(Messenger, "指定医療機関名", info.DesignatedMedicalInstitutionName);

                if (info.PrescriptionIssuerMedicalInstitutionCode != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "処方箋発行元医療機関コード", info.PrescriptionIssuerMedicalInstitutionCode);
                if (info.PrescriptionIssuerMedicalInstitutionName != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "処方箋発行元医療機関名", info.PrescriptionIssuerMedicalInstitutionName);

                if (info.InjuryName1 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "傷病名1", info.InjuryName1);
                if (info.InjuryName2 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "傷病名2", info.InjuryName2);
                if (info.InjuryName3 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "傷病名3", info.InjuryName3);

                // A nullable value with HasValue true is boxed as its underlying value, so the row
                // shows that value's own text.
                if (info.MedicalTreatmentType.HasValue)
                    yield return new MedicalTicketFieldViewModel(Messenger, "診療別", info.MedicalTreatmentType);
                if(info.SelfPayAmount.HasValue)
                    yield return new MedicalTicketFieldViewModel(Messenger, "本人支払額（自己負担額）", info.SelfPayAmount);
                if (info.DistrictContactName != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "地区担当員名", info.DistrictContactName);
                if (info.HandlingContactName != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "取扱担当者名", info.HandlingContactName);

                yield return new MedicalTicketFieldViewModel(Messenger, "単独・併用別", info.SingleOrCombinedUse);
                yield return new MedicalTicketFieldViewModel(Messenger, "社会保険状況", info.StatusOfSocialInsurance);
                if (info.ConsistencyFlag.HasValue)
                    yield return new MedicalTicketFieldViewModel(Messenger, "社会保険状況の整合性フラグ", info.ConsistencyFlag);
                yield return new MedicalTicketFieldViewModel(Messenger, "感染症の予防及び感染症の患者に対する医療に関する法律第37条の2の該当状況", info.StatusOfInfecton);
                yield return new MedicalTicketFieldViewModel(Messenger, "後期高齢者医療の該当状況", info.StatusOfElderlyMedicalCare);
                yield return new MedicalTicketFieldViewModel(Messenger, "都道府県費の該当状況", info.StatusOfPrefecturalExpenses);

                if (info.Remarks1 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "備考1", info.Remarks1);
                if (info.Remarks2 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "備考2", info.Remarks2);
                if (info.Remarks3 != null)
                    yield return new MedicalTicketFieldViewModel(Messenger, "備考3", info.Remarks3);
            }
        }

        /// <summary>
        /// Returns the prescription issuer institution name, the same value Fields shows only when
        /// it is non-null.
        /// </summary>
        public override string ToString()
        {
            return info.PrescriptionIssuerMedicalInstitutionName;
        }

        /// <summary>
        /// Formats in two passes. The culture from Util.Get西暦Culture gives year, a literal "()"
        /// placeholder, month and day. The culture from Util.Get和暦Culture gives "(", the era, the
        /// two-digit year and 年 ")". Replace then puts the second string where the placeholder is.
        /// Parentheses are literal characters in .NET custom date formats, so the placeholder
        /// survives the first pass unchanged.
        /// </summary>
        private static string DateToString(DateTime d)
        {
            string s1 = d.ToString("yyyy年()MM月dd日", Util.Get西暦Culture());
            string s2 = d.ToString("(gyy年)", Util.Get和暦Culture());

            return s1.Replace("()", s2);
        }
        /// <summary>
        /// Same two-pass scheme as DateToString without the day; used for the treatment month row.
        /// </summary>
        private static string MonthToString(DateTime d)
        {
            string s1 = d.ToString("yyyy年()MM月", Util.Get西暦Culture());
            string s2 = d.ToString("(gyy年)", Util.Get和暦Culture());

            return s1.Replace("()", s2);
        }
    }
    public class MedicalTicketFieldViewModel : ViewModelBase, IMedicalTicketFieldViewModel
    {
        private readonly string name;
        private readonly string text;

        /// <summary>
        /// Text is fixed at construction from value.ToString(); name is the label shown beside it.
        /// </summary>
        public MedicalTicketFieldViewModel(IMessenger messenger, string name, object value)
            : base(messenger)
        {
            this.name = name;
            text = value.ToString();
        }
        public string Name => name;
        public string Text => text;
    }
}
