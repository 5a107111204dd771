/*
 * Shows a PDF file: on Win32NT in a modal form holding a WebBrowser, and on any other platform by
 * passing the full path to the system shell.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    /// <summary>
    /// PDF(資格確認端末から取得した薬剤情報等)を表示するフォーム。
    /// </summary>
    public class PDFForm : Form
    {
        private WebBrowser webBrowser1;

        public PDFForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PDF を表示する。Windows ではこのフォームの中に、それ以外ではシステムの PDF ビューアで開く。
        /// </summary>
        public static void ShowPDF(string filename, string title)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // The paths are built with '\'; the viewer is given the path of this system.
                var path = Path.GetFullPath(filename.Replace('\\', Path.DirectorySeparatorChar));
                // For example, "PDF\a.pdf" becomes "PDF/a.pdf" where the separator is '/', and is
                // then made absolute against the current directory.
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                return;
            }

            using (var form = new PDFForm())
            {
                form.Text = title;
                // The Uri needs an absolute path, so a relative file name is resolved first; the
                // form is disposed once ShowDialog returns.
                form.webBrowser1.Navigate(new Uri(Path.GetFullPath(filename)));
                form.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(784, 761);
            this.webBrowser1.TabIndex = 0;
            // 
            // PDFForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 761);
            this.Controls.Add(this.webBrowser1);
            this.Name = "PDFForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDF";
            this.ResumeLayout(false);
        }
    }
}
