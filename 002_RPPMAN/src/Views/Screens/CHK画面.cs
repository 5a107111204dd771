using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.Print;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Views.Controls;

namespace RPPMAN.Views.Screens
{
	// ------------------------------------------------------------------------
	// 薬品使用量集計画面（金額順・数量順・五十音順・薬効順・患者別・薬品検索）
	// ------------------------------------------------------------------------
	internal class CHK画面 : RPPScreenBase
	{
		// フィールド -----------------------------------
		/// <summary>
		/// 表示種別
		/// </summary>
		private CHKTypes m_type = CHKTypes.KEI1;

		/// <summary>
		/// 印刷文書
		/// </summary>
		private RPPSimplePrintDocument m_document;

		private readonly CHKModel m_model = new CHKModel();

		// 構築・破棄 -----------------------------------
		internal CHK画面()
		{
			// このメソッドがデザイナで必要です。
			InitializeComponent();

			var styler = new UIStyle(this);
			Disposed += (_, e) => styler.Dispose();

			// ラジオボタンのTagに該当のCHKTypesを設定
			radioKEI1.Tag = CHKTypes.KEI1;
			radioKEI2.Tag = CHKTypes.KEI2;
			radioKEI3.Tag = CHKTypes.KEI3;
			radioKEI4.Tag = CHKTypes.KEI4;
			radioKAN.Tag = CHKTypes.KAN;
			radioSEARCH.Tag = CHKTypes.SEARCH;
		}

		internal override void Shown()
		{
			termInput.Focus();
		}

		// ファンクションキー -----------------------------------
		protected override FunctionKeys GetFunctionKeys()
		{
			var keys = base.GetFunctionKeys();
			// 集計した後だけ、印刷・CSV保存ができる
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
			if (termInput.IsEndBeforeBegin)
			{
				RPPMessageBox.Show("終わりの年月日が初めの年月日より過去になっています", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			m_model.Calc(termInput.BeginDate, termInput.EndDate, SetStatusText, SetProgressValue, SetProgressMax);

			groupCHKType.Enabled = true;
			UpdateResult();
			SelectNextControl(ActiveControl, true, true, true, true);
		}

		private void radio_CheckedChanged(object sender, EventArgs e)
		{
			var radio = (RadioButton)sender;
			if (radio.Checked)
			{
				m_type = (CHKTypes)radio.Tag;
				txtSearch.Enabled = m_type == CHKTypes.SEARCH;
				UpdateResult();
			}
		}

		private void txtSearch_TextChanged(object sender, EventArgs e)
		{
			if (m_type == CHKTypes.SEARCH)
			{
				UpdateResult();
			}
		}

		/// <summary>
		/// 結果ボックスを更新
		/// </summary>
		private void UpdateResult()
		{
			if (!groupCHKType.Enabled) return;
			var result = m_model.GetResult(m_type);
			if (result is SearchableResult searchable)
			{
				searchable.Filter = txtSearch.Text;
			}
			txtResult.Text = result.ToString().Replace("\n", "\r\n");
			m_document = new RPPSimplePrintDocument(txtResult.Lines, result.PAGE_WIDTH);
			using (var adapter = new PRINTERTableAdapter())
			{
				var row = adapter.GetData().FindByreport_type("CHK");
				if (row != null)
					row.ReadSettings(m_document);
			}
			UpdateFunctionKeys();
		}

		private void DoPreview()
		{
			printPreviewDialog.Document = m_document;
			printPreviewDialog.Width = 850;
			printPreviewDialog.Height = 950;
			printPreviewDialog.StartPosition = FormStartPosition.CenterScreen;
			printPreviewDialog.PrintPreviewControl.Zoom = 1;
			printPreviewDialog.ShowDialog();
		}

		private void DoPrint()
		{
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
			saveFileDialog.FileName = m_model.GetCSVFileName(m_type);
			saveFileDialog.InitialDirectory = Util.GetDataDirectory() + @"管理DAT\";
			// フォルダが存在しない時は作る。
			var di = new System.IO.DirectoryInfo(saveFileDialog.InitialDirectory);
			if (!di.Exists) di.Create();
			saveFileDialog.ShowDialog();
		}

		private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var csv = new CSV();
			m_model.WriteCSV(csv, m_type);
			csv.WriteToFile(saveFileDialog.FileName);
		}

		/// <summary>
		/// ページ設定
		/// </summary>
		private void Doページ設定()
		{
			using (var adapter = new PRINTERTableAdapter())
			{
				var data = adapter.GetData();
				var typeReport = "CHK";
				var row = data.FindByreport_type(typeReport);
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
					adapter.Update(data);
				}
			}
		}

		private void CHK画面_FontChanged(object sender, EventArgs e)
		{
			txtResult.Font = Util.CreateFont(txtResult.Font, Font.Size);
		}

		// デザイナ -----------------------------------
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private TermInputControl termInput;
		private Button btnCalc;
		private GroupBox groupCHKType;
		private RadioButton radioKEI1;
		private RadioButton radioKEI2;
		private RadioButton radioKEI3;
		private RadioButton radioKEI4;
		private RadioButton radioKAN;
		private RadioButton radioSEARCH;
		private TextBox txtSearch;
		private TextBox txtResult;
		private PrintPreviewDialog printPreviewDialog;
		private SaveFileDialog saveFileDialog;

		private void InitializeComponent()
		{
			this.termInput = new RPPMAN.Views.Controls.TermInputControl();
			this.btnCalc = new System.Windows.Forms.Button();
			this.groupCHKType = new System.Windows.Forms.GroupBox();
			this.radioKEI1 = new System.Windows.Forms.RadioButton();
			this.radioKEI2 = new System.Windows.Forms.RadioButton();
			this.radioKEI3 = new System.Windows.Forms.RadioButton();
			this.radioKEI4 = new System.Windows.Forms.RadioButton();
			this.radioKAN = new System.Windows.Forms.RadioButton();
			this.radioSEARCH = new System.Windows.Forms.RadioButton();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupCHKType.SuspendLayout();
			this.SuspendLayout();
			// 
			// termInput
			// 
			this.termInput.Location = new System.Drawing.Point(12, 8);
			this.termInput.Name = "termInput";
			this.termInput.Size = new System.Drawing.Size(240, 195);
			this.termInput.TabIndex = 0;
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
			// groupCHKType
			// 
			this.groupCHKType.Controls.Add(this.radioKEI1);
			this.groupCHKType.Controls.Add(this.radioKEI2);
			this.groupCHKType.Controls.Add(this.radioKEI3);
			this.groupCHKType.Controls.Add(this.radioKEI4);
			this.groupCHKType.Controls.Add(this.radioKAN);
			this.groupCHKType.Controls.Add(this.radioSEARCH);
			this.groupCHKType.Controls.Add(this.txtSearch);
			this.groupCHKType.Enabled = false;
			this.groupCHKType.Location = new System.Drawing.Point(12, 239);
			this.groupCHKType.Name = "groupCHKType";
			this.groupCHKType.Size = new System.Drawing.Size(200, 200);
			this.groupCHKType.TabIndex = 2;
			this.groupCHKType.TabStop = false;
			this.groupCHKType.Text = "表示種別";
			// 
			// radioKEI1
			// 
			this.radioKEI1.Checked = true;
			this.radioKEI1.Location = new System.Drawing.Point(8, 24);
			this.radioKEI1.Name = "radioKEI1";
			this.radioKEI1.Size = new System.Drawing.Size(176, 24);
			this.radioKEI1.TabIndex = 0;
			this.radioKEI1.TabStop = true;
			this.radioKEI1.Text = "金額順";
			this.radioKEI1.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioKEI2
			// 
			this.radioKEI2.Location = new System.Drawing.Point(8, 48);
			this.radioKEI2.Name = "radioKEI2";
			this.radioKEI2.Size = new System.Drawing.Size(176, 24);
			this.radioKEI2.TabIndex = 1;
			this.radioKEI2.Text = "数量順";
			this.radioKEI2.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioKEI3
			// 
			this.radioKEI3.Location = new System.Drawing.Point(8, 72);
			this.radioKEI3.Name = "radioKEI3";
			this.radioKEI3.Size = new System.Drawing.Size(176, 24);
			this.radioKEI3.TabIndex = 2;
			this.radioKEI3.Text = "五十音順";
			this.radioKEI3.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioKEI4
			// 
			this.radioKEI4.Location = new System.Drawing.Point(8, 96);
			this.radioKEI4.Name = "radioKEI4";
			this.radioKEI4.Size = new System.Drawing.Size(176, 24);
			this.radioKEI4.TabIndex = 3;
			this.radioKEI4.Text = "薬効順";
			this.radioKEI4.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioKAN
			// 
			this.radioKAN.Location = new System.Drawing.Point(8, 120);
			this.radioKAN.Name = "radioKAN";
			this.radioKAN.Size = new System.Drawing.Size(176, 24);
			this.radioKAN.TabIndex = 4;
			this.radioKAN.Text = "患者別使用薬";
			this.radioKAN.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioSEARCH
			// 
			this.radioSEARCH.Location = new System.Drawing.Point(8, 144);
			this.radioSEARCH.Name = "radioSEARCH";
			this.radioSEARCH.Size = new System.Drawing.Size(176, 24);
			this.radioSEARCH.TabIndex = 5;
			this.radioSEARCH.Text = "薬品名で検索";
			this.radioSEARCH.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// txtSearch
			// 
			this.txtSearch.Enabled = false;
			this.txtSearch.Location = new System.Drawing.Point(26, 170);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(160, 19);
			this.txtSearch.TabIndex = 6;
			this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
			// 
			// txtResult
			// 
			this.txtResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtResult.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txtResult.Location = new System.Drawing.Point(258, 3);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtResult.Size = new System.Drawing.Size(479, 655);
			this.txtResult.TabIndex = 3;
			this.txtResult.WordWrap = false;
			// 
			// printPreviewDialog
			// 
			this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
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
			// CHK画面
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.Controls.Add(this.termInput);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.groupCHKType);
			this.Controls.Add(this.btnCalc);
			this.MinimumSize = new System.Drawing.Size(504, 392);
			this.Name = "CHK画面";
			this.Size = new System.Drawing.Size(740, 661);
			this.Text = "薬品使用量集計";
			this.FontChanged += new System.EventHandler(this.CHK画面_FontChanged);
			this.groupCHKType.ResumeLayout(false);
			this.groupCHKType.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
