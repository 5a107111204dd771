using System.Drawing.Printing;
using System.Windows.Forms;

namespace RPPMAN.Print
{
    /// <summary>
    /// ページ設定ダイアログです。
    /// Edits the paper, orientation and margins of Document.DefaultPageSettings. The margins are
    /// shown in millimetres where the locale is metric, and kept in hundredths of an inch.
    /// </summary>
    public class RPPPageSetupDialog
    {
        public PrintDocument Document { get; set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new PageSetupDialog())
            {
                dialog.Document = Document;
                dialog.EnableMetric = true;
                return dialog.ShowDialog();
            }
        }
    }
}
