/*
 * Checks that TraceToListBox collects trace output and that TraceList shows it. Stored lines are
 * split into a category column and a message column, error lines are coloured red, and the combo
 * box sets the level of the trace switch. The last test opens the window while a worker thread
 * keeps writing to the same listener.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SellaVia.Common;
using SellaVia.Debug;
using Xunit;

namespace OBDETIA.Tests
{
    public class TraceListTests
    {
        /// <summary>
        /// TraceList takes an ITraceSwitch, so the TraceSwitch base gets that contract; it starts
        /// at Warning, which the combo box must show.
        /// </summary>
        private class Switch : TraceSwitch, ITraceSwitch
        {
            public Switch() : base("OBDETIA", "test switch") { Level = TraceLevel.Warning; }
        }

        [Fact]
        public void TraceToListBoxCollectsTraceOutput()
        {
            TraceToListBox listener = new TraceToListBox();
            Trace.Listeners.Add(listener);
            try
            {
                Trace.WriteLine("calculation started", "Info");
                Trace.Write("plain");
            }
            finally { Trace.Listeners.Remove(listener); }
            Assert.Equal(new[] { "Info: calculation started", "plain" }, listener.TraceList.ToArray());
        }

        [Fact]
        public void TraceListShowsMessagesColoursErrorsAndSetsTheLevel()
        {
            TraceToListBox listener = new TraceToListBox();
            // Only the first colon splits: "Error: anchor a:b missing" gives "Error" and " anchor
            // a:b missing".
            listener.WriteLine("Error: anchor a:b missing");
            listener.WriteLine("no category");
            Switch traceSwitch = new Switch();
            using (TraceList window = new TraceList(listener, traceSwitch))
            {
                window.Show();
                // Pumps queued window messages so the list is filled before the asserts.
                Application.DoEvents();
                Assert.Equal(2, window.TraceListBox.Items.Count);
                Assert.Equal("Error", window.TraceListBox.Items[0].Text);
                Assert.Equal(" anchor a:b missing", window.TraceListBox.Items[0].SubItems[1].Text);
                Assert.Equal(Color.Red, window.TraceListBox.Items[0].ForeColor);
                Assert.Equal("no category", window.TraceListBox.Items[1].SubItems[1].Text);
                Assert.Equal("Warning", window.TraceLevelComboBox.Text);

                listener.WriteLine("Warning: late");
                Application.DoEvents();
                Assert.Equal(3, window.TraceListBox.Items.Count);

                // Choosing an entry writes the level back to the switch.
                window.TraceLevelComboBox.SelectedItem = "Verbose";
                Assert.Equal(TraceLevel.Verbose, traceSwitch.Level);
            }
        }

        [Fact]
        public void TraceListLoadsWhileAWorkerTraces()
        {
            TraceToListBox listener = new TraceToListBox();
            for (int i = 0; i < 100; i++)
                listener.WriteLine("Info: line " + i);
            using (TraceList window = new TraceList(listener, null))
            {
                ManualResetEventSlim tracing = new ManualResetEventSlim();
                bool stop = false;
                Thread worker = new Thread(() =>
                {
                    // The Sleep in the increment paces the worker; the volatile flag lets the test
                    // thread stop it.
                    for (int i = 0; i < 100000 && !Volatile.Read(ref stop); i++, Thread.Sleep(1))
                    {
                        // Before the window has a handle its BeginInvoke throws; the trace is stored all the same.
                        try { listener.WriteLine("Info: worker " + i); } catch (InvalidOperationException) { }
                        tracing.Set();
                    }
                });
                worker.Start();
                // Shows the window only once the worker has written at least one line.
                tracing.Wait();
                try { window.Show(); }
                finally { Volatile.Write(ref stop, true); worker.Join(); }
                Application.DoEvents();
                // The worker's line count varies, so only the 100 stored lines are a lower bound.
                Assert.True(window.TraceListBox.Items.Count >= 100);
            }
        }
    }
}
