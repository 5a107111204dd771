/*
 * Sets the form's font to the generic sans-serif family, at the point size given by the RPPCFG
 * settings instance.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Views
{
    partial class MainForm
    {
        /// <summary>
        /// 基本設定の文字サイズ(M/L/LL)。メニューのダイアログと同じ9/9.75/12ポイント。
        /// </summary>
        partial void SetConfiguredFont()
        {
            Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, RPPCFG.Instance.FontSizeInPoint());
        }
    }
}
