/*
 * Shows the return reasons recorded for whichever reception record is current in a bound
 * BindingSource. Assigning DataSource hooks CurrentItemChanged, and each change throws away the
 * rows built before. It then asks FindReturnReceiptID for the best-matching ReturnReceipt row for
 * that patient and month. Finally it reads that receipt's ReturnReason rows into a caption plus
 * one panel per reason. Each query opens its own OleDb connection from the Recept connection
 * string and closes it when the method returns.
 */
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Properties;
using System.Linq;
using System;

namespace RPPMAN.Views.Controls;

public class 受付時返戻理由表示Control : System.Windows.Forms.UserControl
{
    private BindingSource dataSource;
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;

    public 受付時返戻理由表示Control()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The property is write-only. Detaching from the previous source first keeps a replaced
    /// BindingSource from still rebuilding this control, and null just leaves it unbound.
    /// </summary>
    internal BindingSource DataSource
    {
        set
        {
            if (dataSource != null)
            {
                dataSource.CurrentItemChanged -= DataSource_CurrentItemChanged;
            }

            dataSource = value;

            if (dataSource != null)
            {
                dataSource.CurrentItemChanged += DataSource_CurrentItemChanged;
            }
        }
    }

    private void DataSource_CurrentItemChanged(object sender, EventArgs e)
    {
        // The children are copied out before clearing, so they are disposed after they leave the
        // table and not while its collection is being walked.
        var removed = tableLayoutPanel1.Controls.Cast<Control>().ToArray();
        tableLayoutPanel1.Controls.Clear();
        foreach (var control in removed)
        {
            control.Dispose();
        }

        var 受付 = dataSource.Current as I受付;
        // When the current item is not an I受付, or no return receipt is found, the table stays
        // empty.
        if (受付 == null) return;

        var 返戻ID = FindReturnReceiptID(受付);
        if (!返戻ID.HasValue) return;

        tableLayoutPanel1.Controls.Add(CreateLabel("返戻理由"));
        // OleDb binds ? placeholders by position, so the parameters must be added in placeholder
        // order and their names are only labels.
        var query = @"SELECT * FROM ReturnReason WHERE ReturnReceiptID = ?";

        using var con = new OleDbConnection(Settings.Default.ReceptConnectionString);

        con.Open();
        using var cmd = new OleDbCommand(query, con);
        cmd.Parameters.AddWithValue("@ReturnReceiptID", 返戻ID.Value);

        using var reader = cmd.ExecuteReader();

        while(reader.Read())
        {
            tableLayoutPanel1.Controls.Add(CreateReturnReasonPanel(reader));
        }
    }

    /// <summary>
    /// Scores each ReturnReceipt row for the patient and month. A row gets one point when the
    /// prefecture code, fee-table code and institution code all match the first prescription's
    /// institution, one for the institution name, and one for the number from Get保険者番号等. The
    /// highest score wins and ties keep the earlier row, so rows scoring 1, 3, 3 yield the second
    /// row's ID. A single row wins even at zero, and no rows gives null.
    /// </summary>
    private int? FindReturnReceiptID(I受付 受付)
    {
        var sql = @"
                SELECT * FROM ReturnReceipt
                WHERE 患者ID = ?
                AND 調剤年月 = ?
            ";

        using var con = new OleDbConnection(Settings.Default.ReceptConnectionString);

        con.Open();
        using var cmd = new OleDbCommand(sql, con);
        cmd.Parameters.AddWithValue("@患者ID", 受付.患者.ID);
        // The month column is matched with the first day of the dispensing month, so a date on the
        // 17th is sent as the 1st of that month.
        cmd.Parameters.AddWithValue("@調剤年月", new DateTime(受付.調剤日.Year, 受付.調剤日.Month, 1));

        using var reader = cmd.ExecuteReader();

        int? findId = null;
        var targetScore = -1;
        while (reader.Read())
        {
            var score = 0;
            var 処方せん = 受付.Children.FirstOrDefault();
            var 医療機関 = 処方せん?.医療機関;
            if(医療機関 != null)
            {
                // Enum values are compared as their numeric text ("d" format); a null enum gives
                // null, which never equals a string.
                if (医療機関.都道府県?.ToString("d") == reader.GetString(reader.GetOrdinal("医療機関都道府県コード")))
                {
                    if (医療機関.点数表?.ToString("d") == reader.GetString(reader.GetOrdinal("医療機関点数表コード")))
                    {
                        if (医療機関.医療機関コード == reader.GetString(reader.GetOrdinal("医療機関コード")))
                        {
                            score++;
                        }
                    }
                }

                // 個別指導で実施後に確定レセ作成した場合，アドバイスの保険医療機関等コードと返戻レセの
                // 医療機関コードが同じにならない（不明：１）場合，医療機関名称で判定することにする
                if (医療機関.名称 == reader.GetString(reader.GetOrdinal("医療機関名称")))
                {
                    score++;
                }
            }
            if (Get保険者番号等(受付) == reader.GetString(reader.GetOrdinal("保険者番号")))
            {
                score++;
            }
            if(score > targetScore)
            {
                targetScore = score;
                findId = reader.GetInt32(reader.GetOrdinal("ID"));
            }
        }

        return findId;
    }
    /// <summary>
    /// Prefers the insurer number. When that is empty, it falls back to the first public payer
    /// number, checked in order 1 to 4, that starts with "12", and otherwise returns null.
    /// </summary>
    private string Get保険者番号等(I受付 受付)
    {
        if (!string.IsNullOrEmpty(受付.保険者番号))
        {
            return 受付.保険者番号;
        }
        else if (受付.公費負担者1?.StartsWith("12") == true)
        {
            return 受付.公費負担者1;
        }
        else if (受付.公費負担者2?.StartsWith("12") == true)
        {
            return 受付.公費負担者2;
        }
        else if (受付.公費負担者3?.StartsWith("12") == true)
        {
            return 受付.公費負担者3;
        }
        else if (受付.公費負担者4?.StartsWith("12") == true)
        {
            return 受付.公費負担者4;
        }

        return null;
    }
    private Label CreateLabel(string text)
    {
        return new Label()
        {
            AutoSize = true,
            Padding = new System.Windows.Forms.Padding(2),
            Text = text
        };
    }
    /// <summary>
    /// Docking is laid out from the last-added control backwards. The code label therefore takes
    /// the left edge, the reason label the top of what remains, and the remark, added only when
    /// non-empty, fills the rest.
    /// </summary>
    private Panel CreateReturnReasonPanel(OleDbDataReader reader)
    {

        var panel = new Panel();
        panel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        panel.AutoSize = true;
        panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        panel.Padding = new System.Windows.Forms.Padding(2);

        var 補足事項 = reader.GetString(reader.GetOrdinal("補足事項"));
        if (!string.IsNullOrEmpty(補足事項))
        {
            panel.Controls.Add(
            new Label
            {
                AutoSize = true,
                Text = 補足事項,
                Dock = System.Windows.Forms.DockStyle.Fill
            });
        }

        panel.Controls.Add(
        new Label
        {
            AutoSize = true,
            Text = reader.GetString(reader.GetOrdinal("返戻理由")),
            Dock = System.Windows.Forms.DockStyle.Top
        });

        panel.Controls.Add(
        new Label
        {
            AutoSize = true,
            Margin = new System.Windows.Forms.Padding(0, 0, 8, 0),
            Text = reader.GetString(reader.GetOrdinal("返戻事由コード")),
            Dock = System.Windows.Forms.DockStyle.Left
        });

        return panel;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.tableLayoutPanel1 = new TableLayoutPanel();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.AutoSize = true;
        this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel1.ColumnCount = 1;
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new Point(0, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
        this.tableLayoutPanel1.Size = new Size(100, 100);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // 受付時返戻理由表示Control
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "受付時返戻理由表示Control";
        this.Size = new Size(100, 100);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
