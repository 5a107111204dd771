using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RPPMAN.Tests.Editing
{
    /// <summary>
    /// Answers the modal dialogs a screen opens, as the user would: each new modal form gets the
    /// next queued step from a timer that runs inside the dialog's own message loop. A dialog no
    /// step is queued for (an error box, say) is recorded and cancelled, so a test never hangs.
    /// </summary>
    internal sealed class ModalDriver : IDisposable
    {
        private readonly Queue<Func<Form, bool>> steps = new Queue<Func<Form, bool>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Dictionary<Form, int> ticksOpen = new Dictionary<Form, int>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>Dialogs no step was queued for, and exceptions of the message loop.</summary>
        internal readonly List<string> Unexpected = new List<string>();

        internal ModalDriver()
        {
            timer.Tick += Tick;
            timer.Start();
            Application.ThreadException += Application_ThreadException;
        }

        /// <summary>The next modal dialog is a T; act on it (and close it).</summary>
        internal void Then<T>(Action<T> act) where T : Form
        {
            steps.Enqueue(form =>
            {
                if (!(form is T dialog))
                {
                    return false;
                }
                act(dialog);
                return true;
            });
        }

        /// <summary>The next modal dialog is a message box saying text; answer it with result.</summary>
        internal void Answer(string text, DialogResult result)
        {
            steps.Enqueue(form =>
            {
                if (!MessageText(form).Contains(text))
                {
                    return false;
                }
                form.DialogResult = result;
                return true;
            });
        }

        internal int Pending => steps.Count;

        private void Tick(object sender, EventArgs e)
        {
            // A dialog a step acted on but that stayed open (its own check refused the input) is
            // recorded and cancelled after 2 s, and hidden after 4 s.
            foreach (var open in seen.Where(f => f.Visible).ToList())
            {
                ticksOpen.TryGetValue(open, out var ticks);
                ticksOpen[open] = ++ticks;
                if (ticks == 40)
                {
                    Unexpected.Add(open.GetType().Name + " stayed open: " + Errors(open));
                    open.DialogResult = DialogResult.Cancel;
                }
                else if (ticks == 80)
                {
                    open.Hide();
                }
            }
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
            if (form == null)
            {
                return;
            }
            seen.Add(form);
            try
            {
                if (steps.Count > 0 && steps.Peek()(form))
                {
                    steps.Dequeue();
                    return;
                }
            }
            catch (Exception ex)
            {
                Unexpected.Add(ex.ToString());
            }
            Unexpected.Add(form.GetType().Name + ": " + MessageText(form));
            form.DialogResult = DialogResult.Cancel;
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Unexpected.Add(e.Exception.ToString());
        }

        /// <summary>
        /// A message box's text (Mono's message box form draws it itself), else the caption.
        /// </summary>
        internal static string MessageText(Form form)
        {
            foreach (var field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (field.FieldType == typeof(string) && field.Name.Contains("text") && field.GetValue(form) is string text)
                {
                    return text;
                }
            }
            return form.Text;
        }

        /// <summary>The error marks a form's error providers show.</summary>
        private static string Errors(Form form)
        {
            var providers = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Select(f => f.GetValue(form)).OfType<ErrorProvider>().ToList();
            var controls = new List<Control>();
            void Walk(Control c) { controls.Add(c); foreach (Control child in c.Controls) Walk(child); }
            Walk(form);
            return string.Join(", ", from p in providers from c in controls
                                     let error = p.GetError(c) where !string.IsNullOrEmpty(error)
                                     select c.Name + " " + error);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            Application.ThreadException -= Application_ThreadException;
        }
    }
}
