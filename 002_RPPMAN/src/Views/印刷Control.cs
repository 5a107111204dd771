/*
 * Shows a print preview of a report chosen by kind and layout, and lets the user zoom, page
 * through, print and edit page setup. Loading fills the layout table and the page-settings table,
 * then binds the kind list. Each kind change refills the layout list, and each layout change calls
 * UpdatePreview, which asks the virtual CreatePrintDocument for a new document and swaps it into
 * the preview. The derived patient control supplies the kinds and builds the documents, reading
 * both tables for layout rows and saved page settings. Mouse-wheel scrolling goes through private
 * members of PrintPreviewControl found by reflection, and it turns pages at the top and bottom
 * edges.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using RPPMAN.Print;

namespace RPPMAN.Views
{
  public class 印刷Control : UserControl
  {
    /// <summary>
    /// Holds layout rows and is filled once on load. The layout list and the derived
    /// CreatePrintDocument both query it.
    /// </summary>
    readonly protected ReceptDataSet.PRINTDataTable m_print_table = new ReceptDataSet.PRINTDataTable();
    /// <summary>
    /// Holds saved page settings keyed by report kind. ページ設定 adds and updates rows and writes them
    /// back, and CreatePrintDocument applies them to each new document.
    /// </summary>
    readonly protected ReceptDataSet.PRINTERDataTable m_printer_table = new ReceptDataSet.PRINTERDataTable();

    /// <summary>
    /// GetField and GetMethod return null rather than throw when the runtime's PrintPreviewControl
    /// lacks the member, so both fields may be null.
    /// </summary>
    private readonly FieldInfo m_PositionField;
    private readonly MethodInfo m_SetPositionMethod;

    public 印刷Control()
    {
      InitializeComponent();

      var PrintPreviewControl型 = typeof(PrintPreviewControl);
      m_PositionField = PrintPreviewControl型.GetField("position", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.ExactBinding);
      m_SetPositionMethod = PrintPreviewControl型.GetMethod("SetPositionNoInvalidate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.ExactBinding);
      // The wheel handler is attached only when both reflected members exist. Without them, the
      // wheel keeps the control's default behaviour.
      if (m_PositionField != null && m_SetPositionMethod != null)  // 2022-10-14 SetPositionNoInvalidate メソッドがなくなって実行時エラーとなっていたのを修正
      {
        printPreviewControl1.MouseWheel += printPreviewControl1_MouseWheel;
      }

      // UpdatePreview disposes only documents it replaces, so this handler disposes the last one.
      printPreviewControl1.Disposed += (_, e) =>
      {
        if (printPreviewControl1.Document != null)
        {
          printPreviewControl1.Document.Dispose();
        }
      };

    }

    private void 印刷Control_Load(object sender, System.EventArgs e)
    {
      // If the OleDb driver is missing, both tables stay empty. No layouts are listed and no saved
      // page setup is applied.
      try
      {
        using (var print_table = new RPPMAN.ReceptDataSetTableAdapters.PRINTTableAdapter())
        {
          print_table.Fill(m_print_table);
        }
        using (var printer_table = new RPPMAN.ReceptDataSetTableAdapters.PRINTERTableAdapter())
        {
          printer_table.Fill(m_printer_table);
        }
      }
      catch (System.Data.OleDb.OleDbException)
      {
        // Microsoft Access ドライバ が登録されていないので、データを取得できません。とか。
      }

      comboBox種別.ValueMember = nameof(C選択肢<string>.Value);
      comboBox種別.DisplayMember = nameof(C選択肢<string>.Label);
      // Setting DataSource raises SelectedValueChanged, which reads m_print_table, so the tables
      // must be filled before this.
      comboBox種別.DataSource = 印刷種別選択肢;

      comboBoxZoom.ValueMember = nameof(C選択肢<double>.Value);
      comboBoxZoom.DisplayMember = nameof(C選択肢<double>.Label);
      comboBoxZoom.DataSource = Zoom選択肢;
      // Moving from index 0, the auto entry, to 1.0 raises SelectedIndexChanged, which turns
      // AutoZoom off and sets the zoom to 100%.
      comboBoxZoom.SelectedValue = 1.0d;
    }

    /// <summary>
    /// -1 is a marker for automatic zoom, and the other values are scale factors. 1.5 means 150%.
    /// </summary>
    private static readonly C選択肢<double>[] Zoom選択肢 = new[]
    {
      new C選択肢<double>(-1.0, "自動"),
      new C選択肢<double>(5.0, "500%"),
      new C選択肢<double>(2.0, "200%"),
      new C選択肢<double>(1.5, "150%"),
      new C選択肢<double>(1.0, "100%"),
      new C選択肢<double>(0.75, "75%"),
      new C選択肢<double>(0.50, "50%"),
      new C選択肢<double>(0.25, "25%"),
      new C選択肢<double>(0.10, "10%"),
    };

    private void printPreviewControl1_MouseWheel(object sender, MouseEventArgs e)
    {
      // Scrolls through the preview's private "position" field and SetPositionNoInvalidate method.
      // Wheel-up gives a positive Delta, so a Delta of 120 moves the view up 120 pixels.
      var p = (Point)m_PositionField.GetValue(printPreviewControl1);
      m_SetPositionMethod.Invoke(printPreviewControl1, new object[] { new Point(p.X, p.Y - e.Delta) });
      // If Y did not change, the view is already at the top or bottom edge, so the wheel turns the
      // page instead of scrolling.
      if (((Point)m_PositionField.GetValue(printPreviewControl1)).Y == p.Y)
      {
        if (0 < e.Delta)
        {
          // Until the first render's EndPrint sets the page bounds, Minimum and Maximum are both
          // 1, so the wheel cannot turn pages.
          if (numericUpDownPage.Value > numericUpDownPage.Minimum)
          {
            // Changing Value raises ValueChanged, whose handler moves the preview's StartPage to
            // the new page.
            numericUpDownPage.Value -= 1.0M;
            // On moving back a page, the view jumps to the bottom of that page, so scrolling
            // continues upward without a jump.
            m_SetPositionMethod.Invoke(printPreviewControl1, new object[] { new Point(p.X, printPreviewControl1.ClientSize.Height) });
          }
        }
        else
        {
          if (numericUpDownPage.Value < numericUpDownPage.Maximum)
          {
            numericUpDownPage.Value += 1.0M;
            // Moving forward a page, the view starts at the top of the next page.
            m_SetPositionMethod.Invoke(printPreviewControl1, new object[] { new Point(p.X, 0) });
          }
        }
      }
    }

    /// <summary>
    /// The base list is empty. A derived control supplies the kinds and must also override
    /// CreatePrintDocument.
    /// </summary>
    protected virtual C選択肢<string>[] 印刷種別選択肢
    {
      get
      {
        return new C選択肢<string>[]
        {
        };
      }
    }

    /// <summary>
    /// Prints whatever document the preview holds. The dialog writes the chosen printer and page
    /// range into that document's settings before Print runs.
    /// </summary>
    internal void 印刷実行()
    {
      var doc = printPreviewControl1.Document;
      using (var p = new PrintDialog
      {
        Document = doc,
        AllowSomePages = true,
        AllowSelection = true,
        AllowPrintToFile = true,
      })
      {
        if (DialogResult.OK == p.ShowDialog())
        {
          // Mono's preview keeps a status-dialog controller it finds on the document, and leaves its own
          // there: the print sets the printer's and leaves a plain one, which the next preview replaces.
          doc.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
          doc.Print();
          doc.PrintController = new StandardPrintController();
        }
      }
    }

    /// <summary>
    /// Edits page setup for the selected kind and stores it in the PRINTER table row for that kind.
    /// The preview is then rebuilt so that CreatePrintDocument reads the row.
    /// </summary>
    internal void ページ設定()
    {
      var the_report_type = comboBox種別.SelectedValue as string;
      ReceptDataSet.PRINTERRow printer_row = m_printer_table.FindByreport_type(the_report_type);

      // A missing row is added with the current document's settings before the dialog opens, so
      // cancelling can discard it.
      if (printer_row == null)
      {
        printer_row = m_printer_table.NewPRINTERRow();
        printer_row.report_type = the_report_type;
        printer_row.WriteSettings(this.printPreviewControl1.Document);
        m_printer_table.AddPRINTERRow(printer_row);
      }

      RPPPageSetupDialog dialog = new RPPPageSetupDialog();
      dialog.Document = this.printPreviewControl1.Document;
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        printer_row.WriteSettings(dialog.Document);
        using (var printer_table = new RPPMAN.ReceptDataSetTableAdapters.PRINTERTableAdapter())
        {
          // Writes the added or changed row back to the database only when the user confirms.
          printer_table.Update(this.m_printer_table);
        }
      }
      else
      {
        // RejectChanges drops the added row and every other unsaved change in the table.
        this.m_printer_table.RejectChanges();
      }

      // Rebuilding in both branches gives a fresh document whose settings come from the table as
      // it now stands.
      UpdatePreview();
    }

    /// <summary>
    /// This is the Value string of the selected kind, or null when nothing is selected.
    /// </summary>
    internal string ReportType
    {
      get
      {
        return comboBox種別.SelectedValue as string;
      }
    }
    /// <summary>
    /// Raised after each kind change, once the layout list has been refilled and the preview
    /// rebuilt.
    /// </summary>
    public event EventHandler ReportTypeChanged;
    private void OnReportTypeChanged(EventArgs e)
    {
      ReportTypeChanged?.Invoke(this, e);
    }

    /// <summary>
    /// This overload has the EventHandler signature, so it can be attached directly to control
    /// events.
    /// </summary>
    protected void UpdatePreview(object sender, System.EventArgs e)
    {
      UpdatePreview();
    }

    /// <summary>
    /// Does nothing while no kind is selected. The layout is null when the kind has no layouts, and
    /// CreatePrintDocument receives that null.
    /// </summary>
    protected void UpdatePreview()
    {
      var report_type = comboBox種別.SelectedValue as string;
      var print_data = comboBox書式.SelectedItem as string;
      if (report_type == null) return;

      var old_document = printPreviewControl1.Document;
      RPPPrintDocument document = CreatePrintDocument(report_type, print_data);
      // With no printer installed, the preview is cleared instead of showing the new document.
      if (PrinterSettings.InstalledPrinters.Count == 0)
      {
        document = null;
      }

      if (document == null)
      {
        printPreviewControl1.Document = null;
        printPreviewControl1.InvalidatePreview();
        return;
      }

      // PageCount is known only after the preview has rendered the pages, so the page bounds are
      // set when EndPrint fires.
      document.EndPrint += (_, e) =>
      {
        numericUpDownPage.Minimum = 1M;
        // Setting Maximum below the current Value makes NumericUpDown lower Value to it. This
        // raises ValueChanged and moves StartPage, so a shorter report never shows a page past its
        // end.
        numericUpDownPage.Maximum = document.PageCount;
        labelPageCount.Text = document.PageCount.ToString();
      };

      printPreviewControl1.Document = document;
      printPreviewControl1.InvalidatePreview();

      // The old document is disposed only after the new one is assigned, so the preview never
      // holds a disposed document.
      if (old_document != null)
      {
        old_document.Dispose();
      }
    }

    /// <summary>
    /// UpdatePreview calls this for every selected kind, so a derived control that lists kinds must
    /// override it.
    /// </summary>
    protected virtual RPPMAN.Print.RPPPrintDocument CreatePrintDocument(string report_type, string print_data)
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// Selecting a kind from code triggers the same chain as a user choice: the layout list is
    /// refilled, the preview rebuilt and ReportTypeChanged raised.
    /// </summary>
    internal void SetKind(string kind)
    {
      comboBox種別.SelectedValue = kind;
    }

    protected NumericUpDown numericUpDownPage;

    /// <summary>
    /// Each combo box gets a font built by Util.CreateFont from its own font and this control's
    /// font size.
    /// </summary>
    private void 印刷Control_FontChanged(object sender, System.EventArgs e)
    {
      comboBox種別.Font = Util.CreateFont(comboBox種別.Font, this.Font.Size);
      comboBox書式.Font = Util.CreateFont(comboBox書式.Font, this.Font.Size);
      comboBoxZoom.Font = Util.CreateFont(comboBoxZoom.Font, this.Font.Size);
    }

    private void printPreviewControl1_MouseClick(object sender, MouseEventArgs e)
    {
      // Clicking gives the preview focus so that it receives MouseWheel events.
      printPreviewControl1.Focus();
    }

    private void comboBox種別_SelectedValueChanged(object sender, System.EventArgs e)
    {
      var report_type = ReportType as string;
      // The list is cleared before the null check, so with no kind selected the layout list stays
      // empty.
      comboBox書式.Items.Clear();
      if (report_type == null) return;
      foreach (var row in m_print_table.GetPrintDataListByReportType(report_type))
      {
        comboBox書式.Items.Add(row);
      }

      // Setting SelectedIndex raises the layout change, which rebuilds the preview. With no
      // layouts, the preview is rebuilt here instead.
      if (comboBox書式.Items.Count > 0)
      {
        comboBox書式.Enabled = true;
        comboBox書式.SelectedIndex = 0;
      }
      else
      {
        comboBox書式.Enabled = false;
        UpdatePreview();
      }

      // Raised in both branches, after the preview has been rebuilt.
      OnReportTypeChanged(new EventArgs());
    }

    private void comboBox書式_SelectedValueChanged(object sender, System.EventArgs e)
    {
      UpdatePreview();
    }

    private void comboBoxZoom_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      double zoom = (double)comboBoxZoom.SelectedValue;
      // A negative value is the auto marker from Zoom選択肢. Any other value is used directly as the
      // scale factor.
      if (zoom < 0.0)
      {
        printPreviewControl1.AutoZoom = true;
      }
      else
      {
        printPreviewControl1.AutoZoom = false;
        printPreviewControl1.Zoom = zoom;
      }
    }

    private void comboBoxZoom_TextUpdate(object sender, System.EventArgs e)
    {
      double zoom;
      // Typed text is read as a percentage, so "150%" gives 150, which becomes a zoom of 1.5.
      if (!double.TryParse(comboBoxZoom.Text.Replace("%", ""), out zoom) || zoom <= 0.0) return;
      // Text that does not parse, or gives zero or a negative number, returns early and leaves the
      // zoom as it was.
      printPreviewControl1.AutoZoom = false;
      printPreviewControl1.Zoom = zoom / 100.0;
    }

    private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
    {
      int page = System.Convert.ToInt32(numericUpDownPage.Value);
      if (page < 1) return;
      // StartPage is zero-based, so page 3 is StartPage 2.
      printPreviewControl1.StartPage = page - 1;
    }

    /// <summary>
    /// base.Dispose disposes child controls, including the preview. That fires its Disposed
    /// handler, which releases the last document.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Lays out a top row with kind, layout and zoom on the left and the page spinner with "/
    /// count" on the right. The preview fills the rest. The page spinner starts with value, minimum
    /// and maximum all at 1.
    /// </summary>
    private void InitializeComponent()
    {
      this.comboBox種別 = new System.Windows.Forms.ComboBox();
      this.comboBox書式 = new System.Windows.Forms.ComboBox();
      this.comboBoxZoom = new System.Windows.Forms.ComboBox();
      this.numericUpDownPage = new System.Windows.Forms.NumericUpDown();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
      this.labelPageCount = new System.Windows.Forms.Label();
      var flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      var label1 = new System.Windows.Forms.Label();
      var flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
      var label2 = new System.Windows.Forms.Label();
      var flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
      var label3 = new System.Windows.Forms.Label();
      var label4 = new System.Windows.Forms.Label();
      var flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
      var tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      var label5 = new System.Windows.Forms.Label();
      flowLayoutPanel2.SuspendLayout();
      flowLayoutPanel3.SuspendLayout();
      flowLayoutPanel4.SuspendLayout();
      flowLayoutPanel5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPage)).BeginInit();
      tableLayoutPanel1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // flowLayoutPanel2
      // 
      flowLayoutPanel2.AutoSize = true;
      flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      flowLayoutPanel2.Controls.Add(label1);
      flowLayoutPanel2.Controls.Add(this.comboBox種別);
      flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
      flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
      flowLayoutPanel2.Name = "flowLayoutPanel2";
      flowLayoutPanel2.Size = new System.Drawing.Size(123, 26);
      flowLayoutPanel2.TabIndex = 0;
      flowLayoutPanel2.WrapContents = false;
      // 
      // label1
      // 
      label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)));
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(3, 0);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(31, 26);
      label1.TabIndex = 0;
      label1.Text = "種別:";
      label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // comboBox種別
      // 
      this.comboBox種別.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox種別.FormattingEnabled = true;
      this.comboBox種別.Location = new System.Drawing.Point(40, 3);
      this.comboBox種別.Name = "comboBox種別";
      this.comboBox種別.Size = new System.Drawing.Size(80, 20);
      this.comboBox種別.TabIndex = 1;
      this.comboBox種別.SelectedValueChanged += new System.EventHandler(this.comboBox種別_SelectedValueChanged);
      // 
      // flowLayoutPanel3
      // 
      flowLayoutPanel3.AutoSize = true;
      flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      flowLayoutPanel3.Controls.Add(label2);
      flowLayoutPanel3.Controls.Add(this.comboBox書式);
      flowLayoutPanel3.Location = new System.Drawing.Point(131, 0);
      flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
      flowLayoutPanel3.Name = "flowLayoutPanel3";
      flowLayoutPanel3.Size = new System.Drawing.Size(164, 26);
      flowLayoutPanel3.TabIndex = 1;
      flowLayoutPanel3.WrapContents = false;
      // 
      // label2
      // 
      label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)));
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(3, 0);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(31, 26);
      label2.TabIndex = 0;
      label2.Text = "書式:";
      label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // comboBox書式
      // 
      this.comboBox書式.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox書式.FormattingEnabled = true;
      this.comboBox書式.Location = new System.Drawing.Point(40, 3);
      this.comboBox書式.Name = "comboBox書式";
      this.comboBox書式.Size = new System.Drawing.Size(121, 20);
      this.comboBox書式.TabIndex = 1;
      this.comboBox書式.SelectedValueChanged += new System.EventHandler(this.comboBox書式_SelectedValueChanged);
      // 
      // flowLayoutPanel4
      // 
      flowLayoutPanel4.AutoSize = true;
      flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      flowLayoutPanel4.Controls.Add(label3);
      flowLayoutPanel4.Controls.Add(this.comboBoxZoom);
      flowLayoutPanel4.Location = new System.Drawing.Point(303, 0);
      flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
      flowLayoutPanel4.Name = "flowLayoutPanel4";
      flowLayoutPanel4.Size = new System.Drawing.Size(159, 26);
      flowLayoutPanel4.TabIndex = 2;
      flowLayoutPanel4.WrapContents = false;
      // 
      // label3
      // 
      label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)));
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(3, 0);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(55, 26);
      label3.TabIndex = 0;
      label3.Text = "表示倍率:";
      label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // comboBoxZoom
      // 
      this.comboBoxZoom.FormattingEnabled = true;
      this.comboBoxZoom.Location = new System.Drawing.Point(64, 3);
      this.comboBoxZoom.Name = "comboBoxZoom";
      this.comboBoxZoom.Size = new System.Drawing.Size(92, 20);
      this.comboBoxZoom.TabIndex = 1;
      this.comboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxZoom_SelectedIndexChanged);
      this.comboBoxZoom.TextUpdate += new System.EventHandler(this.comboBoxZoom_TextUpdate);
      // 
      // label4
      // 
      label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(3, 6);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(37, 12);
      label4.TabIndex = 0;
      label4.Text = "ページ:";
      // 
      // flowLayoutPanel5
      // 
      flowLayoutPanel5.AutoSize = true;
      flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      flowLayoutPanel5.Controls.Add(label4);
      flowLayoutPanel5.Controls.Add(this.numericUpDownPage);
      flowLayoutPanel5.Controls.Add(label5);
      flowLayoutPanel5.Controls.Add(this.labelPageCount);
      flowLayoutPanel5.Location = new System.Drawing.Point(685, 3);
      flowLayoutPanel5.Name = "flowLayoutPanel5";
      flowLayoutPanel5.Size = new System.Drawing.Size(119, 25);
      flowLayoutPanel5.TabIndex = 1;
      flowLayoutPanel5.WrapContents = false;
      // 
      // numericUpDownPage
      // 
      this.numericUpDownPage.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
      this.numericUpDownPage.Location = new System.Drawing.Point(46, 3);
      this.numericUpDownPage.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownPage.Name = "numericUpDownPage";
      this.numericUpDownPage.Size = new System.Drawing.Size(47, 19);
      this.numericUpDownPage.TabIndex = 1;
      this.numericUpDownPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownPage.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.AutoSize = true;
      tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      tableLayoutPanel1.ColumnCount = 2;
      tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      tableLayoutPanel1.Controls.Add(flowLayoutPanel5, 1, 0);
      tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
      tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 1;
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel1.Size = new System.Drawing.Size(807, 32);
      tableLayoutPanel1.TabIndex = 0;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flowLayoutPanel1.Controls.Add(flowLayoutPanel2);
      this.flowLayoutPanel1.Controls.Add(flowLayoutPanel3);
      this.flowLayoutPanel1.Controls.Add(flowLayoutPanel4);
      this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(470, 26);
      this.flowLayoutPanel1.TabIndex = 0;
      // 
      // printPreviewControl1
      // 
      this.printPreviewControl1.AutoZoom = false;
      this.printPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.printPreviewControl1.Location = new System.Drawing.Point(0, 32);
      this.printPreviewControl1.Name = "printPreviewControl1";
      this.printPreviewControl1.Size = new System.Drawing.Size(807, 350);
      this.printPreviewControl1.TabIndex = 1;
      this.printPreviewControl1.Zoom = 1D;
      this.printPreviewControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.printPreviewControl1_MouseClick);
      // 
      // label5
      // 
      label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(99, 6);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(11, 12);
      label5.TabIndex = 2;
      label5.Text = "/";
      // 
      // labelPageCount
      // 
      this.labelPageCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelPageCount.AutoSize = true;
      this.labelPageCount.Location = new System.Drawing.Point(116, 6);
      this.labelPageCount.Name = "labelPageCount";
      this.labelPageCount.Size = new System.Drawing.Size(0, 12);
      this.labelPageCount.TabIndex = 3;
      // 
      // 印刷Control
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.printPreviewControl1);
      this.Controls.Add(tableLayoutPanel1);
      this.Name = "印刷Control";
      this.Size = new System.Drawing.Size(807, 382);
      this.Load += new System.EventHandler(this.印刷Control_Load);
      this.FontChanged += new System.EventHandler(this.印刷Control_FontChanged);
      flowLayoutPanel2.ResumeLayout(false);
      flowLayoutPanel2.PerformLayout();
      flowLayoutPanel3.ResumeLayout(false);
      flowLayoutPanel3.PerformLayout();
      flowLayoutPanel4.ResumeLayout(false);
      flowLayoutPanel4.PerformLayout();
      flowLayoutPanel5.ResumeLayout(false);
      flowLayoutPanel5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPage)).EndInit();
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #region Components
    private System.ComponentModel.IContainer components;

    private PrintPreviewControl printPreviewControl1;

    protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

    private System.Windows.Forms.Label labelPageCount;
    private System.Windows.Forms.ComboBox comboBox種別;
    private System.Windows.Forms.ComboBox comboBox書式;
    private System.Windows.Forms.ComboBox comboBoxZoom;
    #endregion
  }

  /// <summary>
  /// Offers three report kinds and builds each document for the patient currently assigned.
  /// </summary>
  public class 患者印刷Control : 印刷Control
  {
    private RPPMAN.ModelInterfaces.I患者 m_患者;
    public RPPMAN.ModelInterfaces.I患者 患者
    {
      get { return m_患者; }
      // Assigning a patient rebuilds the preview at once.
      set
      {
        m_患者 = value;
        UpdatePreview();
      }
    }


    protected override C選択肢<string>[] 印刷種別選択肢
    {
      get
      {
        return new[]
        {
          new C選択肢<string>("LRF", "手帳印刷"),
          new C選択肢<string>("LRM", "患者印刷"),
          new C選択肢<string>("LRN", "表紙印刷"),
        };
      }
    }

    protected override RPPPrintDocument CreatePrintDocument(string report_type, string print_data)
    {
      // The layout rows for this kind and layout go to every document. The 表紙 kind gets only these
      // rows and no patient.
      var rows = m_print_table.SelectByReportTypeAndPrintData(report_type, print_data);
      RPPPrintDocument document;
      switch (report_type)
      {
        case "LRF": document = new 手帳印刷Document(this.患者, rows); break;
        case "LRM": document = new 患者印刷Document(this.患者, rows); break;
        case "LRN": document = new 表紙印刷Document(rows); break;
        // Only the three kinds listed above are accepted. Any other kind throws.
        default: throw new System.ArgumentException(report_type, "report_type");
      }

      // Saved page setup is applied only when a row exists for this kind. Otherwise the document
      // keeps its defaults.
      var print_settings = m_printer_table.FindByreport_type(report_type);
      // ReadSettings runs after the document is built, so saved settings override whatever
      // defaults the document constructor set.
      if (print_settings != null)
      {
        print_settings.ReadSettings(document);
      }
      return document;
    }

  }
}
