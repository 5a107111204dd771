/*
 * Produces a patient list for long-term prescriptions, medication notebooks or medication guidance
 * over a chosen date range. The calc button runs the model's calculation once for that range.
 * After that, the type radios, sort radios and the all-rows checkbox only ask the calculated model
 * for a new text, which fills the result box and a fresh print document. Printer settings for this
 * list are read from, and saved to, the PRINTER table row with report type "NOTE". Preview, print,
 * CSV and page setup keys appear only once a print document exists.
 */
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
	// 長期投与・お薬手帳・服薬指導の患者一覧画面
	// ------------------------------------------------------------------------
	internal class Note画面 : RPPScreenBase
	{
		/// <summary>
		/// 一覧を印刷するページの幅
		/// </summary>
		private const float PAGE_WIDTH = 770f;

		// フィールド -----------------------------------
		private NoteTypes m_type = NoteTypes.LONG;
		private NoteSortTypes m_sort_type = NoteSortTypes.ADDR;
		/// <summary>
		/// Stays null until the first UpdateResult; GetFunctionKeys checks it to hide the keys that
		/// need a document.
		/// </summary>
		private RPPSimplePrintDocument m_document;
		private readonly NoteModel m_model = new NoteModel();
		/// <summary>
		/// Becomes true after the first Calc; until then UpdateResult does nothing and disposal
		/// leaves the model alone.
		/// </summary>
		private bool m_calculated;

		// 構築・破棄 -----------------------------------
		internal Note画面()
		{
			// このメソッドがデザイナで必要です。
			InitializeComponent();

			var styler = new UIStyle(this);
			Disposed += (_, e) =>
			{
				styler.Dispose();
				// 集計前のモデルは結果の表を持たない
				if (m_calculated) m_model.Dispose();
			};

			// The shared CheckedChanged handlers cast Tag back to the enum, so every radio wired
			// to them needs a tag of the matching enum type, or the cast throws.
			radioLONG.Tag = NoteTypes.LONG;
			radioBOOK.Tag = NoteTypes.BOOK;
			radioGUIDE.Tag = NoteTypes.GUIDE;
			radioADDR.Tag = NoteSortTypes.ADDR;
			radioNAME.Tag = NoteSortTypes.NAME;
			radioDATE.Tag = NoteSortTypes.DATE;
		}

		internal override void Shown()
		{
			termInput.Focus();
		}

		// ファンクションキー -----------------------------------
		protected override FunctionKeys GetFunctionKeys()
		{
			var keys = base.GetFunctionKeys();
			// DoPreview, DoPrint and Doページ設定 all use m_document, so they are offered only once it
			// is set.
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
			// AutoValidate is disabled on this screen, so the range input is validated only here,
			// by this explicit call.
			if (!termInput.ValidateChildren()) return;
			if (termInput.IsEndBeforeBegin)
			{
				RPPMessageBox.Show("終わりの年月日が初めの年月日より過去になっています", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			SetStatusText("読み込み中...");
			m_model.Calc(termInput.BeginDate, termInput.EndDate);
			m_calculated = true;
			SetStatusText("完了");

			// These start disabled in the designer and stay so until data exists to filter and
			// sort.
			groupType.Enabled = true;
			groupSort.Enabled = true;
			checkAll.Enabled = true;
			UpdateResult();
			SelectNextControl(ActiveControl, true, true, true, true);
		}

		private void radioType_CheckedChanged(object sender, EventArgs e)
		{
			var radio = (RadioButton)sender;
			// CheckedChanged fires on the radio being unchecked as well as on the one being
			// checked, so acting only on the checked one makes each switch update once.
			if (radio.Checked)
			{
				m_type = (NoteTypes)radio.Tag;
				UpdateResult();
			}
		}

		private void radioSort_CheckedChanged(object sender, EventArgs e)
		{
			var radio = (RadioButton)sender;
			if (radio.Checked)
			{
				m_sort_type = (NoteSortTypes)radio.Tag;
				UpdateResult();
			}
		}

		private void checkAll_CheckedChanged(object sender, EventArgs e)
		{
			UpdateResult();
		}

		/// <summary>
		/// 結果ボックスを更新
		/// </summary>
		private void UpdateResult()
		{
			if (!m_calculated) return;
			// The multiline TextBox breaks lines only on CRLF; e.g. "A\nB" becomes "A\r\nB", and
			// Lines then yields two lines for the print document.
			txtResult.Text = m_model.GetResult(checkAll.Checked, m_type, m_sort_type).Replace("\n", "\r\n");
			m_document = new RPPSimplePrintDocument(txtResult.Lines, PAGE_WIDTH);
			using (var adapter = new PRINTERTableAdapter())
			{
				// Every update makes a new document, so saved settings are applied again each
				// time; with no NOTE row the document keeps its defaults.
				var row = adapter.GetData().FindByreport_type("NOTE");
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
			// Cancelling the dialog leaves without printing and without touching the print
			// controller.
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
			saveFileDialog.FileName = m_model.GetCSVFileName(checkAll.Checked, m_type, m_sort_type);
			saveFileDialog.InitialDirectory = Util.GetDataDirectory() + @"管理DAT\";
			// フォルダが存在しない時は作る。
			var di = new System.IO.DirectoryInfo(saveFileDialog.InitialDirectory);
			if (!di.Exists) di.Create();
			saveFileDialog.ShowDialog();
		}

		/// <summary>
		/// Runs after the user confirms a file name; the CSV is built again from the model with the
		/// current selection, not from the text box.
		/// </summary>
		private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var csv = new CSV();
			m_model.WriteCSV(csv, checkAll.Checked, m_type, m_sort_type);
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
				var typeReport = "NOTE";
				var row = data.FindByreport_type(typeReport);
				// A new row is seeded from the document's current settings but is stored only if
				// the dialog returns OK, since Update runs only then.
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
					// The dialog edits m_document itself, so the screen keeps the new settings,
					// and the row saves them for later documents.
					row.WriteSettings(dlg.Document);
					adapter.Update(data);
				}
			}
		}

		private void Note画面_FontChanged(object sender, EventArgs e)
		{
			// Keeps the result box's own typeface but follows the screen's font size.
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
		private GroupBox groupType;
		private RadioButton radioLONG;
		private RadioButton radioBOOK;
		private RadioButton radioGUIDE;
		private GroupBox groupSort;
		private RadioButton radioADDR;
		private RadioButton radioNAME;
		private RadioButton radioDATE;
		private CheckBox checkAll;
		private TextBox txtResult;
		private PrintPreviewDialog printPreviewDialog;
		private SaveFileDialog saveFileDialog;

		private void InitializeComponent()
		{
			this.termInput = new RPPMAN.Views.Controls.TermInputControl();
			this.btnCalc = new System.Windows.Forms.Button();
			this.groupType = new System.Windows.Forms.GroupBox();
			this.radioLONG = new System.Windows.Forms.RadioButton();
			this.radioBOOK = new System.Windows.Forms.RadioButton();
			this.radioGUIDE = new System.Windows.Forms.RadioButton();
			this.groupSort = new System.Windows.Forms.GroupBox();
			this.radioADDR = new System.Windows.Forms.RadioButton();
			this.radioNAME = new System.Windows.Forms.RadioButton();
			this.radioDATE = new System.Windows.Forms.RadioButton();
			this.checkAll = new System.Windows.Forms.CheckBox();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupType.SuspendLayout();
			this.groupSort.SuspendLayout();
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
			// groupType
			// 
			this.groupType.Controls.Add(this.radioLONG);
			this.groupType.Controls.Add(this.radioBOOK);
			this.groupType.Controls.Add(this.radioGUIDE);
			this.groupType.Enabled = false;
			this.groupType.Location = new System.Drawing.Point(12, 239);
			this.groupType.Name = "groupType";
			this.groupType.Size = new System.Drawing.Size(200, 100);
			this.groupType.TabIndex = 2;
			this.groupType.TabStop = false;
			this.groupType.Text = "表示種別";
			// 
			// radioLONG
			// 
			this.radioLONG.Checked = true;
			this.radioLONG.Location = new System.Drawing.Point(8, 20);
			this.radioLONG.Name = "radioLONG";
			this.radioLONG.Size = new System.Drawing.Size(176, 24);
			this.radioLONG.TabIndex = 0;
			this.radioLONG.TabStop = true;
			this.radioLONG.Text = "長期投与";
			this.radioLONG.CheckedChanged += new System.EventHandler(this.radioType_CheckedChanged);
			// 
			// radioBOOK
			// 
			this.radioBOOK.Location = new System.Drawing.Point(8, 44);
			this.radioBOOK.Name = "radioBOOK";
			this.radioBOOK.Size = new System.Drawing.Size(176, 24);
			this.radioBOOK.TabIndex = 1;
			this.radioBOOK.Text = "お薬手帳";
			this.radioBOOK.CheckedChanged += new System.EventHandler(this.radioType_CheckedChanged);
			// 
			// radioGUIDE
			// 
			this.radioGUIDE.Location = new System.Drawing.Point(8, 68);
			this.radioGUIDE.Name = "radioGUIDE";
			this.radioGUIDE.Size = new System.Drawing.Size(176, 24);
			this.radioGUIDE.TabIndex = 2;
			this.radioGUIDE.Text = "服薬指導";
			this.radioGUIDE.CheckedChanged += new System.EventHandler(this.radioType_CheckedChanged);
			// 
			// groupSort
			// 
			this.groupSort.Controls.Add(this.radioADDR);
			this.groupSort.Controls.Add(this.radioNAME);
			this.groupSort.Controls.Add(this.radioDATE);
			this.groupSort.Enabled = false;
			this.groupSort.Location = new System.Drawing.Point(12, 345);
			this.groupSort.Name = "groupSort";
			this.groupSort.Size = new System.Drawing.Size(200, 100);
			this.groupSort.TabIndex = 3;
			this.groupSort.TabStop = false;
			this.groupSort.Text = "並び順";
			// 
			// radioADDR
			// 
			this.radioADDR.Checked = true;
			this.radioADDR.Location = new System.Drawing.Point(8, 20);
			this.radioADDR.Name = "radioADDR";
			this.radioADDR.Size = new System.Drawing.Size(176, 24);
			this.radioADDR.TabIndex = 0;
			this.radioADDR.TabStop = true;
			this.radioADDR.Text = "住所順";
			this.radioADDR.CheckedChanged += new System.EventHandler(this.radioSort_CheckedChanged);
			// 
			// radioNAME
			// 
			this.radioNAME.Location = new System.Drawing.Point(8, 44);
			this.radioNAME.Name = "radioNAME";
			this.radioNAME.Size = new System.Drawing.Size(176, 24);
			this.radioNAME.TabIndex = 1;
			this.radioNAME.Text = "氏名順";
			this.radioNAME.CheckedChanged += new System.EventHandler(this.radioSort_CheckedChanged);
			// 
			// radioDATE
			// 
			this.radioDATE.Location = new System.Drawing.Point(8, 68);
			this.radioDATE.Name = "radioDATE";
			this.radioDATE.Size = new System.Drawing.Size(176, 24);
			this.radioDATE.TabIndex = 2;
			this.radioDATE.Text = "調剤日順";
			this.radioDATE.CheckedChanged += new System.EventHandler(this.radioSort_CheckedChanged);
			// 
			// checkAll
			// 
			this.checkAll.Enabled = false;
			this.checkAll.Location = new System.Drawing.Point(20, 451);
			this.checkAll.Name = "checkAll";
			this.checkAll.Size = new System.Drawing.Size(176, 24);
			this.checkAll.TabIndex = 4;
			this.checkAll.Text = "調剤ごとに全件表示";
			this.checkAll.CheckedChanged += new System.EventHandler(this.checkAll_CheckedChanged);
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
			this.txtResult.TabIndex = 5;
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
			// Note画面
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.Controls.Add(this.termInput);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.groupType);
			this.Controls.Add(this.groupSort);
			this.Controls.Add(this.checkAll);
			this.Controls.Add(this.btnCalc);
			this.MinimumSize = new System.Drawing.Size(504, 392);
			this.Name = "Note画面";
			this.Size = new System.Drawing.Size(740, 661);
			this.Text = "長期投与・お薬手帳・服薬指導";
			this.FontChanged += new System.EventHandler(this.Note画面_FontChanged);
			this.groupType.ResumeLayout(false);
			this.groupSort.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
