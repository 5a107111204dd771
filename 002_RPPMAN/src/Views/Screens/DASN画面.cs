/*
 * Totals records for a date range through DASNModel, shows the chosen report as text, and offers
 * preview, print, CSV save and page setup for it. A click on the start button checks the range,
 * runs the model's calculation, enables the report-type group and calls UpdateResult. Each report
 * radio carries its DASNTypes in Tag, so a change of selection resets m_type and calls
 * UpdateResult again. UpdateResult rebuilds the text and the print document, applies the saved
 * "DASN" printer settings and refreshes the function keys. The print-related keys appear only once
 * that document exists.
 */
using System;

using System.Drawing;

using System.Windows.Forms;
using System.Drawing.Printing;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Print;
using RPPMAN.Models;
using RPPMAN.Views.Controls;

namespace RPPMAN.Views.Screens
{
	// ------------------------------------------------------------------------
	// DASN一覧・集計表画面
	// ------------------------------------------------------------------------
	internal class DASN画面 : RPPScreenBase
	{
		// フィールド -----------------------------------
		/// <summary>
		/// 内部的な表示種別
		/// </summary>
		private DASNTypes m_type;

        /// <summary>
        /// 印刷文書
        /// </summary>
        private RPPSimplePrintDocument m_document;

		/// <summary>
		/// Holds the figures from the last Calc, which GetResult, WriteCSV and GetCSVFileName read
		/// by report type.
		/// </summary>
		private readonly DASNModel m_model = new DASNModel();


		// 構築・破棄 -----------------------------------
		internal DASN画面()
		{
			// このメソッドがデザイナで必要です。
			InitializeComponent();

			// リソース破棄
			var styler = new UIStyle(this);
			Disposed += (_, e) => styler.Dispose();

			// ラジオボタンのTagプロパティに該当のDASNTypeをそれぞれ設定
			radioDASN1.Tag = DASNTypes.DASN1;
			radioDIIN.Tag = DASNTypes.DIIN;
			radioDASN5.Tag = DASNTypes.DASN5;
			radioDHIZUKE.Tag = DASNTypes.DHIZUKE;
			radioRuikei.Tag = DASNTypes.RUIKEI;
			radioKouhi.Tag = DASNTypes.KOUHI;
			radioTiiki.Tag = DASNTypes.TIIKI;

			// 一覧種別
			m_type = DASNTypes.DASN1;
        }


		internal override void Shown()
		{
			termInput.Focus();
		}
		

		// ファンクションキー -----------------------------------
		protected override FunctionKeys GetFunctionKeys()
		{
			var keys = base.GetFunctionKeys();

			// m_document stays null until the first UpdateResult, so before any calculation only
			// the close key is offered; UpdateFunctionKeys in UpdateResult makes this run again.
			if (m_document != null)
			{
				keys.AddFunction(1, "プレビュー", DoPreview, true);
				keys.AddFunction(2, "印刷", DoPrint);
				keys.AddFunction(3, "CSV保存", DoSave);
				keys.AddFunction(5, "ページ設定", Doページ設定);
			}
			keys.AddFunction(12, "閉じる", DoClose);

			return keys;
		}

        private void DoClose()
        {
			Close();
        }
		/// <summary>
		/// 集計開始ボタン
		/// </summary>
		private void btnCalc_Click(object sender, EventArgs e)
		{
			if (!termInput.ValidateChildren()) return;
			// A range whose start is later than its end is rejected; equal dates are allowed and
			// total a single day. The dates are compared, not their era strings.
			if (Util.ParseShortDate(termInput.BeginDate) > Util.ParseShortDate(termInput.EndDate))
			{
				RPPMessageBox.Show("終わりの年月日が初めの年月日より過去になっています", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            // The model reports its progress through the three callbacks and keeps the totals, so
            // later report switches need no recalculation.
            m_model.Calc(termInput.BeginDate, termInput.EndDate, SetStatusText, SetProgressValue, SetProgressMax);

			// The group starts disabled, so the radios cannot trigger UpdateResult before the
			// model has results.
			groupDASNType.Enabled = true;

			UpdateResult();
            SelectNextControl(ActiveControl, true, true, true, true);
        }

        /// <summary>
        /// ラジオボタンが変更された時
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
		{
			var radio = (RadioButton)sender;
			// CheckedChanged fires on both the radio being cleared and the one being set; acting
			// only on the checked one updates once per switch.
			if (radio.Checked)
			{
				m_type = (DASNTypes)radio.Tag;
				UpdateResult();
			}
		}

		/// <summary>
		/// プレビュー
		/// </summary>
		private void DoPreview()
        {
			// プレビュー画面設定
			printPreviewDialog.Document = m_document;
			printPreviewDialog.Width = 850;
			printPreviewDialog.Height = 950;
			printPreviewDialog.StartPosition = FormStartPosition.CenterScreen;
			printPreviewDialog.PrintPreviewControl.Zoom = 1;
			printPreviewDialog.ShowDialog();
		}

		/// <summary>
		/// 印刷
		/// </summary>
		private void DoPrint()
        {
			// 印刷設定
			var dlg = new PrintDialog();
			dlg.Document = m_document;
			dlg.AllowSomePages = true;
			dlg.AllowSelection = true;
			dlg.AllowPrintToFile = true;
			if (dlg.ShowDialog() != DialogResult.OK) return;
			// Mono's preview keeps a status-dialog controller it finds on the document, and leaves its own
			// there: the print sets the printer's and leaves a plain one, which the next preview replaces.
			m_document.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
			m_document.Print();
			m_document.PrintController = new StandardPrintController();
        }

		/// <summary>
		/// CSV保存
		/// </summary>
		private void DoSave()
        {
			// ファイルの保存先の指定
			saveFileDialog.FileName = m_model.GetCSVFileName(m_type);
			// The data directory string is joined directly to the subfolder, so it must already
			// end with a separator.
			saveFileDialog.InitialDirectory = Util.GetDataDirectory() + @"管理DAT\";

			// フォルダが存在しない時は作る。
			var fi = new System.IO.FileInfo(saveFileDialog.InitialDirectory + saveFileDialog.FileName);
			System.IO.DirectoryInfo di = fi.Directory;
			// The folder is created before the dialog opens so that the initial directory exists.
			if (!di.Exists)	di.Create();
			// The file itself is written in saveFileDialog_FileOk; cancelling the dialog writes
			// nothing.
			saveFileDialog.ShowDialog();
		}

        /// <summary>
        /// ページ設定
        /// </summary>
        private void Doページ設定()
        {
			using (var adapter = new PRINTERTableAdapter())
			{
				var data = adapter.GetData();
				var typeReport = "DASN";
				var row = data.FindByreport_type(typeReport);
				// With no saved row yet, a new one is seeded from the current document's settings
				// so the dialog result has a row to go into.
				if (row == null)
				{
					row = data.NewPRINTERRow();
					row.report_type = typeReport;
					row.WriteSettings(m_document);
					data.AddPRINTERRow(row);
				}

				var dlg = new RPPPageSetupDialog();
				dlg.Document = m_document;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					row.WriteSettings(dlg.Document);
					// The row, new or changed, reaches the database only when the dialog is
					// confirmed.
					adapter.Update(data);
				}
			}
        }

		/// <summary>
		/// 結果ボックスを更新
		/// </summary>
		private void UpdateResult()
		{
			var result = m_model.GetResult(m_type);

			// The report text uses bare "\n", which a TextBox does not show as line breaks.
			txtResult.Text = result.ToString().Replace("\n", "\r\n");
			// Building from txtResult.Lines makes the printed pages match the lines shown on
			// screen.
			m_document = new RPPSimplePrintDocument(txtResult.Lines, result.PAGE_WIDTH);
			using (var adapter = new PRINTERTableAdapter())
			{
				// Each rebuild creates a fresh document, so the stored page settings have to be
				// applied again here.
				var row = adapter.GetData().FindByreport_type("DASN");
				if (row != null)
					row.ReadSettings(m_document);
			}

			UpdateFunctionKeys();
        }

		/// <summary>
		/// CSV作成
		/// </summary>
		private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var csv = new CSV();
			m_model.WriteCSV(csv, m_type);
			csv.WriteToFile(saveFileDialog.FileName);
		}

		/// <summary>
		/// フォント変更
		/// </summary>
		private void DASNForm_FontChanged(object sender, EventArgs e)
        {
			// Keeps the result box's own typeface and takes only the size from the screen font.
			txtResult.Font = Util.CreateFont(txtResult.Font, Font.Size);
        }


		// デザイナ -----------------------------------
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private Button btnCalc;
		private RadioButton radioDASN1;
		private RadioButton radioDIIN;
		private RadioButton radioDASN5;
		private RadioButton radioDHIZUKE;
		private GroupBox groupDASNType;
		private TextBox txtResult;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
		private TermInputControl termInput;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private RadioButton radioRuikei;
		private RadioButton radioKouhi;
		private RadioButton radioTiiki;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DASN画面));
			this.btnCalc = new System.Windows.Forms.Button();
			this.groupDASNType = new System.Windows.Forms.GroupBox();
			this.radioTiiki = new System.Windows.Forms.RadioButton();
			this.radioKouhi = new System.Windows.Forms.RadioButton();
			this.radioRuikei = new System.Windows.Forms.RadioButton();
			this.radioDHIZUKE = new System.Windows.Forms.RadioButton();
			this.radioDASN5 = new System.Windows.Forms.RadioButton();
			this.radioDIIN = new System.Windows.Forms.RadioButton();
			this.radioDASN1 = new System.Windows.Forms.RadioButton();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.termInput = new RPPMAN.Views.Controls.TermInputControl();
            this.groupDASNType.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCalc
			// 
			this.btnCalc.Location = new System.Drawing.Point(12, 209);
			this.btnCalc.Name = "btnCalc";
			this.btnCalc.Size = new System.Drawing.Size(88, 24);
			this.btnCalc.TabIndex = 1;
			this.btnCalc.Text = "集計開始";
			this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
			// 
			// groupDASNType
			// 
			this.groupDASNType.Controls.Add(this.radioTiiki);
			this.groupDASNType.Controls.Add(this.radioKouhi);
			this.groupDASNType.Controls.Add(this.radioRuikei);
			this.groupDASNType.Controls.Add(this.radioDHIZUKE);
			this.groupDASNType.Controls.Add(this.radioDASN5);
			this.groupDASNType.Controls.Add(this.radioDIIN);
			this.groupDASNType.Controls.Add(this.radioDASN1);
			this.groupDASNType.Enabled = false;
			this.groupDASNType.Location = new System.Drawing.Point(12, 239);
			this.groupDASNType.Name = "groupDASNType";
			this.groupDASNType.Size = new System.Drawing.Size(200, 207);
			this.groupDASNType.TabIndex = 2;
			this.groupDASNType.TabStop = false;
			this.groupDASNType.Text = "表示種別";
			// 
			// radioTiiki
			// 
			this.radioTiiki.Location = new System.Drawing.Point(8, 168);
			this.radioTiiki.Name = "radioTiiki";
			this.radioTiiki.Size = new System.Drawing.Size(152, 24);
			this.radioTiiki.TabIndex = 6;
			this.radioTiiki.Text = "地域支援体制加算";
			this.radioTiiki.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioKouhi
			// 
			this.radioKouhi.Location = new System.Drawing.Point(8, 144);
			this.radioKouhi.Name = "radioKouhi";
			this.radioKouhi.Size = new System.Drawing.Size(152, 24);
			this.radioKouhi.TabIndex = 5;
			this.radioKouhi.Text = "公費";
			this.radioKouhi.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioRuikei
			// 
			this.radioRuikei.Location = new System.Drawing.Point(8, 120);
			this.radioRuikei.Name = "radioRuikei";
			this.radioRuikei.Size = new System.Drawing.Size(152, 24);
			this.radioRuikei.TabIndex = 4;
			this.radioRuikei.Text = "累計表";
			this.radioRuikei.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioDHIZUKE
			// 
			this.radioDHIZUKE.Location = new System.Drawing.Point(8, 96);
			this.radioDHIZUKE.Name = "radioDHIZUKE";
			this.radioDHIZUKE.Size = new System.Drawing.Size(176, 24);
			this.radioDHIZUKE.TabIndex = 3;
			this.radioDHIZUKE.Text = "日計表";
			this.radioDHIZUKE.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioDASN5
			// 
			this.radioDASN5.Location = new System.Drawing.Point(8, 72);
			this.radioDASN5.Name = "radioDASN5";
			this.radioDASN5.Size = new System.Drawing.Size(152, 24);
			this.radioDASN5.TabIndex = 2;
			this.radioDASN5.Text = "医院毎の平均割合";
			this.radioDASN5.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioDIIN
			// 
			this.radioDIIN.Location = new System.Drawing.Point(8, 48);
			this.radioDIIN.Name = "radioDIIN";
			this.radioDIIN.Size = new System.Drawing.Size(176, 24);
			this.radioDIIN.TabIndex = 1;
			this.radioDIIN.Text = "医院毎の患者";
			this.radioDIIN.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioDASN1
			// 
			this.radioDASN1.Checked = true;
			this.radioDASN1.Location = new System.Drawing.Point(8, 24);
			this.radioDASN1.Name = "radioDASN1";
			this.radioDASN1.Size = new System.Drawing.Size(176, 24);
			this.radioDASN1.TabIndex = 0;
			this.radioDASN1.TabStop = true;
			this.radioDASN1.Text = "医院毎の枚数";
			this.radioDASN1.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// txtResult
			// 
			this.txtResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.txtResult.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txtResult.Location = new System.Drawing.Point(258, 3);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtResult.Size = new System.Drawing.Size(479, 655);
			this.txtResult.TabIndex = 3;
			// 
			// printPreviewDialog
			// 
			this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog.Enabled = true;
			this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
			this.printPreviewDialog.Name = "printPreviewDialog";
			this.printPreviewDialog.Visible = false;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "csv";
			this.saveFileDialog.Filter = "CSVファイル(*.csv)|*.csv";
			this.saveFileDialog.RestoreDirectory = true;
			this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
			// 
			// termInput
			// 
			this.termInput.Location = new System.Drawing.Point(12, 8);
			this.termInput.Name = "termInput";
			this.termInput.Size = new System.Drawing.Size(240, 195);
			this.termInput.TabIndex = 0;
			// 
			// DASN画面
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.Controls.Add(this.termInput);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.groupDASNType);
			this.Controls.Add(this.btnCalc);
			this.MinimumSize = new System.Drawing.Size(504, 392);
			this.Name = "DASN画面";
			this.Size = new System.Drawing.Size(740, 661);
			this.FontChanged += new System.EventHandler(this.DASNForm_FontChanged);
			this.groupDASNType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
