/*
 * Shows the project's positions through a BomViewModel, which is the DataContext. The Export and
 * Print buttons both take the view model's bill-of-material rows: Export writes them to a CSV file
 * the user picks, and Print renders them as a FlowDocument and prints it. BOMTitle serves as the
 * default file name and as the print job name.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Microsoft.Win32;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows
{
    /// <summary>
    /// The bill of materials: the positions of the project with check boxes (<see cref="BomViewModel"/>); the
    /// material list of the ticked ones is exported as CSV or printed as the report's parts list.
    /// </summary>
    public partial class BOMWindow : Window
    {
        private readonly BomViewModel m_viewModel = new BomViewModel();

        public BOMWindow()
        {
            InitializeComponent();
            DataContext = m_viewModel;
        }

        private void Export_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = m_viewModel.BOMTitle };
            if (dialog.ShowDialog(this) != true)
                return;
            // Each row becomes one line of five fields joined by semicolons, in this order:
            // category, component, product, order number, quantity.
            File.WriteAllLines(dialog.FileName, m_viewModel.GetBillOfMaterialData()
                .Select(row => string.Join(";", row.Categorie, row.Component, row.Product, row.OrderNo, row.Quantity)));
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() != true)
                return;
            // The generator gets the view model's Position before it renders the material list.
            ReportGenerator report = new ReportGenerator { Pos2Report = m_viewModel.Position };
            // The generator's text is wrapped in a FlowDocument root with the WPF presentation
            // namespace so XamlReader can parse it, so that text must be valid FlowDocument
            // content.
            FlowDocument document = (FlowDocument)XamlReader.Parse(
                "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">"
                + report.getMaterialListText(m_viewModel.GetBillOfMaterialData()) + "</FlowDocument>");
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, m_viewModel.BOMTitle);
        }
    }
}
