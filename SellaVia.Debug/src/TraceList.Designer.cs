namespace SellaVia.Debug {
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Runtime.CompilerServices;
  using System.Windows.Forms;
  
  
  [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
  public partial class TraceList : DebugBase {
    
    //Form ist Dispose-Aufrufe bereinigen
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if ((components != null)) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    
    [DebuggerStepThrough()]
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceList));
      this.TraceListBox = new System.Windows.Forms.ListView();
      this.colLevel = new System.Windows.Forms.ColumnHeader();
      this.colMessage = new System.Windows.Forms.ColumnHeader();
      this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.CopySelectedItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CopyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.clearButton = new System.Windows.Forms.Button();
      this.TraceLevelLabel = new System.Windows.Forms.Label();
      this.TraceLevelComboBox = new System.Windows.Forms.ComboBox();
      this.CopyToClipboardButton = new System.Windows.Forms.Button();
      this.ContextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // TraceListBox
      // 
      this.TraceListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.TraceListBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLevel,
            this.colMessage});
      this.TraceListBox.ContextMenuStrip = this.ContextMenuStrip1;
      this.TraceListBox.FullRowSelect = true;
      this.TraceListBox.Location = new System.Drawing.Point(12, 12);
      this.TraceListBox.Name = "TraceListBox";
      this.TraceListBox.ShowItemToolTips = true;
      this.TraceListBox.Size = new System.Drawing.Size(508, 204);
      this.TraceListBox.TabIndex = 1;
      this.TraceListBox.UseCompatibleStateImageBehavior = false;
      this.TraceListBox.View = System.Windows.Forms.View.Details;
      // 
      // colLevel
      // 
      this.colLevel.Text = "Category";
      this.colLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.colLevel.Width = 80;
      // 
      // colMessage
      // 
      this.colMessage.Text = "Message";
      this.colMessage.Width = 560;
      // 
      // ContextMenuStrip1
      // 
      this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopySelectedItemsToolStripMenuItem,
            this.CopyAllToolStripMenuItem});
      this.ContextMenuStrip1.Name = "ContextMenuStrip1";
      this.ContextMenuStrip1.Size = new System.Drawing.Size(181, 70);
      // 
      // CopySelectedItemsToolStripMenuItem
      // 
      this.CopySelectedItemsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CopySelectedItemsToolStripMenuItem.Image")));
      this.CopySelectedItemsToolStripMenuItem.Name = "CopySelectedItemsToolStripMenuItem";
      this.CopySelectedItemsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.CopySelectedItemsToolStripMenuItem.Text = "Copy selected items";
      // 
      // CopyAllToolStripMenuItem
      // 
      this.CopyAllToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CopyAllToolStripMenuItem.Image")));
      this.CopyAllToolStripMenuItem.Name = "CopyAllToolStripMenuItem";
      this.CopyAllToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.CopyAllToolStripMenuItem.Text = "Copy all";
      // 
      // clearButton
      // 
      this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.clearButton.Location = new System.Drawing.Point(401, 231);
      this.clearButton.Name = "clearButton";
      this.clearButton.Size = new System.Drawing.Size(119, 23);
      this.clearButton.TabIndex = 2;
      this.clearButton.Text = "clear";
      this.clearButton.UseVisualStyleBackColor = true;
      // 
      // TraceLevelLabel
      // 
      this.TraceLevelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.TraceLevelLabel.AutoSize = true;
      this.TraceLevelLabel.Location = new System.Drawing.Point(12, 236);
      this.TraceLevelLabel.Name = "TraceLevelLabel";
      this.TraceLevelLabel.Size = new System.Drawing.Size(64, 13);
      this.TraceLevelLabel.TabIndex = 3;
      this.TraceLevelLabel.Text = "Trace Level";
      this.TraceLevelLabel.Visible = false;
      // 
      // TraceLevelComboBox
      // 
      this.TraceLevelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.TraceLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.TraceLevelComboBox.FormattingEnabled = true;
      this.TraceLevelComboBox.Location = new System.Drawing.Point(100, 233);
      this.TraceLevelComboBox.Name = "TraceLevelComboBox";
      this.TraceLevelComboBox.Size = new System.Drawing.Size(121, 21);
      this.TraceLevelComboBox.TabIndex = 4;
      this.TraceLevelComboBox.Visible = false;
      // 
      // CopyToClipboardButton
      // 
      this.CopyToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CopyToClipboardButton.Location = new System.Drawing.Point(276, 231);
      this.CopyToClipboardButton.Name = "CopyToClipboardButton";
      this.CopyToClipboardButton.Size = new System.Drawing.Size(119, 23);
      this.CopyToClipboardButton.TabIndex = 5;
      this.CopyToClipboardButton.Text = "copy to clipboard";
      this.CopyToClipboardButton.UseVisualStyleBackColor = true;
      // 
      // TraceList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(532, 266);
      this.Controls.Add(this.CopyToClipboardButton);
      this.Controls.Add(this.TraceLevelComboBox);
      this.Controls.Add(this.TraceLevelLabel);
      this.Controls.Add(this.clearButton);
      this.Controls.Add(this.TraceListBox);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "TraceList";
      this.Text = "TraceList";
      this.TopMost = true;
      this.ContextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
      
    }
    
    //Wird vom Windows Form-Designer benötigt.
    private System.ComponentModel.IContainer components;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("TraceListBox")] private ListView _TraceListBox;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("colLevel")] private ColumnHeader _colLevel;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("colMessage")] private ColumnHeader _colMessage;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("clearButton")] private Button _clearButton;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("TraceLevelLabel")] private Label _TraceLevelLabel;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("TraceLevelComboBox")] private ComboBox _TraceLevelComboBox;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("CopyToClipboardButton")] private Button _CopyToClipboardButton;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("ContextMenuStrip1")] private ContextMenuStrip _ContextMenuStrip1;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("CopySelectedItemsToolStripMenuItem")] private ToolStripMenuItem _CopySelectedItemsToolStripMenuItem;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [AccessedThroughProperty("CopyAllToolStripMenuItem")] private ToolStripMenuItem _CopyAllToolStripMenuItem;
    
    //HINWEIS: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
    //Sie kann mit dem Windows Form-Designer modifiziert werden. 
    //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
    internal virtual ListView TraceListBox {
      get {
        return this._TraceListBox;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        KeyEventHandler value_KeyDown = new KeyEventHandler(this.TraceListBox_KeyDown);
        if ((this._TraceListBox != null)) {
          this._TraceListBox.KeyDown -= value_KeyDown;
        }
        this._TraceListBox = value;
        if ((this._TraceListBox != null)) {
          this._TraceListBox.KeyDown += value_KeyDown;
        }
      }
    }
    
    internal virtual ColumnHeader colLevel {
      get {
        return this._colLevel;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        this._colLevel = value;
      }
    }
    
    internal virtual ColumnHeader colMessage {
      get {
        return this._colMessage;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        this._colMessage = value;
      }
    }
    
    internal virtual Button clearButton {
      get {
        return this._clearButton;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        EventHandler value_Click = new EventHandler(this.clearButton_Click);
        if ((this._clearButton != null)) {
          this._clearButton.Click -= value_Click;
        }
        this._clearButton = value;
        if ((this._clearButton != null)) {
          this._clearButton.Click += value_Click;
        }
      }
    }
    
    internal virtual Label TraceLevelLabel {
      get {
        return this._TraceLevelLabel;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        this._TraceLevelLabel = value;
      }
    }
    
    internal virtual ComboBox TraceLevelComboBox {
      get {
        return this._TraceLevelComboBox;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        EventHandler value_SelectedIndexChanged = new EventHandler(this.TraceLevelComboBox_SelectedIndexChanged);
        if ((this._TraceLevelComboBox != null)) {
          this._TraceLevelComboBox.SelectedIndexChanged -= value_SelectedIndexChanged;
        }
        this._TraceLevelComboBox = value;
        if ((this._TraceLevelComboBox != null)) {
          this._TraceLevelComboBox.SelectedIndexChanged += value_SelectedIndexChanged;
        }
      }
    }
    
    internal virtual Button CopyToClipboardButton {
      get {
        return this._CopyToClipboardButton;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        EventHandler value_Click = new EventHandler(this.CopyToClipboardButton_Click);
        if ((this._CopyToClipboardButton != null)) {
          this._CopyToClipboardButton.Click -= value_Click;
        }
        this._CopyToClipboardButton = value;
        if ((this._CopyToClipboardButton != null)) {
          this._CopyToClipboardButton.Click += value_Click;
        }
      }
    }
    
    internal virtual ContextMenuStrip ContextMenuStrip1 {
      get {
        return this._ContextMenuStrip1;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        System.ComponentModel.CancelEventHandler value_Opening = new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
        if ((this._ContextMenuStrip1 != null)) {
          this._ContextMenuStrip1.Opening -= value_Opening;
        }
        this._ContextMenuStrip1 = value;
        if ((this._ContextMenuStrip1 != null)) {
          this._ContextMenuStrip1.Opening += value_Opening;
        }
      }
    }
    
    internal virtual ToolStripMenuItem CopySelectedItemsToolStripMenuItem {
      get {
        return this._CopySelectedItemsToolStripMenuItem;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        EventHandler value_Click = new EventHandler(this.CopySelectedItemsToolStripMenuItem_Click);
        if ((this._CopySelectedItemsToolStripMenuItem != null)) {
          this._CopySelectedItemsToolStripMenuItem.Click -= value_Click;
        }
        this._CopySelectedItemsToolStripMenuItem = value;
        if ((this._CopySelectedItemsToolStripMenuItem != null)) {
          this._CopySelectedItemsToolStripMenuItem.Click += value_Click;
        }
      }
    }
    
    internal virtual ToolStripMenuItem CopyAllToolStripMenuItem {
      get {
        return this._CopyAllToolStripMenuItem;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      set {
        EventHandler value_Click = new EventHandler(this.CopyAllToolStripMenuItem_Click);
        if ((this._CopyAllToolStripMenuItem != null)) {
          this._CopyAllToolStripMenuItem.Click -= value_Click;
        }
        this._CopyAllToolStripMenuItem = value;
        if ((this._CopyAllToolStripMenuItem != null)) {
          this._CopyAllToolStripMenuItem.Click += value_Click;
        }
      }
    }
  }
}
