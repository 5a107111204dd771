/*
 * Static logging facade shaped like a leveled logger whose methods mostly do nothing. Assert sends
 * a failed condition to Fatal(object), the one method that acts, showing the message in the
 * application's error dialog. Every other level, every exception and format overload discards its
 * arguments, and every Is…Enabled flag reports false, so the only visible output is that dialog.
 */
using System;

namespace RPPMAN
{
    public class Logger
    {
        public static void Assert(bool cond)
        {
            // Supplies a fixed text so a failed assertion without a message still shows something.
            Assert(cond, "Assertion Failed");
        }

        public static void Assert(bool cond, string message)
        {
            // A true condition returns at once; only a false one reaches the dialog.
            if (cond) {
                return;
            }
            Fatal(message);
        }

        /// <summary>
        /// Debug-level calls are no-ops, though callers still evaluate and box their arguments
        /// before calling.
        /// </summary>
        public static void Debug(object message, Exception exception) { }
        public static void Debug(object message) { }
        public static void DebugFormat(IFormatProvider provider, string format, params object[] args) { }
        public static void DebugFormat(string format, object arg0, object arg1, object arg2) { }
        public static void DebugFormat(string format, object arg0, object arg1) { }
        public static void DebugFormat(string format, object arg0) { }
        public static void DebugFormat(string format, params object[] args) { }

        public static void Error(object message, Exception exception) { }
        public static void Error(object message) { }
        public static void ErrorFormat(IFormatProvider provider, string format, params object[] args) { }
        public static void ErrorFormat(string format, object arg0, object arg1, object arg2) { }
        public static void ErrorFormat(string format, object arg0, object arg1) { }
        public static void ErrorFormat(string format, object arg0) { }
        public static void ErrorFormat(string format, params object[] args) { }

        /// <summary>
        /// Unlike Fatal(object) below, this overload with an exception is empty, so Fatal(message,
        /// ex) shows no dialog.
        /// </summary>
        public static void Fatal(object message, Exception exception) { }

        public static void Fatal(object message)
        {
            // ToString is called on the message directly, so a null message throws a
            // NullReferenceException instead of showing a dialog.
            RPPMAN.Views.ErrorDialog.Show(message.ToString());
        }

        /// <summary>
        /// The Fatal format overloads are empty too, so formatted fatal messages never reach the
        /// user.
        /// </summary>
        public static void FatalFormat(IFormatProvider provider, string format, params object[] args) { }
        public static void FatalFormat(string format, object arg0, object arg1, object arg2) { }
        public static void FatalFormat(string format, object arg0, object arg1) { }
        public static void FatalFormat(string format, object arg0) { }
        public static void FatalFormat(string format, params object[] args) { }

        public static void Info(object message, Exception exception) { }
        public static void Info(object message) { }
        public static void InfoFormat(IFormatProvider provider, string format, params object[] args) { }
        public static void InfoFormat(string format, object arg0, object arg1, object arg2) { }
        public static void InfoFormat(string format, object arg0, object arg1) { }
        public static void InfoFormat(string format, object arg0) { }
        public static void InfoFormat(string format, params object[] args) { }

        /// <summary>
        /// All five flags are constant false, so callers that check them before building a message
        /// skip that work entirely.
        /// </summary>
        public static bool IsDebugEnabled => false;
        public static bool IsErrorEnabled => false;
        public static bool IsFatalEnabled => false;
        public static bool IsInfoEnabled => false;
        public static bool IsWarnEnabled => false;

        public static void Warn(object message, Exception exception) { }
        public static void Warn(object message) { }
        public static void WarnFormat(IFormatProvider provider, string format, params object[] args) { }
        public static void WarnFormat(string format, object arg0, object arg1, object arg2) { }
        public static void WarnFormat(string format, object arg0, object arg1) { }
        public static void WarnFormat(string format, object arg0) { }
        public static void WarnFormat(string format, params object[] args) { }
    }
}
