using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Multimarker.Tests
{
    /// <summary>
    /// Drives the windows a job opens: each modal dialog (a MessageBox or a form's ShowDialog) is handed,
    /// in order, to the next handler; the texts of the message boxes are recorded.
    /// </summary>
    public sealed class Ui
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Queue<Action<Form>> handlers = new Queue<Action<Form>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();

        /// <summary>Runs the action; the modal dialogs it opens go to the handlers in order (an unexpected one is cancelled).</summary>
        public static Ui Run(Action action, params Action<Form>[] handlers)
        {
            var ui = new Ui();
            foreach (var h in handlers) ui.handlers.Enqueue(h);
            // A WinForms timer ticks on the UI thread's message loop, which keeps running inside
            // ShowDialog, so Poll still fires while the action is blocked in a dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => ui.Poll();
            timer.Start();
            try { action(); }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return ui;
        }

        /// <summary>Answers a message box with the given button.</summary>
        public static Action<Form> Answer(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it.
            return f => f.DialogResult = result;
        }

        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? f.Text : (string)fi.GetValue(f);
        }

        /// <summary>Invokes a private event handler of a control or form (a click, a load…).</summary>
        public static void Click(object target, string handler)
        {
            MethodInfo m = target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (m == null) throw new MissingMethodException(target.GetType().Name, handler);
            try { m.Invoke(target, new object[] { target, EventArgs.Empty }); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static T Field<T>(object target, string name)
        {
            Type t = target.GetType();
            // GetField does not return private fields declared on base classes, so each base type
            // is searched in turn.
            while (t != null)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(target);
                t = t.BaseType;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        private void Poll()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A dialog stays open for a few ticks after its handler runs; seen keeps it from
                // taking a second handler.
                if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                seen.Add(f);
                if (f.GetType().Name == "MessageBoxForm") Messages.Add(MessageText(f));
                // Dialogs beyond the given handlers are cancelled so the test cannot hang.
                Action<Form> h = handlers.Count > 0 ? handlers.Dequeue() : Answer(DialogResult.Cancel);
                // BeginInvoke runs the handler after Poll returns, from the dialog's own message
                // loop.
                f.BeginInvoke(new Action(() => h(f)));
            }
        }
    }
}
