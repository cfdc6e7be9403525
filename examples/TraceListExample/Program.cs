/*
 * Adds a TraceToListBox as a trace listener and writes three lines with the categories Info,
 * Warning and Error. It then runs the TraceList window on that listener with an ExampleSwitch, and
 * the window writes one more Verbose line once it is shown.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SellaVia.Common;
using SellaVia.Debug;

namespace TraceListExample
{
    /// <summary>
    /// Opens the TraceList debug window on a TraceToListBox and writes a few Trace lines into it.
    /// </summary>
    internal static class Program
    {
        private class ExampleSwitch : TraceSwitch, ITraceSwitch
        {
            /// <summary>
            /// The switch starts at TraceLevel.Info.
            /// </summary>
            public ExampleSwitch() : base("Example", "trace level of the example") { Level = TraceLevel.Info; }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            TraceToListBox listener = new TraceToListBox();
            // The listener is added before the first write, so the three lines written before the
            // window exists still reach it.
            Trace.Listeners.Add(listener);
            Trace.WriteLine("example started", "Info");
            Trace.WriteLine("anchor plate A1: spacing too small", "Warning");
            Trace.WriteLine("no design code selected", "Error");

            TraceList window = new TraceList(listener, new ExampleSwitch());
            // This line is written only after the window is shown, so it arrives while the list is
            // already on screen.
            window.Shown += (s, e) => Trace.WriteLine("window shown at " + DateTime.Now.ToLongTimeString(), "Verbose");
            Application.Run(window);
        }
    }
}
