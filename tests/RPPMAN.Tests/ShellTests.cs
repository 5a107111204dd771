/*
 * Drives a minimal screen inside MainForm by sending key-down messages to a focused control,
 * checking that the keys the screen registers reach its actions. TestScreen counts each action in
 * a field, so the tests can assert how many times it ran. Press returns what PreProcessMessage
 * returns, which is true when the key was handled there. Each test shows the form and pumps
 * messages before pressing.
 */
using System;
using System.Windows.Forms;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
using Xunit;

namespace RPPMAN.Tests
{
    // The screens of the first commit need the typed DataSet and the model layer, which are not
    // in the build yet; this minimal screen exercises MainForm and FunctionKeys only.
    [Collection("DataDirectory")]
    public class ShellTests
    {
        private const int WM_KEYDOWN = 0x100;

        private class TestScreen : RPPScreenBase
        {
            internal readonly TextBox textBox = new TextBox();
            internal readonly CheckBox checkBox = new CheckBox();
            internal int printed;
            internal int deleted;
            internal int closed;

            public TestScreen()
            {
                // Placed at 30 so it sits below the text box at the top.
                checkBox.Top = 30;
                Controls.Add(textBox);
                Controls.Add(checkBox);
            }

            protected override FunctionKeys GetFunctionKeys()
            {
                var keys = base.GetFunctionKeys();
                // F5 is given by its enum and F12 by its number, so both AddFunction overloads are
                // used.
                keys.AddFunction(FunctionKeyType.F5, "印刷", () => printed++);
                keys.AddFunction(12, "閉じる", Close);
                // A shortcut on a plain key, which the second test expects to run only when focus
                // is not in a text box.
                keys.AddShortcut(() => deleted++, Keys.Delete);
                return keys;
            }

            internal override void Closed()
            {
                closed++;
            }
        }

        // A key goes through the message loop's path: the focused control's PreProcessMessage.
        private static bool Press(Control focused, Keys key)
        {
            // The key code goes in wParam, as a real WM_KEYDOWN carries it, and lParam is left
            // zero.
            var msg = Message.Create(focused.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            return focused.PreProcessMessage(ref msg);
        }

        [Fact]
        public void FunctionKeysRunTheScreensActionsFromTheKeyboard()
        {
            var screen = new TestScreen();
            using (var form = new MainForm(screen))
            {
                form.Show();
                Application.DoEvents();

                Assert.True(Press(screen.textBox, Keys.F5));
                Assert.Equal(1, screen.printed);

                Assert.True(Press(screen.textBox, Keys.F12));
                Application.DoEvents();
                Assert.Equal(1, screen.closed);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void PlainKeyShortcutIsLeftToTheTextBeingTyped()
        {
            var screen = new TestScreen();
            using (var form = new MainForm(screen))
            {
                form.Show();
                Application.DoEvents();

                // False: the text box keeps Delete for editing, so the shortcut does not run.
                Assert.False(Press(screen.textBox, Keys.Delete));
                Assert.Equal(0, screen.deleted);

                Assert.True(Press(screen.checkBox, Keys.Delete));
                Assert.Equal(1, screen.deleted);
                form.Close();
            }
        }
    }
}
