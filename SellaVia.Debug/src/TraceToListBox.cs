/*
 * Collects trace output as a list of strings and notifies subscribers after each message is added.
 */
using System.Collections.Generic;
using System;

namespace SellaVia.Debug
{
    public class TraceToListBox : System.Diagnostics.TraceListener
    {
        internal event EventHandler NewTraceItem;

        private List<string> _traceList;

        public TraceToListBox()
        {
            _traceList = new List<string>();
            _traceList.Clear();
        }

        public List<string> TraceList
        {
            get { return _traceList; }
        }

        public override void Write(string message)
        {
            // The list is its own lock object, and the event fires after the lock is released, on
            // the thread that wrote the trace.
            lock (_traceList) _traceList.Add(message);
            OnNewTraceItem();
        }

        public override void WriteLine(string message)
        {
            // Adds no newline or indent, so each call makes exactly one list entry.
            Write(message);
        }

        protected void OnNewTraceItem()
        {
            EventHandler handler = NewTraceItem;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
