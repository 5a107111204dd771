/*
 * Editor contract for a 摘要 row. A category is chosen from CategoryList and a コメントコード from
 * CodeList, then either 文字データ or Date is entered. The read-only DataLabel, UseTextInput and
 * UseDateInput come from the implementation. NewData takes the parent I受付.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input
{
    public interface I摘要行編集DialogViewModel
        : IInputControl<I摘要>, IDisposable, IViewModel
    {
        IEnumerable<ICommentCategoryViewModel> CategoryList { get; }
        IEnumerable<IコメントコードViewModel> CodeList { get; }

        ICommentCategoryViewModel SelectedCategory { get; set; }
        IコメントコードViewModel コメントコード { get; set; }
        string 文字データ { get; set; }
        DateTime Date { get; set; }

        string DataLabel { get; }
        bool UseTextInput { get; }
        bool UseDateInput { get; }

        void NewData(I受付 parent);
        ICommand CloseCommand { get; }
    }
}
