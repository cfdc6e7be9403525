/*
 * Shows trace messages gathered by a TraceToListBox listener in a two-column list view, splitting
 * each message into a category and a text and coloring rows by category. The Load handler fills
 * the whole list from the listener's buffer, and then each NewTraceItem event appends only the
 * newest entry on the UI thread. When a trace switch is supplied, a combo box lets the user change
 * its level at run time. Rows can be copied to the clipboard as tab-separated text with the
 * buttons, the context menu or Ctrl+C.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using SellaVia.Common;

namespace SellaVia.Debug {
  public partial class TraceList {
    private TraceToListBox _traceListener;
    private TraceSwitch _traceSwitch;


    /// <summary>
    /// traceSwitch may be null, which keeps the level controls hidden; otherwise it must be a
    /// TraceSwitch, or the cast throws.
    /// </summary>
    public TraceList(TraceToListBox listener, ITraceSwitch traceSwitch) {
      this.Load += new System.EventHandler(TraceList_Load);
      _traceSwitch = null;
      InitializeComponent();
      _traceListener = listener;
      _traceListener.NewTraceItem += new System.EventHandler(TraceList_NewTraceItem);
      if ((traceSwitch != null)) {
        _traceSwitch = (TraceSwitch)traceSwitch;
      }
    }
    #region Core for liste
    
    protected delegate void CreateNewItemDelegate(string s);

    /// <summary>
    /// Splits at the first colon only, so "Error:disk full: retry" gives the category "Error" and
    /// the message "disk full: retry"; a text with no colon gets a blank category.
    /// </summary>
    private void CreateNewItem(string s) {
      if (s.IndexOf(":") < 0) s = " :" + s;
      string[] tmp = s.Split(new char[] { ':' }, 2);
      ListViewItem item = new ListViewItem(tmp[0]);
      item.SubItems.Add(tmp[1]);
      TraceListBox.Items.Add(item);
      TraceListBox.EnsureVisible(TraceListBox.Items.Count - 1);
    }

    internal void UpdateMessageList(System.Collections.Generic.List<string> list) {
      TraceListBox.SuspendLayout();
      TraceListBox.Items.Clear();
      // Locked as TraceToListBox.Write locks it, so a worker thread's trace cannot change the list
      // while it is read.
      lock (list) {
        foreach (string s in list) {
          this.CreateNewItem(s);
        }
      }
      TraceListBox.ResumeLayout(true);
      // Category matches are exact and case-sensitive, so "error" or "Error " stays uncolored:
      // Critical and Error are red on light gray, Warning has a light gray background, and Verbose
      // and Debug have gray text.
      foreach (ListViewItem item in TraceListBox.Items) {
        string tmp = item.SubItems[0].Text;
        if ((string.Compare(tmp, "Critical", false) == 0) | (string.Compare(tmp, "Error", false) == 0)) {
          item.UseItemStyleForSubItems = true;
          item.ForeColor = System.Drawing.Color.Red;
          item.BackColor = System.Drawing.Color.LightGray;
        } else if ((string.Compare(tmp, "Warning", false) == 0)) {
          item.UseItemStyleForSubItems = true;
          item.BackColor = System.Drawing.Color.LightGray;
        } else if ((string.Compare(tmp, "Verbose", false) == 0) | (string.Compare(tmp, "Debug", false) == 0)) {
          item.UseItemStyleForSubItems = true;
          item.ForeColor = System.Drawing.Color.Gray;
        }
      }
    }
    
    private void TraceList_Load(object sender, System.EventArgs e) {
      if (_traceSwitch != null) {
        TraceLevelLabel.Visible = true;
        TraceLevelComboBox.Visible = true;
        string[] _names = Enum.GetNames(typeof(TraceLevel));
        for (int i = 0; i <= _names.Length - 1; i++) { TraceLevelComboBox.Items.Add(_names[i]); }
        // Relies on TraceLevel's values running 0 to 4 in the same order as Enum.GetNames, so each
        // value is also its list index.
        TraceLevelComboBox.SelectedIndex = (int)_traceSwitch.Level;
      }
      UpdateMessageList(_traceListener.TraceList);
    }

    /// <summary>
    /// Can be raised on a tracing thread, so the row is added through BeginInvoke; only the last
    /// buffered entry is added, read when the event fires.
    /// </summary>
    private void TraceList_NewTraceItem(object sender, System.EventArgs e) {
      if ((_traceListener.TraceList.Count > 0) & (this.IsDisposed == false)) {
        TraceListBox.SuspendLayout();
        this.BeginInvoke(new CreateNewItemDelegate(CreateNewItem), new object[] { _traceListener.TraceList[_traceListener.TraceList.Count - 1] });
        TraceListBox.ResumeLayout(true);
      }
    }

    private void clearButton_Click(object sender, System.EventArgs e) {
      TraceListBox.SuspendLayout();
      TraceListBox.Items.Clear();
      // Also empties the listener's shared buffer, so a later Load does not bring the cleared
      // messages back.
      _traceListener.TraceList.Clear();
      TraceListBox.ResumeLayout(true);
    }

    private void TraceLevelComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
      // Maps the chosen name back to the enum value; setting SelectedIndex in Load also runs this
      // and writes back the same level.
      _traceSwitch.Level = (TraceLevel)(Enum.Parse(typeof(TraceLevel), TraceLevelComboBox.Text));
    }
    
    #endregion
    
    #region Copy to Clipboard Context Menu support

    private void CopyToClipboardButton_Click(object sender, System.EventArgs e) {
      CopyAllItemsToClipboard();
    }

    private void TraceListBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
      Keys keyCode = e.KeyData;
      // KeyData holds the modifiers as well, so only Ctrl+C exactly triggers the copy, and
      // Ctrl+Shift+C does not.
      if (keyCode != (Keys.C | Keys.Control)) return;
      CopySelectedItemsToClipboard();
      return;
    }

    private void CopySelectedItemsToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
      CopySelectedItemsToClipboard();
    }

    private void CopyAllToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
      CopyAllItemsToClipboard();
    }

    /// <summary>
    /// Joins the columns with tabs and ends each row with CRLF; an empty list puts an empty string
    /// on the clipboard.
    /// </summary>
    private void CopyAllItemsToClipboard() {
      string allItems = string.Empty;
      for (int i = 0; i <= this.TraceListBox.Items.Count - 1; i++) {
        for (int x = 0; x <= this.TraceListBox.Items[i].SubItems.Count - 1; x++) {
          allItems = allItems + this.TraceListBox.Items[i].SubItems[x].Text;
          if (x < this.TraceListBox.Items[i].SubItems.Count - 1) allItems = allItems + "\t";
        }
        allItems = allItems + "\r\n";
      }
      Clipboard.SetDataObject(allItems);
    }

    private void CopySelectedItemsToClipboard() {
      ListView.SelectedListViewItemCollection selItems = this.TraceListBox.SelectedItems;
      string selectedItems = string.Empty;
      for (int i = 0; i <= selItems.Count - 1; i++) {
        for (int x = 0; x <= selItems[i].SubItems.Count - 1; x++) {
          selectedItems = selectedItems + selItems[i].SubItems[x].Text;
          if (x < selItems[i].SubItems.Count - 1) selectedItems = selectedItems + "\t";
        }
        selectedItems = selectedItems + "\r\n";
      }
      Clipboard.SetDataObject(selectedItems);
    }

    private void ContextMenuStrip1_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e) {
      //activate / deactivate menu items
      this.CopySelectedItemsToolStripMenuItem.Enabled = this.TraceListBox.SelectedItems.Count > 0;
      // Disables each entry that would copy nothing: no selected rows, or no rows at all.
      this.CopyAllToolStripMenuItem.Enabled = this.TraceListBox.Items.Count > 0;
    }
    #endregion
  }
}
