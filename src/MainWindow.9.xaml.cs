/*
 * Part of the main window that writes every row of a DataSet table back through SqliteHelper in
 * one transaction. It also holds small helper types: a display-mode enum, a struct laid out for
 * native marshaling, and three closure classes. Each closure carries a reference to its MainWindow
 * so that a timer, dispatcher or animation callback can reach it later. Every SQL fragment and
 * column name is read from EmbeddedStrings by offset.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace App
{
    public partial class MainWindow : Window, IComponentConnector
    {
        /// <summary>
        /// None and Normal share the value 0 with Idle, so comparisons cannot tell the three apart.
        /// </summary>
        private enum DisplayMode : int
        {
            Idle = 0,
            Starting = 1,
            Running = 2,
            Stopped = 3,
            // The repeat-one mode that ApplyOrderFilter calls Idle: MoveToNextPage replays the
            // row in it, and SaveWindowState stores it under the same name ApplyOrderFilter reads.
            None = Idle,
            Normal = Idle
        }

        /// <summary>
        /// Sequential layout keeps the field order for native marshaling, and name is passed as a
        /// pointer to a null-terminated ANSI string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr handle;
            public int count;

            [MarshalAs(UnmanagedType.LPStr)]
            public string name;
        }

        private delegate void UpdateCallback();

        /// <summary>
        /// Every row gets the same three-part Update call, and nothing is committed until all rows
        /// have gone through.
        /// </summary>
        private void ProcessRows()
        {
            DbTransaction transaction = SqliteHelper.Connection.BeginTransaction();
            try
            {
                int num = 0;
                // The row count is read again on each pass, not cached.
                while (num < this.dataSet.Tables[this.tableName].Rows.Count)
                {
                    DataRow dataRowToPopulate = this.dataSet.Tables[this.tableName].Rows[num];
                    // Adding 1 to num makes positions 1-based, so the third row (num 2) has 3
                    // appended to the second argument.
                    SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(2680), EmbeddedStrings.ReadEmbeddedString(5350) + (num + 1), EmbeddedStrings.ReadEmbeddedString(3667) + dataRowToPopulate[EmbeddedStrings.ReadEmbeddedString(1271)].ToString());
                    num++;
                }
                transaction.Commit();
            }
            finally
            {
                // A row that throws leaves the transaction uncommitted; disposing it rolls it back.
                transaction.Dispose();
            }
        }

        private static void InitializeLogging()
        {
            Holder069.Invoke(0);
        }

        /// <summary>
        /// Runs a one-time action after a System.Timers.Timer elapses.
        /// </summary>
        private sealed class DelayedAction
        {
            public Timer timer;
            public MainWindow owner;

            /// <summary>
            /// The timer is stopped and disposed first so the handler runs once. The UI work is
            /// posted to the owner's Dispatcher because Elapsed may be raised off the UI thread.
            /// </summary>
            public void OnTimerElapsed(object sender, ElapsedEventArgs e)
            {
                this.timer.Stop();
                this.timer.Dispose();
                Dispatcher dispatcher = this.owner.Dispatcher;
                DispatcherPriority priority = DispatcherPriority.Normal;
                Delegate method = new Action(this.UpdateStatusText);
                dispatcher.BeginInvoke(priority, method);
            }

            private void UpdateStatusText()
            {
                // Adds the result of BitmapFactory.Create for embedded string 20793 to the owner's
                // errorLog.
                this.owner.errorLog.Add(BitmapFactory.Create(EmbeddedStrings.ReadEmbeddedString(20793)));
            }
        }

        /// <summary>
        /// Captures the owner and one PageElement so the animation step can be passed as a
        /// parameterless callback.
        /// </summary>
        private sealed class ElementClosure
        {
            public MainWindow owner;
            public PageElement element;

            public void ApplyElementScale()
            {
                // ShowPage is called only after ScaleIn has been started on the captured element.
                this.owner.animator.ScaleIn(this.element, this.owner, 0, new Point(0d, 0d), 0d, 1d);
                this.owner.ShowPage();
            }
        }

        /// <summary>
        /// Holds a message so that ShowTrack can be called later through a parameterless method.
        /// </summary>
        private sealed class LoadContext
        {
            public MainWindow owner;
            public string message;

            public void ShowMessage()
            {
                this.owner.ShowTrack(this.message);
            }
        }
    }
}
