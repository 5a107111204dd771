/*
 * Wraps one qualification confirmation result and builds a one-line summary of it for display;
 * ListFromResult wraps a whole result list.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.資格確認;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.ViewModels.Input.患者選択
{
    /// <summary>
    /// 資格確認結果
    /// </summary>
    class 資格ViewModel:I資格ViewModel
    {
        #region Properties
        /// <summary>
        /// 有効な資格？
        /// </summary>
        public bool IsValid => Data.IsValid;

        /// <summary>
        /// 表示用文字列
        /// </summary>
        public string Text
        {
            // Built anew on every read. Segments in order: validity and missing-insurer flags,
            // expiry dates, name with birth date and age, the number fields, and a tag for some
            // card classifications.
            get
            {
                var sb = new StringBuilder();

                if (!IsValid)
                    sb.Append("無効 ");

                // A null insurer number is shown as 未受託.
                if (Data.InsurerNumber == null)
                    sb.Append("未受託 ");

                if (Data.InsuredCardExpirationDate != null)
                    sb.Append($"被保険者証期限:{Util.DateToShortString(Data.InsuredCardExpirationDate.Value)} ");

                if (Data.ElderlyRecipientCertificateInfo?.ElderlyRecipientValidEndDate != null)
                    sb.Append($"高齢受給者証期限:{Util.DateToShortString(Data.ElderlyRecipientCertificateInfo.ElderlyRecipientValidEndDate.Value)}");

                
                // Age is computed against DateTime.Today, so the text can change from one day to
                // the next.
                sb.Append($"氏名:{Data.Name} 生年月日:{Util.DateToShortString(Data.Birthdate)} ({Util.CalcAge(Data.Birthdate, DateTime.Today)}歳) ");
                
                // For 医療扶助 the numbers appear only when an insurer number is present. For other
                // classifications they always appear, and null values interpolate as empty text.
                if (Data.InsuredCardClassification == 被保険者証区分.医療扶助)
                {
                    if (Data.InsurerNumber != null)
                        sb.Append($"負担者番号:{Data.InsurerNumber} 受給者番号:{Data.InsuredIdentificationNumber}");
                }
                else
                {
                    sb.Append($"保険者番号:{Data.InsurerNumber} 記号:{Data.InsuredCardSymbol} 番号:{Data.InsuredIdentificationNumber} 枝番:{Data.InsuredBranchNumber} {Data.PersonalFamilyClassification}");
                }

                // Only these four classifications add a tag; others add nothing.
                switch (Data.InsuredCardClassification)
                {
                    case 被保険者証区分.退職者特例:
                    case 被保険者証区分.昭和16年以前の生まれ:
                        sb.Append(" 短期");
                        break;
                    case 被保険者証区分.療養病床に入院する特定疾病患者:
                        sb.Append(" 資格証明書");
                        break;
                    case 被保険者証区分.医療扶助:
                        sb.Append(" 医療扶助");
                        break;
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// マイナンバーカード読み取り結果
        /// </summary>
        public ResultOfQualificationConfirmation Data { get; }
        #endregion

        #region static functions
        /// <summary>
        /// 資格確認結果のViewModel一覧を生成
        /// </summary>
        public static IEnumerable<I資格ViewModel> ListFromResult(IEnumerable<ResultOfQualificationConfirmation> resultList)
        {
            // ToArray wraps each result once, so later enumerations return the same view model
            // objects.
            return resultList.Select(x => new 資格ViewModel(x)).ToArray();
        }
        #endregion

        #region constructor
        public 資格ViewModel(ResultOfQualificationConfirmation result)
        {
            this.Data = result;
        }
        #endregion
    }
}
