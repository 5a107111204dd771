/*
 * Runs the shutdown step: when backup is enabled in RPPCFG, it copies the data database into the
 * configured backup folder under a dated name, trims older backups to the configured count, and
 * then shuts down the IToast service. A failed backup shows an Abort/Retry/Ignore prompt. Abort
 * makes Run return false and cancels the shutdown, Retry repeats the whole backup, and Ignore
 * continues as if the backup had succeeded. Callers can only enter through the static Run, because
 * the constructor is private.
 */
using RPPMAN.Models;
using RPPMAN.Views;
using System;
using System.Linq;
using System.Windows.Forms;

namespace RPPMAN
{
    class Shutdown
    {
        internal static bool Run()
        {
            Shutdown shutdown = new Shutdown();
            return shutdown.Do();
        }
        private Shutdown() { }
        private bool Do()
        {
            // The toast service is shut down only after Backup returns true, so an aborted backup
            // leaves it running for the menu the user returns to.
            if (!Backup())
            {
                return false;
            }
            CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<IToast>().Shutdown();
            return true;
        }
        private bool Backup()
        {
            // A disabled backup counts as success, so shutdown goes ahead.
            if (!RPPCFG.Instance.EnableBackup)
            {
                return true;
            }
            // The loop repeats only when the user picks Retry; every other path returns.
            while (true)
            {
                try
                {
                    string destDir = RPPCFG.Instance.BackupFolder;
                    if (!System.IO.Directory.Exists(destDir))
                    {
                        System.IO.Directory.CreateDirectory(destDir);
                    }
                    foreach (var file in new string[] { "recept.mdb" })
                    {
                        string srcFilename = System.IO.Path.Combine(Util.GetDataDirectory(), file);
                        string destFilename = System.IO.Path.Combine(destDir, GetBackupFilename(file));
                        // A backup already made today has the same name, so it is moved to the
                        // recycle bin first and a second shutdown on the same day replaces that
                        // day's copy. ThrowException turns a user cancel into an exception that
                        // reaches the prompt below.
                        if (System.IO.File.Exists(destFilename))
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(destFilename, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                        }
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(srcFilename, destFilename, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                    }
                    // Pruning runs only after every copy has succeeded, and an exception here also
                    // leads to the retry prompt.
                    DeleteOldBackup();
                    return true;
                }
                catch (Exception e)
                {
                    var result = RPPMessageBox.Show(
                        "データのバックアップに失敗しました。\n\n" + e.Message + "\n\n" +
                        "[中止] 終了処理を中止し、メニューに戻ります\n" +
                        "[再試行] 再度バックアップ処理を試みます\n"+
                        "[無視] 失敗を無視し、このまま終了します\n",
                        "バックアップ失敗",
                        MessageBoxButtons.AbortRetryIgnore,
                        MessageBoxIcon.Error);
                    switch (result)
                    {
                        case DialogResult.Abort:
                            return false;
                        case DialogResult.Retry:
                            continue;
                        case DialogResult.Ignore:
                            return true;
                        // Any other result, such as the box being closed, is handled like Abort.
                        default:
                            return false;
                    }
                }
            }
        }
        /// <summary>
        /// Puts the local date between the base name and the extension: a four-digit year, then a
        /// two-digit month and day. For "recept.mdb" this gives "recept" + yyyyMMdd + ".mdb", which
        /// the recept20*.mdb pattern in DeleteOldBackup matches.
        /// </summary>
        private string GetBackupFilename(string filename)
        {
            string basename = System.IO.Path.GetFileNameWithoutExtension(filename);
            string ext = System.IO.Path.GetExtension(filename);
            DateTime now = DateTime.Now;
            return string.Format("{0}{1:0000}{2:00}{3:00}{4:00}", basename, now.Year, now.Month, now.Day, ext);
        }
        private bool DeleteOldBackup()
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(RPPCFG.Instance.BackupFolder);
            // Sorts the matching files newest first by last write time, keeps the first
            // BackupCount of them and deletes the rest. With a count of 3 and five backups, the
            // two oldest are deleted; with a count of 0, every match is deleted.
            foreach (var file in di.GetFiles("recept20*.mdb").OrderByDescending(f => f.LastWriteTime).Skip(RPPCFG.Instance.BackupCount))
            {
                file.Delete();
            }
            return true;
        }
    }
}
