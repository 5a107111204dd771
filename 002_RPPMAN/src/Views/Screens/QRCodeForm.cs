/*
 * Shows a QRCode one symbol (page) at a time. Setting Data resets to the first page, and
 * UpdatePage syncs the page label and buttons and asks for a repaint. The paint handler draws the
 * current page, centred, at a whole number of pixels per module.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.Print;

namespace RPPMAN.Views.Screens
{
    /// <summary>
    /// QRコード(電子お薬手帳)を画面に表示するフォーム。分割されたQRコードは1つずつ切り替えて表示する。
    /// </summary>
    public class QRCodeForm : Form
    {
        /// <summary>
        /// The blank margin around a symbol, in modules (the quiet zone of the QR code).
        /// </summary>
        private const int QuietZone = 4;

        private Panel panelQRCode;
        private Panel panel1;
        private Button button前;
        private Button button次;
        private Label labelPage;
        private Button buttonClose;

        private QRCode m_data;
        /// <summary>
        /// Zero-based index of the shown symbol, kept between 0 and Count-1 by the button handlers.
        /// </summary>
        private int m_page;

        public QRCodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示するQRコード
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public QRCode Data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
                m_page = 0;
                UpdatePage();
            }
        }

        private void UpdatePage()
        {
            var count = m_data?.Count ?? 0;
            // E.g. page 0 of 3 shows "1/3", with previous disabled and next enabled; with Count 0
            // the label is empty and both are disabled, since 0 < -1 is false.
            labelPage.Text = count == 0 ? "" : string.Format("{0}/{1}", m_page + 1, count);
            button前.Enabled = m_page > 0;
            button次.Enabled = m_page < count - 1;
            panelQRCode.Invalidate();
        }

        private void panelQRCode_Paint(object sender, PaintEventArgs e)
        {
            if (m_data == null || m_data.Count == 0)
            {
                return;
            }
            var modules = m_data.Width + QuietZone * 2;
            // Flooring keeps every module a whole number of pixels: with a 400x400 panel and Width
            // 25, modules is 33 and 400/33 = 12.1 gives 12.
            var zoom = (float)Math.Floor((float)Math.Min(panelQRCode.ClientSize.Width, panelQRCode.ClientSize.Height) / modules);
            if (zoom < 1)
            {
                zoom = 1;
            }
            // Centring uses the symbol alone, while the quiet zone only reserves room in the zoom;
            // e.g. (400 - 25*12) / 2 = 50.
            var left = (panelQRCode.ClientSize.Width - m_data.Width * zoom) / 2;
            var top = (panelQRCode.ClientSize.Height - m_data.Width * zoom) / 2;
            m_data.DrawTo(new GraphicsAdapter(e.Graphics), left, top, zoom, m_page);
        }

        /// <summary>
        /// A Panel does not repaint fully on resize by default, so this forces zoom and position to
        /// be recomputed.
        /// </summary>
        private void panelQRCode_Resize(object sender, EventArgs e)
        {
            panelQRCode.Invalidate();
        }

        private void button前_Click(object sender, EventArgs e)
        {
            if (m_page > 0)
            {
                m_page--;
                UpdatePage();
            }
        }

        private void button次_Click(object sender, EventArgs e)
        {
            if (m_data != null && m_page < m_data.Count - 1)
            {
                m_page++;
                UpdatePage();
            }
        }

        private void InitializeComponent()
        {
            this.panelQRCode = new Panel();
            this.panel1 = new Panel();
            this.button前 = new Button();
            this.button次 = new Button();
            this.labelPage = new Label();
            this.buttonClose = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelQRCode
            // 
            this.panelQRCode.BackColor = Color.White;
            this.panelQRCode.Dock = DockStyle.Fill;
            this.panelQRCode.Location = new Point(0, 0);
            this.panelQRCode.Name = "panelQRCode";
            this.panelQRCode.Size = new Size(400, 400);
            this.panelQRCode.TabIndex = 0;
            this.panelQRCode.Paint += new PaintEventHandler(this.panelQRCode_Paint);
            this.panelQRCode.Resize += new EventHandler(this.panelQRCode_Resize);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button前);
            this.panel1.Controls.Add(this.labelPage);
            this.panel1.Controls.Add(this.button次);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 400);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(400, 41);
            this.panel1.TabIndex = 1;
            // 
            // button前
            // 
            this.button前.Location = new Point(12, 9);
            this.button前.Name = "button前";
            this.button前.Size = new Size(50, 23);
            this.button前.TabIndex = 0;
            this.button前.Text = "前へ";
            this.button前.UseVisualStyleBackColor = true;
            this.button前.Click += new EventHandler(this.button前_Click);
            // 
            // labelPage
            // 
            this.labelPage.Location = new Point(68, 9);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new Size(50, 23);
            this.labelPage.TabIndex = 1;
            this.labelPage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button次
            // 
            this.button次.Location = new Point(124, 9);
            this.button次.Name = "button次";
            this.button次.Size = new Size(50, 23);
            this.button次.TabIndex = 2;
            this.button次.Text = "次へ";
            this.button次.UseVisualStyleBackColor = true;
            this.button次.Click += new EventHandler(this.button次_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(313, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // QRCodeForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(400, 441);
            this.Controls.Add(this.panelQRCode);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "QRCodeForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "QRコード";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
