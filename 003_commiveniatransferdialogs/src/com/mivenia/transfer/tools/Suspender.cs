using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.transfer.tools
{
    /// <summary>
    /// Keeps the user out of a form while work runs: the controls of the form are disabled (all but those
    /// removed from the suspension) and the wait cursor shows, until the suspension is disposed or
    /// <see cref="EndSuspension"/> ends all of them. Suspensions nest.
    /// </summary>
    public sealed class Suspender : IDisposable
    {
        private static readonly List<Suspender> Active = new List<Suspender>();
        private readonly List<Control> _disabled = new List<Control>();
        private bool _ended;

        private Suspender(Control control, bool waitCursor)
        {
            Form form = control.FindForm();
            foreach (Control child in (form ?? control).Controls)
            {
                if (!child.Enabled)
                    continue;
                child.Enabled = false;
                _disabled.Add(child);
            }
            if (waitCursor)
                Cursor.Current = Cursors.WaitCursor;
            Active.Add(this);
        }

        /// <summary>
        /// Disables the form of <paramref name="control"/> and shows the wait cursor until disposed.
        /// </summary>
        public static IDisposable ShowSandTimerAndSuspend(Control control)
        {
            return new Suspender(control, true);
        }

        /// <summary>
        /// Disables the form of <paramref name="control"/> until disposed or until <see cref="EndSuspension"/>.
        /// </summary>
        public static Suspender Suspend(Control control)
        {
            return new Suspender(control, false);
        }

        /// <summary>
        /// Ends every suspension still in force, as after background jobs.
        /// </summary>
        public static void EndSuspension()
        {
            foreach (Suspender suspender in Active.ToArray())
                suspender.Dispose();
        }

        /// <summary>
        /// Keeps <paramref name="control"/> usable while the form is suspended.
        /// </summary>
        public void RemoveControl(Control control)
        {
            if (_disabled.Remove(control))
                control.Enabled = true;
        }

        public void Dispose()
        {
            if (_ended)
                return;
            _ended = true;
            Active.Remove(this);
            foreach (Control control in _disabled)
                control.Enabled = true;
            if (Active.Count == 0)
                Cursor.Current = Cursors.Default;
        }
    }
}
