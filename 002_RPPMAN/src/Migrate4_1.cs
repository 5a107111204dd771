/*
 * Declares a callback type that takes message text and a MessageBoxIcon.
 */
using System.Windows.Forms;

namespace RPPMAN
{
    internal delegate void MigrateShowMessage(string message, MessageBoxIcon icon);
}
