/*
 * Patient store: Items, AddNew to create one, and SaveChanges or RejectChanges to keep or drop
 * edits.
 */
using System.Collections.Generic;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I患者マスタ
    {
        IEnumerable<I患者> Items { get; }

        I患者 AddNew();

        void SaveChanges();

        /// <summary>変更を破棄します。</summary>
        void RejectChanges();
    }
}
