namespace RPPMAN.Views
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_functionKeyPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_statusStrip = new System.Windows.Forms.StatusStrip();
            this.m_statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.m_functionKeyButtons = new System.Windows.Forms.Button[12];
            this.m_statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_functionKeyPanel
            // 
            this.m_functionKeyPanel.ColumnCount = 12;
            this.m_functionKeyPanel.RowCount = 1;
            this.m_functionKeyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            for (int i = 0; i < 12; i++)
            {
                this.m_functionKeyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F / 12));
                this.m_functionKeyButtons[i] = new FunctionKeyButton();
                this.m_functionKeyButtons[i].Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_functionKeyButtons[i].Margin = new System.Windows.Forms.Padding(1);
                this.m_functionKeyButtons[i].Name = "buttonF" + (i + 1);
                this.m_functionKeyButtons[i].Tag = i + 1;
                this.m_functionKeyButtons[i].Text = "F" + (i + 1);
                this.m_functionKeyButtons[i].Enabled = false;
                this.m_functionKeyButtons[i].Click += new System.EventHandler(this.FunctionKeyButton_Click);
                this.m_functionKeyPanel.Controls.Add(this.m_functionKeyButtons[i], i, 0);
            }
            this.m_functionKeyPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_functionKeyPanel.Name = "m_functionKeyPanel";
            this.m_functionKeyPanel.Size = new System.Drawing.Size(800, 44);
            this.m_functionKeyPanel.TabIndex = 1;
            // 
            // m_statusStrip
            // 
            this.m_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_statusLabel,
            this.m_progressBar});
            this.m_statusStrip.Name = "m_statusStrip";
            this.m_statusStrip.Size = new System.Drawing.Size(800, 22);
            this.m_statusStrip.TabIndex = 2;
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Spring = true;
            this.m_statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(200, 16);
            this.m_progressBar.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 566);
            this.Controls.Add(this.m_functionKeyPanel);
            this.Controls.Add(this.m_statusStrip);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RPPMAN";
            this.m_statusStrip.ResumeLayout(false);
            this.m_statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel m_functionKeyPanel;
        private System.Windows.Forms.Button[] m_functionKeyButtons;
        private System.Windows.Forms.StatusStrip m_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel m_statusLabel;
        private System.Windows.Forms.ToolStripProgressBar m_progressBar;
    }
}
