using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.Print;
using RPPMAN.Records;
using RPPMAN.Views.Screens;

namespace RPPMAN.Views
{
	// ------------------------------------------------------------------------
	// レセプト作成画面
	// 1か月分の請求ファイルを審査支払機関ごとにツリーで表示し、計算中の警告を上に並べ、
	// 選んだレコードの項目をプロパティグリッドで直して、請求ファイル（RECEIPTY.CYO）に保存する。
	// レセプトは調剤報酬明細書（紙のレセプト）としてプレビュー・印刷できる。
	// ------------------------------------------------------------------------
	public class CALCCSV画面 : RPPScreenBase
	{
		// フィールド -----------------------------------
		private ReceptFileSet m_fileSet;

		/// <summary>
		/// 保存していない変更があるか
		/// </summary>
		private bool m_changed;

		// 構築・破棄 -----------------------------------
		public CALCCSV画面()
		{
			// このメソッドがデザイナで必要です。
			InitializeComponent();

			var styler = new UIStyle(this);
			// The styler lives as long as the screen and is disposed with it.
			Disposed += (_, e) => styler.Dispose();
		}

		/// <summary>
		/// 計算（または読み込み）した請求ファイルと計算中の警告を表示する
		/// </summary>
		public void SetData(ReceptFileSet result, IEnumerable<ModelSet.Warning> warnings)
		{
			m_fileSet = result;
			m_changed = false;
			Text = string.Format("レセプト作成 {0}", Util.DateToShortMonthString(result.Month));

			listWarnings.Items.Clear();
			// A null warnings sequence is treated as no warnings.
			foreach (var warning in warnings ?? new ModelSet.Warning[0])
			{
				listWarnings.Items.Add(GetWarningText(warning));
			}

			list提出先.Items.Clear();
			// Every institution code is listed, whether or not its file has records.
			foreach (審査支払機関コード 提出先 in Enum.GetValues(typeof(審査支払機関コード)))
			{
				list提出先.Items.Add(提出先);
			}
			// Items.Clear left no selection, so setting index 0 raises SelectedIndexChanged, which
			// builds the tree for the first institution.
			if (list提出先.Items.Count > 0)
			{
				list提出先.SelectedIndex = 0;
			}
		}

		private static string GetWarningText(ModelSet.Warning warning)
		{
			var person = warning.Person != null ? string.Format("{0} {1}", warning.Person.patcod, warning.Person.patknj) : "";
			var day = warning.Hist != null ? warning.Hist.stmday : "";
			return string.Format("{0} {1} {2}", person, day, warning.Message).Trim();
		}

		internal override void Shown()
		{
			treeView.Focus();
		}

		internal override void Closed()
		{
			// Saving is offered only when there are unsaved changes. A failed save only shows its
			// message.
			if (m_changed && RPPMessageBox.Show("変更したレセプトを保存しますか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				DoSave();
			}
		}

		// ファンクションキー -----------------------------------
		protected override FunctionKeys GetFunctionKeys()
		{
			var keys = base.GetFunctionKeys();
			// The record keys need a loaded file set, so before SetData only 閉じる is offered.
			if (m_fileSet != null)
			{
				keys.AddFunction(1, "保存", DoSave, true);
				keys.AddFunction(3, "レコード削除", DoDelete);
				keys.AddFunction(5, "明細書", Do明細書);
				keys.AddFunction(6, "プレビュー", Doプレビュー);
				keys.AddFunction(7, "印刷", Do印刷);
			}
			keys.AddFunction(12, "閉じる", DoClose);
			return keys;
		}

		private void DoClose()
		{
			Close();
		}

		/// <summary>
		/// 請求ファイル（審査支払機関ごとのRECEIPTY.CYO、receptinfo.xml、再請求分）を保存する
		/// </summary>
		private void DoSave()
		{
			try
			{
				m_fileSet.Save();
				// The flag is cleared only after Save returns, so a failed save keeps the changes
				// marked unsaved.
				m_changed = false;
				SetStatusText("保存しました");
			}
			catch (Exception ex)
			{
				Logger.Debug(ex);
				RPPMessageBox.Show("レセプトの保存に失敗しました。\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 選んだレコードを、その下のレコードごと削除する
		/// </summary>
		private void DoDelete()
		{
			var record = treeView.SelectedNode?.Tag as ReceptRecord;
			var file = Get選択中のファイル();
			if (record == null || file == null)
			{
				return;
			}
			// A record with no model node in the selected file is left alone.
			var model = file.GetRecordNode(record);
			if (model == null)
			{
				return;
			}
			if (RPPMessageBox.Show(string.Format("「{0}」を削除しますか？", treeView.SelectedNode.Text), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			treeView.RemoveNodeByRecord(record);
			model.Remove();
			m_changed = true;
		}

		/// <summary>
		/// 選んでいる審査支払機関のレセプトの明細書を表示する
		/// </summary>
		private void Do明細書()
		{
			var file = Get選択中のファイル();
			if (file == null)
			{
				return;
			}
			var screen = new Screens.明細書画面.C明細書画面();
			screen.SetData(file);
			ShowChildScreen(screen);
		}

		/// <summary>
		/// 選んでいるレセプトの調剤報酬明細書。レセプトの中を選んでいなければ、選んでいる審査支払機関のすべてのレセプトの
		/// </summary>
		private 調剤報酬明細書Document Create調剤報酬明細書()
		{
			var file = Get選択中のファイル();
			if (file == null)
			{
				return null;
			}
			var record = treeView.SelectedNode?.Tag as ReceptRecord;
			IReceptModelBase model = record != null ? file.GetRecordNode(record) : null;
			// Walks up from the selected record to the receipt that holds it. A record above any
			// receipt gives null, and then every receipt of the file is printed.
			while (model != null && !(model is Cレセプト共通Model))
			{
				model = model.Parent;
			}
			var list = model != null ? new[] { (Cレセプト共通Model)model } : file.レセプトList.OfType<Cレセプト共通Model>();
			return new 調剤報酬明細書Document(list.Select(レセプト => new C調剤報酬明細書Item(レセプト)).ToList());
		}

		private void Doプレビュー()
		{
			// The document may be null; using accepts that, and the check inside returns before
			// any dialog is shown.
			using (var document = Create調剤報酬明細書())
			using (var dialog = new PrintPreviewDialog())
			{
				if (document == null)
				{
					return;
				}
				dialog.Document = document;
				dialog.Width = 1200;
				dialog.Height = 950;
				dialog.StartPosition = FormStartPosition.CenterScreen;
				dialog.ShowDialog();
			}
		}

		private void Do印刷()
		{
			using (var document = Create調剤報酬明細書())
			using (var dialog = new PrintDialog())
			{
				if (document == null)
				{
					return;
				}
				dialog.Document = document;
				dialog.AllowSomePages = true;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				document.Print();
			}
		}

		private ReceptFileModel Get選択中のファイル()
		{
			// Gives null before SetData and while no institution is selected.
			if (m_fileSet == null || !(list提出先.SelectedItem is 審査支払機関コード 提出先))
			{
				return null;
			}
			return m_fileSet[提出先];
		}

		// イベント -----------------------------------
		private void list提出先_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cleared first so the grid never shows a record of the previously chosen institution.
			propertyGrid.SelectedObject = null;
			var file = Get選択中のファイル();
			if (file == null)
			{
				treeView.Nodes.Clear();
				return;
			}
			treeView.Build(file);
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			propertyGrid.SelectedObject = e.Node?.Tag;
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// The grid edits the selected record object in place, so any change marks the set as
			// unsaved.
			m_changed = true;
		}

		private void CALCCSV画面_FontChanged(object sender, EventArgs e)
		{
			// The tree font is rebuilt from its current font at the screen's size.
			treeView.Font = Util.CreateFont(treeView.Font, Font.Size);
		}

		// デザイナ -----------------------------------
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private SplitContainer splitContainer1;
		private SplitContainer splitContainer2;
		private SplitContainer splitContainer3;
		private ListBox list提出先;
		private CALCCSVTreeView treeView;
		private PropertyGrid propertyGrid;
		private ListBox listWarnings;

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.list提出先 = new System.Windows.Forms.ListBox();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.treeView = new RPPMAN.Views.CALCCSVTreeView();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.listWarnings = new System.Windows.Forms.ListBox();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::RPPMAN.Properties.Settings.Default, "CALCCSVSplit1Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.list提出先);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(740, 661);
			this.splitContainer1.SplitterDistance = global::RPPMAN.Properties.Settings.Default.CALCCSVSplit1Distance;
			this.splitContainer1.TabIndex = 0;
			// 
			// list提出先
			// 
			this.list提出先.Dock = System.Windows.Forms.DockStyle.Fill;
			this.list提出先.FormattingEnabled = true;
			this.list提出先.IntegralHeight = false;
			this.list提出先.ItemHeight = 12;
			this.list提出先.Location = new System.Drawing.Point(0, 0);
			this.list提出先.Name = "list提出先";
			this.list提出先.Size = new System.Drawing.Size(148, 661);
			this.list提出先.TabIndex = 0;
			this.list提出先.SelectedIndexChanged += new System.EventHandler(this.list提出先_SelectedIndexChanged);
			// 
			// splitContainer2
			// 
			this.splitContainer2.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::RPPMAN.Properties.Settings.Default, "CALCCSVSplit2Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.treeView);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
			this.splitContainer2.Size = new System.Drawing.Size(588, 661);
			this.splitContainer2.SplitterDistance = global::RPPMAN.Properties.Settings.Default.CALCCSVSplit2Distance;
			this.splitContainer2.TabIndex = 0;
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.treeView.HideSelection = false;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(258, 661);
			this.treeView.TabIndex = 0;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// splitContainer3
			// 
			this.splitContainer3.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::RPPMAN.Properties.Settings.Default, "CALCCSVSplit3Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.listWarnings);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.propertyGrid);
			this.splitContainer3.Size = new System.Drawing.Size(326, 661);
			this.splitContainer3.SplitterDistance = global::RPPMAN.Properties.Settings.Default.CALCCSVSplit3Distance;
			this.splitContainer3.TabIndex = 0;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.HelpVisible = false;
			this.propertyGrid.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.propertyGrid.Size = new System.Drawing.Size(326, 502);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// listWarnings
			// 
			this.listWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listWarnings.FormattingEnabled = true;
			this.listWarnings.HorizontalScrollbar = true;
			this.listWarnings.IntegralHeight = false;
			this.listWarnings.ItemHeight = 12;
			this.listWarnings.Location = new System.Drawing.Point(0, 0);
			this.listWarnings.Name = "listWarnings";
			this.listWarnings.Size = new System.Drawing.Size(326, 155);
			this.listWarnings.TabIndex = 0;
			// 
			// CALCCSV画面
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "CALCCSV画面";
			this.Size = new System.Drawing.Size(740, 661);
			this.FontChanged += new System.EventHandler(this.CALCCSV画面_FontChanged);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
