using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// A small waiting window shown while an action runs off the UI thread. Each one has an index,
    /// by which CloseForm closes it.
    /// </summary>
    public class LoadingForm : System.Windows.Forms.Form
    {
        public delegate object LoadingAction(LoadingForm form, int index);

        private static readonly Dictionary<int, LoadingForm> Forms = new Dictionary<int, LoadingForm>();
        private static int _indexer;

        private readonly Label _message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Stopwatch _shownFor = Stopwatch.StartNew();
        private bool _waitForever;

        private LoadingForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(320, 90);
            Controls.Add(_message);
        }

        public string MessageInfo
        {
            set { BeginInvoke(new Action(() => _message.Text = value)); }
        }

        /// <summary>
        /// When set, the window stays after the action has returned, until CloseForm.
        /// </summary>
        public void WaitForever(bool waitForever)
        {
            _waitForever = waitForever;
        }

        /// <summary>
        /// Waits until the window has been shown for at least the given time, so it does not
        /// flash by.
        /// </summary>
        public void WaitIfNeed(int milliseconds)
        {
            var rest = milliseconds - _shownFor.ElapsedMilliseconds;
            if (rest > 0) Thread.Sleep((int) rest);
        }

        /// <summary>
        /// Shows the window and runs the action off the UI thread; then, on the UI thread, closes
        /// the window (unless it waits forever) and passes the action's result to success, or its
        /// exception to failure (the window is closed then in any case).
        /// </summary>
        public static void Initialize(LoadingAction action, Action<Exception> failure, Action<object> success,
            System.Windows.Forms.Form owner)
        {
            var form = new LoadingForm();
            int index;
            lock (Forms)
            {
                index = ++_indexer;
                Forms[index] = form;
            }

            form.Show(owner);
            Task.Run(() =>
            {
                object result = null;
                Exception error = null;
                try
                {
                    result = action(form, index);
                }
                catch (Exception e)
                {
                    error = e;
                }

                form.BeginInvoke(new Action(() =>
                {
                    if (error != null || !form._waitForever) CloseForm(index);
                    if (error != null) failure?.Invoke(error);
                    else success?.Invoke(result);
                }));
            });
        }

        public static void CloseForm(int index)
        {
            LoadingForm form;
            lock (Forms)
            {
                if (!Forms.TryGetValue(index, out form)) return;
                Forms.Remove(index);
            }

            form.BeginInvoke(new Action(form.Close));
        }
    }
}
