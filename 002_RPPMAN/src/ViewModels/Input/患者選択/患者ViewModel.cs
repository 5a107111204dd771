/*
 * Applies a confirmation result to a person by computing the diff rows and running every row's
 * ApplyProc. Also wraps an I患者 in read-only properties for patient lists.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using RPPMAN.Records;
using System;
using System.Collections.Generic;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public static class 資格確認患者Extensions
    {
        /// <summary>
        /// 資格情報からなにから更新
        /// </summary>
        public static void Apply資格確認(this IPersonModelBase self, ResultOfQualificationConfirmation src, CommunityToolkit.Mvvm.Messaging.IMessenger messenger)
        {
            var diffList = 患者DiffViewModel.Calc(self as I患者, src, messenger);
            Apply資格確認(self, diffList);
        }

        /// <summary>
        /// Runs every row regardless of IsApply. 資格確認日 is saved first and restored after the other
        /// procs run; its own row runs after that, so the date row is always the last write to it.
        /// </summary>
        public static void Apply資格確認(this IPersonModelBase self, IEnumerable<I患者DiffViewModel> diffList)
        {
            var 患者 = self as I患者;
            DateTime? 資格確認日 = null;
            if (患者 != null)
                資格確認日 = 患者.資格確認日;

            // diffList is enumerated twice; Calc returns a list, so both passes see the same rows.
            foreach (var diff in diffList)
            {
                if (diff.Name == "資格確認日")
                    continue;

                diff.ApplyProc(self);
            }
            // 変更前に資格確認しているので、資格確認日を最後に書き込む
            if (患者 != null)
                患者.資格確認日 = 資格確認日;
            foreach (var diff in diffList)
            {
                if (diff.Name != "資格確認日")
                    continue;

                diff.ApplyProc(self);
            }
        }
    }


    public class 患者ViewModel: I患者ViewModel
    {
        #region constructor
        public 患者ViewModel(I患者 患者)
	    {
            _患者 = 患者;
	    }
        #endregion

        #region properties
        private readonly I患者 _患者;
        public I患者 患者 => _患者;
        public string ID => 患者.ID.ToString();
        public string 氏名 => 患者.氏名;
        public string カナ => 患者.フリガナ;
        public DateTime 生年月日 => 患者.生年月日;
        #endregion
    }
}
