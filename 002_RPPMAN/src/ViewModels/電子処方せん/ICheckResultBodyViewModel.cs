using System.Collections.Generic;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 重複投薬チェック結果詳細データビューモデルIF
    /// </summary>
    public interface ICheckResultBodyViewModel : IViewModel
    {
        /// <summary>
        /// 保険者番号
        /// </summary>
        public string InsurerNumber { get; }

        /// <summary>
        /// 被保険者証等記号番号
        /// </summary>
        public string InsuredIdentificationNumber { get; }

        /// <summary>
        /// チェック年月日
        /// </summary>
        public string CheckDate { get; }

        /// <summary>
        /// 対象年月日
        /// </summary>
        public string TargetDate { get; }

        /// <summary>
        /// 医療機関等
        /// </summary>
        public string TargetMedicalInstitutionName { get; }

        /// <summary>
        /// チェック結果
        /// </summary>
        public IEnumerable<ICheckResultViewModel> CheckResultList { get; }

        /// <summary>
        /// Row chosen in CheckResultList; may be null when nothing is selected.
        /// </summary>
        public ICheckResultViewModel SelectedItem { get; set; }
    }
}
