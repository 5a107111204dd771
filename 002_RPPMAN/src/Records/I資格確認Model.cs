using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// 資格確認レコードを表すインターフェース
    /// </summary>
    public interface I資格確認Model :
        IReceptModelBase,
        INotifyPropertyChanged,
        IBindingList,
        IEnumerable<IReceptRecord>
    {
        /// <summary>
        /// 資格確認の計算を行う
        /// </summary>
        /// <param name="保険者">保険者</param>
        void Calc資格確認(I保険者 保険者);
        /// <summary>
        /// 負担者種別
        /// </summary>
        負担者種別コード 負担者種別 { get; set; }

        /// <summary>
        /// 確認区分
        /// </summary>
        確認区分コード 確認区分 { get; set; }

        /// <summary>
        /// 保険者番号
        /// </summary>
        string 保険者番号等 { get; set; }
        
        /// <summary>
        /// 被保険者証等の記号
        /// </summary>
        string 被保険者証等の記号 { get; set; }

        /// <summary>
        /// 被保険者証等の番号
        /// </summary>
        string 被保険者証等の番号 { get; set; }

        /// <summary>
        /// 枝番
        /// </summary>
        string 枝番 { get; set; }

        /// <summary>
        /// 受給者番号
        /// </summary>
        string 受給者番号 { get; set; }

        /// <summary>
        /// 予備1
        /// </summary>
        object 予備1 { get; }
    }
}
