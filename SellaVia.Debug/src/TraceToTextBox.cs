/*
 * Appends trace output to a Windows Forms text box and moves the caret to the end so the newest
 * text stays visible. Calls from other threads are passed to the control's thread with
 * BeginInvoke, which returns without waiting.
 */
using System;

namespace SellaVia.Debug
{
    public class TraceToTextBox : System.Diagnostics.TraceListener
    {
        protected System.Windows.Forms.TextBox TraceTextBox;

        public TraceToTextBox(System.Windows.Forms.TextBox traceTextBox)
        {
            TraceTextBox = traceTextBox;
            traceTextBox.Text = "";
        }

        public override void Write(string message)
        {
            if (TraceTextBox.InvokeRequired)
            {
                TraceTextBox.BeginInvoke(new Action<string>(Write), message);
                return;
            }
            TraceTextBox.Text += message;
            TraceTextBox.Select(TraceTextBox.Text.Length, 0);
            TraceTextBox.ScrollToCaret();
        }

        public override void WriteLine(string message)
        {
            // The indent is IndentLevel times IndentSize spaces, so level 2 with size 4 gives 8
            // spaces; checked makes an overflowing product throw.
            string indentMsg = new string(' ', checked(IndentLevel * IndentSize));
            if (TraceTextBox.InvokeRequired)
            {
                // The marshalled call goes to Write with the indent and newline already added, so
                // they are not applied twice.
                TraceTextBox.BeginInvoke(new Action<string>(Write), indentMsg + message + Environment.NewLine);
                return;
            }
            TraceTextBox.Text += indentMsg + message + Environment.NewLine;
            TraceTextBox.Select(TraceTextBox.Text.Length, 0);
            TraceTextBox.ScrollToCaret();
        }
    }
}
