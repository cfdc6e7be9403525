using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Data;
using SellaVia.Measurement;
using Telerik.Windows.Controls;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Base of the grid view models: one row per item of a list of the position; Add appends a new
    /// item from the factory service, Remove takes out the selected row's item, Clear empties the
    /// list. The rows follow the list when the position reports a change of it.
    /// </summary>
    public abstract class ListInputViewModel<TItem, TRow> : InputViewModel
        where TItem : class, INotifyPropertyChanged, IDataXMLValues
        where TRow : ItemViewModel<TItem>
    {
        private readonly ObservableCollection<TRow> m_rows = new ObservableCollection<TRow>();
        private readonly Dictionary<DataGridColumn, string> m_columns = new Dictionary<DataGridColumn, string>();
        private TRow m_selectedRow;
        private ActionCommand m_addCommand;
        private ActionCommand m_removeCommand;
        private ActionCommand m_clearCommand;

        protected ListInputViewModel()
        {
            m_addCommand = new ActionCommand(p => Add(), p => List != null);
            m_removeCommand = new ActionCommand(p => Remove(), p => List != null && SelectedRow != null);
            m_clearCommand = new ActionCommand(p => Clear(), p => List != null && List.Count > 0);
        }

        public ObservableCollection<TRow> Rows
        {
            get { return m_rows; }
        }

        public TRow SelectedRow
        {
            get { return m_selectedRow; }
            set
            {
                m_selectedRow = value;
                firePropertyChangedEvent("SelectedRow");
                m_removeCommand.RaiseCanExecuteChanged();
            }
        }

        public ICommand AddCommand { get { return m_addCommand; } }

        public ICommand RemoveCommand { get { return m_removeCommand; } }

        public ICommand ClearCommand { get { return m_clearCommand; } }

        /// <summary>
        /// The position's list the grid shows; null without a position.
        /// </summary>
        protected abstract INotifyPropertyChangedList<TItem> List { get; }

        protected abstract TItem createItem(IFactoryService factory);

        protected abstract TRow createRow(TItem item);

        /// <summary>
        /// True for the names under which the position reports a change of the list.
        /// </summary>
        protected abstract bool isListChange(string propertyName);

        /// <summary>
        /// The row properties of the columns the control's XAML declares, in their order.
        /// </summary>
        protected abstract string[] DeclaredColumns { get; }

        /// <summary>
        /// The row properties shown in columns put in front of the declared ones.
        /// </summary>
        protected abstract string[] AddedColumns { get; }

        protected abstract string columnHeader(string property);

        /// <summary>
        /// Shows the rows in the grid: the declared columns get their bindings, the further columns
        /// are added, and the selected row follows the grid's selection.
        /// </summary>
        public void addGridview2ViewModel(RadGridView grid)
        {
            grid.AutoGenerateColumns = false;
            grid.CanUserAddRows = false;
            grid.ItemsSource = m_rows;
            grid.SetBinding(DataGrid.SelectedItemProperty, new Binding("SelectedRow") { Source = this, Mode = BindingMode.TwoWay });
            string[] declared = DeclaredColumns;
            for (int i = 0; i < declared.Length && i < grid.Columns.Count; i++)
            {
                DataGridComboBoxColumn combo = grid.Columns[i] as DataGridComboBoxColumn;
                if (combo != null)
                    combo.SelectedItemBinding = new Binding(declared[i]);
                else if (grid.Columns[i] is DataGridBoundColumn)
                    ((DataGridBoundColumn)grid.Columns[i]).Binding = new Binding(declared[i]);
                if (grid.Columns[i].Header == null)
                    m_columns[grid.Columns[i]] = declared[i];
            }
            string[] added = AddedColumns;
            for (int i = 0; i < added.Length; i++)
            {
                DataGridColumn column;
                Type type = typeof(TRow).GetProperty(added[i]).PropertyType;
                if (type.IsEnum)
                    column = new DataGridComboBoxColumn { ItemsSource = Enum.GetValues(type), SelectedItemBinding = new Binding(added[i]) };
                else if (type == typeof(bool))
                    column = new DataGridCheckBoxColumn { Binding = new Binding(added[i]) };
                else
                    column = new DataGridTextColumn { Binding = new Binding(added[i]) };
                grid.Columns.Insert(i, column);
                m_columns[column] = added[i];
            }
            refreshRows();
            refreshHeaders();
        }

        public void Add()
        {
            if (List == null) return;
            TItem item = createItem(ApplicationServices.getService<IFactoryService>());
            List.Add(item);
            refreshRows();
            foreach (TRow row in m_rows)
                if (row.Item == item) SelectedRow = row;
        }

        public void Remove()
        {
            if (List == null || SelectedRow == null) return;
            List.Remove(SelectedRow.Item);
            refreshRows();
        }

        public void Clear()
        {
            if (List == null) return;
            List.Clear();
            refreshRows();
        }

        /// <summary>
        /// Rows for the list's items: kept (and re-read) while they wrap the same items, built anew
        /// otherwise.
        /// </summary>
        protected void refreshRows()
        {
            INotifyPropertyChangedList<TItem> list = List;
            bool same = list != null && list.Count == m_rows.Count;
            for (int i = 0; same && i < list.Count; i++)
                same = m_rows[i].Item == list[i];
            if (same)
            {
                foreach (TRow row in m_rows)
                    row.Refresh();
            }
            else
            {
                m_rows.Clear();
                if (list != null)
                    foreach (TItem item in list)
                        m_rows.Add(createRow(item));
                if (!m_rows.Contains(SelectedRow))
                    SelectedRow = null;
            }
            m_addCommand.RaiseCanExecuteChanged();
            m_clearCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The headers carry the units; the control sets its own columns' headers on "HeaderLabel".
        /// </summary>
        private void refreshHeaders()
        {
            foreach (KeyValuePair<DataGridColumn, string> column in m_columns)
                column.Key.Header = columnHeader(column.Value);
            firePropertyChangedEvent("HeaderLabel");
        }

        public override void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ModelPropertyChanged(sender, e);
            if (e.PropertyName == "IModel" || isListChange(e.PropertyName))
                refreshRows();
        }

        public override void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            base.OnMeasurementUnitChanged(sender, propertyName, unit);
            refreshRows();
            refreshHeaders();
        }

        protected internal override void OnCultureChanged()
        {
            base.OnCultureChanged();
            refreshHeaders();
        }

        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            refreshRows();
        }
    }

    /// <summary>
    /// A grid row: one item of a position's list, its values as text in the main units (typed text
    /// that is no number is ignored).
    /// </summary>
    public abstract class ItemViewModel<TItem> : ViewModelBase where TItem : class
    {
        protected ItemViewModel(TItem item, InputViewModel owner)
        {
            Item = item;
            Owner = owner;
        }

        public TItem Item { get; private set; }

        protected InputViewModel Owner { get; private set; }

        /// <summary>
        /// Every value is read again.
        /// </summary>
        public void Refresh()
        {
            firePropertyChangedEvent(string.Empty);
        }

        protected static string text<T>(IMeasurementProperty<T> property, MeasurementUnit<T> unit) where T : MeasurementBase, new()
        {
            return property[unit].ToString(CultureInfo.CurrentCulture);
        }

        protected static void parse<T>(IMeasurementProperty<T> property, MeasurementUnit<T> unit, string value) where T : MeasurementBase, new()
        {
            double d;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                property[unit] = d;
        }
    }
}
