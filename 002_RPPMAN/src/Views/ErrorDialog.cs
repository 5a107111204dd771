/*
 * Shows internal errors in a modal dialog with a read-only report that the user can copy before
 * continuing or ending the process. An exception becomes a report of the program version, the
 * exception text, row details of any DBConcurrencyException in its inner chain, and the names of
 * all loaded assemblies. Formatted messages get the version and a stack trace with file
 * information added. With a debugger attached, the exception path only breaks into the debugger
 * and shows nothing.
 */
#pragma warning disable 8618
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace RPPMAN.Views {
    /// <summary>
    /// 内部エラーのレポートを兼ねたエラーダイアログを表示する
    /// </summary>
    public class ErrorDialog : System.Windows.Forms.Form {
        /// <summary>
        /// 内部エラー
        /// </summary>
        /// <param name="ex">表示する例外</param>
        public static void Show(Exception ex) {
            // Under a debugger, execution stops here instead of opening the dialog, and the
            // exception is not shown.
            if (Debugger.IsAttached) {                
                Debugger.Break();
                return;
            }
            var dlg = new ErrorDialog();
            dlg.Exception = ex;
            dlg.ShowDialog();
        }

        internal static void Show(string format, params object[] args) {
            // "実装されていません" 等で、バグ報告を求められるのが嫌なので
            if (format.Contains("実装されていません") ||
                format.Contains("記号を取得できませんでした") ||
                format.Contains("判定が未実装")) {
                // Messages with any of these phrases never open the dialog; they only break when a
                // debugger is attached.
                if (Debugger.IsAttached) {
                    Debugger.Break();
                }
                return;
            }
            // true asks for file names and line numbers where symbols allow.
            StackTrace st = new StackTrace(true);
            // The composed text is passed as the argument to "{0}", so braces inside the message
            // or stack trace are not read as format items a second time.
            ErrorDialog.ShowMessage("{0}", string.Format(format, args) + "\r\nVersion:" + Util.GetVersion() + "\r\n" + st.ToString());
        }

        /// <summary>
        /// ダイアログにメッセージを表示する
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">書式に与える引数</param>
        internal static void ShowMessage(string format, params object[] args) {
            var dlg = new ErrorDialog();
            // args are formatted once here, so format must be a valid composite format string for
            // them.
            dlg.textBox1.Text = string.Format(format, args);
            dlg.ShowDialog();
        }

        class InternalException : Exception {
            internal InternalException(string msg) : base(msg) { }
        }

        System.ComponentModel.IContainer? components;

        public ErrorDialog() {
            InitializeComponent();
        }
        /// <summary>
        /// 表示するException
        /// </summary>
        internal Exception Exception {
            // Write-only: setting it renders the report into the text box at once.
            set {
                this.textBox1.Text = ConvertExceptionToString(value);
            }
        }
        private string ConvertExceptionToString(Exception ex) {
            var builder = new StringBuilder();
            // Version
            {
                builder.Append("Version:");
                builder.Append(Util.GetVersion());
                builder.AppendLine();
            }

            // Appending the exception writes its ToString: type, message, inner exceptions and
            // stack trace.
            builder.Append(ex);
            builder.AppendLine();
            builder.AppendLine();

            System.Data.DBConcurrencyException? exc = null;
            Exception? iter = ex;

            // Walks the InnerException chain and stops at the first DBConcurrencyException, at any
            // depth.
            while (iter != null) {
                exc = iter as System.Data.DBConcurrencyException;
                if (exc != null) {
                    break;
                }
                iter = iter.InnerException;
            }

            if (exc != null) {
                System.Data.DataRow row = exc.Row;
                builder.Append(row.RowState);
                builder.AppendLine();
                builder.Append(row.Table.TableName);
                builder.AppendLine();
                foreach (System.Data.DataColumn col in row.Table.Columns) {
                    builder.Append(col.ColumnName);
                    builder.Append(": ");
                    // Example: a Modified row prints a column as "Name: old -> new", an Added row
                    // as "Name: new", and a Deleted row as "Name: old". Added rows have no
                    // original version and Deleted rows have no current one.
                    if (row.RowState != System.Data.DataRowState.Added) {
                        builder.Append(row[col, System.Data.DataRowVersion.Original]);
                    }
                    if (row.RowState != System.Data.DataRowState.Added && row.RowState != System.Data.DataRowState.Deleted) {
                        builder.Append(" -> ");
                    }
                    if (row.RowState != System.Data.DataRowState.Deleted) {
                        builder.Append(row[col]);
                    }
                    builder.AppendLine();
                }
                builder.AppendLine();
            }
            // Every assembly loaded in the current AppDomain is listed by its full name, which
            // includes the version.
            Assembly[] asms = System.AppDomain.CurrentDomain.GetAssemblies();
            foreach (System.Reflection.Assembly asm in asms) {
                builder.AppendLine(asm.FullName);
            }

            return builder.ToString();
        }

        private void button1_Click(object sender, EventArgs e) {
            System.Windows.Forms.Clipboard.SetText(this.textBox1.Text);
        }

        private void buttonContinue_Click(object sender, EventArgs e) {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns Ignore.
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        }

        private void buttonQuit_Click(object sender, EventArgs e) {
            // Ends the whole process at once with exit code 1.
            System.Environment.Exit(1);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。　　
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(402, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "内部エラーが発生しました。お手数ですが下記の内容を開発元までご連絡願います。";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(12, 28);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(550, 244);
            this.textBox1.TabIndex = 1;
            // 
            // buttonCopy
            // 
            this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopy.Location = new System.Drawing.Point(12, 278);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(122, 23);
            this.buttonCopy.TabIndex = 2;
            this.buttonCopy.Text = "クリップボードにコピー";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonContinue
            // 
            this.buttonContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonContinue.Location = new System.Drawing.Point(356, 278);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(100, 23);
            this.buttonContinue.TabIndex = 3;
            this.buttonContinue.Text = "続行";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonQuit.Location = new System.Drawing.Point(462, 278);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(100, 23);
            this.buttonQuit.TabIndex = 4;
            this.buttonQuit.Text = "強制終了";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // ErrorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 313);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(420, 180);
            this.Name = "ErrorDialog";
            this.Text = "内部エラー";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Button buttonQuit;
    }
}
