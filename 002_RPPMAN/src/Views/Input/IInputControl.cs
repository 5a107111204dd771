using System;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 入力画面 基礎IF
    /// </summary>
    public interface IInputControl : IDisposable
    {
        /// <summary>
        /// 入力値が変化したときのイベント
        /// </summary>
        event EventHandler ValueChanged;

        /// <summary>
        /// 親コントロール
        /// </summary>
        /// <remarks>
        /// 非モデル入力画面(表示だけして入力値を他の入力値に反映させる)で使用する。
        /// 
        /// ドロップチェックの際、入力値のエラーチェックを行った結果、次の行へ移らないようにするために使用する。
        /// このため、入力値のイベントハンドラを利用した画面には、使用しない。
        /// </remarks>
        受付内容ListControl OwnerControl { get; set; }
    }
}
