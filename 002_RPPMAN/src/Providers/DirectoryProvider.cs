/*
 * Supplies the application folder and the AppDomain's DataDirectory value, and creates directories
 * by creating missing ancestors first.
 */
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using Microsoft.VisualBasic;
using System;

namespace RPPMAN.Providers
{
    public class DirectoryProvider : IDirectoryProvider
    {
        public string GetAppDirectory()
        {
            var result = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The trailing backslash lets callers append a file name directly.
            return result + @"\";
        }

        public string GetDataDirectory()
        {
            // Null when DataDirectory is unset or not a string.
            return AppDomain.CurrentDomain.GetData("DataDirectory") as string;
        }

        public void CreateDirectory(string dirname)
        {
            if (string.IsNullOrEmpty(dirname))
            {
                return;
            }

            if (Directory.Exists(dirname))
            {
                return;
            }

            // Recursion stops at an existing ancestor or at a root, where GetDirectoryName returns
            // null; for C:\a\b with only C:\ present, C:\a is created before C:\a\b.
            CreateDirectory(Path.GetDirectoryName(dirname));

            Directory.CreateDirectory(dirname);
        }
    }
}
