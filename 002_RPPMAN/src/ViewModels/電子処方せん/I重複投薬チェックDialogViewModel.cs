/*
 * Declares the view model of the duplicate medication check dialog. The caller sets 受付 and the two
 * flags. Commands fetch, abort or close. LoadResponse takes a 処方せん受付Response, and results are
 * exposed through ResultList and CheckResultBody.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.PrescriptionProtocol;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public interface I重複投薬チェックDialogViewModel : IViewModel
    {
        I受付 受付 { get; set; }

        bool IsSameMedicalInstitutionAlert { get; set; }

        bool IsOralBrowsingConsent { get; set; }

        bool Loading { get; }

        bool IsFetchShown { get; }

        IEnumerable<IResultItemViewModel> ResultList { get; }

        ICheckResultBodyViewModel CheckResultBody { get; set; }

        ICommand FetchCommand { get; }

        ICommand AbortCommand { get; }

        ICommand CloseCommand { get; }

        void LoadResponse(処方せん受付Response response);
    }
}
