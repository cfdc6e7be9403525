/*
 * Hosts a ProjectExplorer inside MainGrid, built from the root StructureData of the data element
 * service that ApplicationServices returns. The constructor loads the XAML first, so MainGrid
 * exists, and then tries to build the explorer. If no service or no root is available, nothing is
 * added and the page stays empty. Any explorer that is created receives the shared culture-change
 * command from CommandProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Data;
using SellaVia.Data.WPF;
using OBDETIA.Windows.Commands;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaktionslogik für ProjectExplorerPage.xaml
    /// </summary>
    public partial class ProjectExplorerPage : UserControl
    {
        #region constructor
        public ProjectExplorerPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it adds the explorer to MainGrid.
            tryCreateProjectExplorer();
        }
        #endregion

        #region private methods
        private ProjectExplorer m_projectExplorer = null;
        private void tryCreateProjectExplorer()
        {
            // Takes an earlier explorer out of the grid so a rebuild does not show two of them.
            if (m_projectExplorer != null)
                if (MainGrid.Children.Contains(m_projectExplorer))
                    MainGrid.Children.Remove(m_projectExplorer);
            IDataElementService _dataService = ApplicationServices.getService<IDataElementService>();
            if (_dataService != null)
            {
                StructureData _currentStructure = _dataService.Root;
                if (_currentStructure != null)
                {
                    m_projectExplorer = new ProjectExplorer(_currentStructure);
                    MainGrid.Children.Add(m_projectExplorer);
                }
            }
            if (m_projectExplorer != null)
                m_projectExplorer.LanguageChangeCommand = CommandProvider.cmdCultureChange;
        }
        #endregion
    }
}
