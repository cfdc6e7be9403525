using System.Reflection;
using System.Text;
using System.Windows;

namespace SellaVia.Contact
{
    /// <summary>
    /// The program's contact information.
    /// </summary>
    public static class DalnonoContact
    {
        /// <summary>
        /// Shows the product, company and copyright the program states about itself.
        /// </summary>
        public static void Show()
        {
            // GetEntryAssembly is null when no managed entry point exists, and then the assembly
            // holding this class is read instead.
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            StringBuilder text = new StringBuilder();
            AssemblyProductAttribute product = program.GetCustomAttribute<AssemblyProductAttribute>();
            AssemblyCompanyAttribute company = program.GetCustomAttribute<AssemblyCompanyAttribute>();
            AssemblyCopyrightAttribute copyright = program.GetCustomAttribute<AssemblyCopyrightAttribute>();
            text.AppendLine(product != null && product.Product.Length > 0 ? product.Product : program.GetName().Name);
            if (company != null && company.Company.Length > 0)
                text.AppendLine(company.Company);
            if (copyright != null && copyright.Copyright.Length > 0)
                text.AppendLine(copyright.Copyright);
            // TrimEnd drops the line break left by the last AppendLine.
            MessageBox.Show(text.ToString().TrimEnd(), "Contact", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
