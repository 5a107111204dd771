using System;
using System.Windows.Forms;
using RPPMAN.Models;

namespace RPPMAN.Views
{
    /// <summary>
    /// 終了時のデータバックアップ(recept.mdbのコピー)の設定。初回起動時に表示する。
    /// OKで ENABLE_BACKUP, BACKUP_FOLDER, BACKUP_COUNT を保存する。
    /// </summary>
    public partial class BackupConfigDialog : Form
    {
        public BackupConfigDialog()
        {
            InitializeComponent();
            checkBoxEnable.Checked = RPPCFG.Instance.EnableBackup;
            textBoxFolder.Text = RPPCFG.Instance.BackupFolder;
            // NumericUpDown throws on a value outside Minimum..Maximum, so the stored count is
            // clamped to 1–999 first; e.g. a stored 0 shows as 1.
            numericUpDownCount.Value = Math.Max(numericUpDownCount.Minimum, Math.Min(numericUpDownCount.Maximum, RPPCFG.Instance.BackupCount));
            // Needed because Checked left false raises no CheckedChanged, and the folder and count
            // controls would otherwise stay enabled.
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            textBoxFolder.Enabled = buttonFolder.Enabled = numericUpDownCount.Enabled = checkBoxEnable.Checked;
        }

        private void checkBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBoxFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxFolder.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The folder is checked only when backup is on. When it is off, the folder is stored
            // empty whatever the box holds.
            string folder = textBoxFolder.Text.Trim();
            if (checkBoxEnable.Checked)
            {
                if (folder.Length == 0)
                {
                    RPPMessageBox.Show("バックアップ機能を使用する場合にはバックアップフォルダを指定してください。", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Shows its own message when the folder cannot be made.
                if (!Util.CreateBackupDirectory(folder))
                {
                    return;
                }
            }
            RPPCFG.Instance.EnableBackup = checkBoxEnable.Checked;
            // As in the basic settings, the folder is cleared when backup is off.
            RPPCFG.Instance.BackupFolder = checkBoxEnable.Checked ? folder : "";
            RPPCFG.Instance.BackupCount = (int)numericUpDownCount.Value;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
