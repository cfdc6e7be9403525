/*
 * Attaches routed command handlers to the main window and sends each command on to one of several
 * targets: the data element service, the view controller's drawing canvas, the ribbon's report
 * commands, dialogs or external links. Loading and saving go through a LoadSave helper, and this
 * class supplies LoadFile, SaveFile and DataChanged for that helper. The helper, the view
 * controller and the measurement service are set only once Windows_Loaded runs (initLoadSave can
 * also set the helper), so handlers that use them depend on that order. After loading, property
 * changes of the view controller push the current position's geometry, anchors, bolts and graphic
 * into the canvas. Closing asks whether data may be discarded, stores the design code setting,
 * deactivates plug-ins and tears down the application services. PartList gathers error-free
 * positions from the whole component tree and writes grouped bill-of-material tables to the
 * console.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DrawToolsLib;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using OBDETIA.Windows.Commands;
using OBDETIA.Windows.Controls;
using SellaVia;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Data.WPF.Restoration;
using SellaVia.WPF;
using Microsoft.Win32;
using IViewController = OBDETIA.Contracts.IViewController;

namespace OBDETIA.Windows
{
    /// <summary>
    /// Command vom ApplicationCommandsss auf die window-Methoden werden gebunden
    /// </summary>
    public class MainWindowViewModel : ViewModelBase, ICommand, ILoadSave
    {
        /// <summary>
        /// Window whose command bindings and title this instance manages; the print handlers cast
        /// it to MainWindow to reach the ribbon page, so it must be a MainWindow for them to work.
        /// </summary>
        private Window window;
        /// <summary>
        /// Load/save helper holding the current file name. It stays null until initLoadSave or
        /// Windows_Loaded runs, and every handler that reads FileName or calls Load, Save, SaveAs
        /// or SecurityQuestion needs it set.
        /// </summary>
        private LoadSave m_loadSave = null;
        /// <summary>
        /// Fetched in Windows_Loaded; the design-code branch of the property handler writes the
        /// main units into it and skips the update while it is still null.
        /// </summary>
        private IMeasurementService m_measurementService = null;
        /// <summary>
        /// Registers one CommandBinding per command on the window, so a routed command raised
        /// anywhere inside the window bubbles up to these handlers. Bindings without a CanExecute
        /// handler are always enabled. The title is set last, while m_loadSave is still null, so it
        /// shows the new-file name.
        /// </summary>
        public MainWindowViewModel(Window window) {
            this.window = window;

            CommandBinding cmdNew = new CommandBinding(ApplicationCommands.New, NewCmd_Executed, NewCmd_CanExecute);
            window.CommandBindings.Add(cmdNew);

            CommandBinding cmdOpen = new CommandBinding(ApplicationCommands.Open, OpenCmd_Executed);
            window.CommandBindings.Add(cmdOpen);

            CommandBinding cmdSave = new CommandBinding(ApplicationCommands.Save, SaveCmd_Executed);
            window.CommandBindings.Add(cmdSave);

            CommandBinding cmdSaveAs = new CommandBinding(ApplicationCommands.SaveAs, SaveAsCmd_Executed);
            window.CommandBindings.Add(cmdSaveAs);

            CommandBinding cmdClose = new CommandBinding(ApplicationCommands.Close, CloseCmd_Executed);
            window.CommandBindings.Add(cmdClose);

            CommandBinding cmdPrint = new CommandBinding(ApplicationCommands.Print, PrintCmd_Executed, PrintCmd_CanExecute);
            window.CommandBindings.Add(cmdPrint);

            CommandBinding cmdPrintPreview = new CommandBinding(ApplicationCommands.PrintPreview, PrintPreviewCmd_Executed, PrintCmd_CanExecute);
            window.CommandBindings.Add(cmdPrintPreview);

            CommandBinding cmdUndo = new CommandBinding(ApplicationCommands.Undo, UndoCmd_Executed);
            window.CommandBindings.Add(cmdUndo);

            CommandBinding cmdRedo = new CommandBinding(ApplicationCommands.Redo, RedoCmd_Executed);
            window.CommandBindings.Add(cmdRedo);

            CommandBinding cmdDelete = new CommandBinding(ApplicationCommands.Delete, DeleteCmd_Executed, DeleteCmd_CanExecute);
            window.CommandBindings.Add(cmdDelete);

            CommandBinding cmdAbout = new CommandBinding(CommandProvider.cmdAbout, About_Executed);
            window.CommandBindings.Add(cmdAbout);

            CommandBinding cmdContact = new CommandBinding(CommandProvider.cmdContacts, Contacts_Executed);
            window.CommandBindings.Add(cmdContact);

            CommandBinding cmdHome = new CommandBinding(CommandProvider.cmdDalnonoHome, DalnonoHome_Executed);
            window.CommandBindings.Add(cmdHome);

            CommandBinding cmdRegistration = new CommandBinding(CommandProvider.cmdRegistration, Registration_Executed);
            window.CommandBindings.Add(cmdRegistration);

            CommandBinding cmdNewPos = new CommandBinding(CommandProvider.cmdNewPos, NewPos_Executed);
            window.CommandBindings.Add(cmdNewPos);

            CommandBinding cmdResetPos = new CommandBinding(CommandProvider.cmdResetPos, ResetPos_Executed);
            window.CommandBindings.Add(cmdResetPos);

            CommandBinding cmdBom = new CommandBinding(CommandProvider.cmdBom, Bom_Executed);
            window.CommandBindings.Add(cmdBom);

            CommandBinding cmdTenderText = new CommandBinding(CommandProvider.cmdTenderText, TenderText_Executed);
            window.CommandBindings.Add(cmdTenderText);

            CommandBinding cmdOBDETIAApproval = new CommandBinding(CommandProvider.cmdOBDETIAApproval, ApprovalOBDETIA_Executed);
            window.CommandBindings.Add(cmdOBDETIAApproval);

            CommandBinding cmdProductInfo = new CommandBinding(CommandProvider.cmdProductInfo, ProductInfo_Executed);
            window.CommandBindings.Add(cmdProductInfo);

            CommandBinding cmdHelp = new CommandBinding(ApplicationCommands.Help, Help_Executed);
            window.CommandBindings.Add(cmdHelp);

            SetWindowText();
        }

        /// <summary>
        /// Frage ob die Datei gespeichert werden soll
        /// </summary>
        /// <returns></returns>
        public bool DataChanged() {
            // Reads the Changed flag of the root data element from the data element service;
            // nothing in this class resets it.
            return ApplicationServices.getService<IDataElementService>().Root.Changed;
        }

        /// <summary>
        /// Passes an empty restoration name, so the private overload loads the file named in
        /// m_loadSave.FileName.
        /// </summary>
        public bool LoadFile() {
            return LoadFile(string.Empty);
        }

        /// <summary>
        /// Shared loader for normal opening and crash recovery. It disables the view controller and
        /// detaches its model before the root is loaded, then re-enables and refreshes the
        /// controller. Returns true on success. On any exception it restores the controller, shows
        /// the message and returns false without changing the title.
        /// </summary>
        private bool LoadFile(string restorationFileName) {

            window.Cursor = Cursors.Wait;

            IViewController controller = null;
            IModel model = null;

            try {

                controller = ApplicationServices.getService<IViewController>();
                controller.Enabled = false;

                //abmelden von Model
                model = controller.Model;
                controller.Model = null; // Muss sonst abgemeldet werden 


                // A non-empty restoration file name means crash recovery: the recovered data is
                // loaded and the file name is cleared, so the next save asks for a location
                // instead of overwriting anything, and the title shows "new.obdetia".
                if (restorationFileName.Length > 0) {

                    ApplicationServices.getService<IDataElementService>().Root.LoadRestoration(restorationFileName);
                    m_loadSave.FileName = string.Empty;
                } else 

                ApplicationServices.getService<IDataElementService>().Root.Load(m_loadSave.FileName);
                
                
                // If loading did not assign a new model to the controller, the detached one is put
                // back, so the controller does not stay without a model.
                if (controller.Model == null)
                   controller.Model = model;

                controller.Enabled = true;
                controller.Refresh();

                // Results are shown only when the loaded selection is a position, the calculation
                // service exists and its last run reports success.
                if (ApplicationServices.getService<IDataElementService>().Root.SelectedElement is IPosition) {

                    ICalculationService service = ApplicationServices.getService<ICalculationService>();
                    if (service != null && service.IsSuccessful) {
                        service.ShowResults();
                    }
                }

                SetWindowText();
                window.Cursor = Cursors.Arrow;
                return true;
            } catch (Exception e) {
                // The controller is still null if fetching it threw; otherwise it gets its model
                // back and is re-enabled, but not refreshed.
                if (controller != null) {
                    if (controller.Model == null)
                        controller.Model = model;
                    controller.Enabled = true;
                }
                MessageBox.Show(e.Message);
                window.Cursor = Cursors.Arrow;
                return false;
            }
        }

        /// <summary>
        /// Writes the root to the file name held by m_loadSave and refreshes the title so the name
        /// shows. Errors surface as a message box and a false result, and the title is left
        /// unchanged.
        /// </summary>
        public bool SaveFile() {
            window.Cursor = Cursors.Wait;

            try {
                ApplicationServices.getService<IDataElementService>().Root.Save(m_loadSave.FileName);
                SetWindowText();
                window.Cursor = Cursors.Arrow;
                return true;
            } catch (Exception e) {
                MessageBox.Show(e.Message);
                window.Cursor = Cursors.Arrow;
                return false;
            }
        }

        public void OnCleared(object sender, EventArgs e) {
        }


        #region ICommand Members

        /// <summary>
        /// As an ICommand this object is always executable and Execute does nothing; the actual
        /// work runs through the routed command bindings.
        /// </summary>
        public bool CanExecute(object parameter) {
            return true;
        }

        /// <summary>
        /// Raises CanExecuteChanged only when at least one handler is attached.
        /// </summary>
        private void fireCanExecuteChanged() {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter) {
        }

        #endregion

        #region Neue Datei erstellen

        private void NewCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void NewCmd_Executed(object sender, ExecutedRoutedEventArgs e) {

            // When SecurityQuestion returns false nothing is cleared. Otherwise the data root is
            // cleared first, then the file name and title, then the view controller.
            if (m_loadSave.SecurityQuestion()) {
                // DataElement-Service cleared sich
                ApplicationServices.getService<IDataElementService>().Root.Clear();
                // An empty file name makes the title fall back to "new.obdetia".
                m_loadSave.FileName = "";
                SetWindowText();

                ApplicationServices.getService<IViewController>().Clear();
            }
        }

        #endregion

        #region Datei öffnen

        /// <summary>
        /// Opening is handled entirely by the LoadSave helper.
        /// </summary>
        private void OpenCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            m_loadSave.Load();
        }
        #endregion

        #region Datei schließen

        /// <summary>
        /// The binding is attached to the window, so sender is that window.
        /// </summary>
        private void CloseCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            Window win = sender as Window;
            win.Close();
        }
        #endregion

        #region Datei speichern

        /// <summary>
        /// Save and Save As both delegate to the LoadSave helper.
        /// </summary>
        private void SaveCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            m_loadSave.Save();
        }
        #endregion

        #region Datei speichern unter

        private void SaveAsCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            m_loadSave.SaveAs();
        }
        #endregion

        #region Undo
        /// <summary>
        /// Undo, redo and delete act on the drawing canvas of ViewController, which is only
        /// assigned in Windows_Loaded.
        /// </summary>
        private void UndoCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            ViewController.drawingCanvas.Undo();
        }
        #endregion

        #region Redo
        private void RedoCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            ViewController.drawingCanvas.Redo();
        }
        #endregion

        #region print
        /// <summary>
        /// Print and print preview are the current position's report, as the ribbon's report
        /// commands run it.
        /// </summary>
        private void PrintCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            ((MainWindow)window).ribbonpage.ViewModel.cmdPrintReport.Execute(e.Parameter);
        }
        #endregion

        /// <summary>
        /// Preview runs the ribbon's preview report command but shares PrintCmd_CanExecute, so it
        /// is enabled exactly when the print report command is.
        /// </summary>
        private void PrintPreviewCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            ((MainWindow)window).ribbonpage.ViewModel.cmdPreviewReport.Execute(e.Parameter);
        }

        /// <summary>
        /// Enablement is decided by the ribbon's print report command, which receives the same
        /// command parameter.
        /// </summary>
        private void PrintCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ((MainWindow)window).ribbonpage.ViewModel.cmdPrintReport.CanExecute(e.Parameter);
        }

        #region Löschen
        private void DeleteCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            ViewController.drawingCanvas.DeleteSelection();
        }
        #endregion

        /// <summary>
        /// Delete is enabled only while the canvas has at least one selected item.
        /// </summary>
        private void DeleteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ViewController.drawingCanvas.SelectionCount > 0;
        }

        #region Info
        private void About_Executed(object sender, ExecutedRoutedEventArgs e) {
            AboutWindow about = new AboutWindow();
            about.ShowDialog();
        }
        #endregion

        #region New Position Cmd

        /// <summary>
        /// Uses the current position's name for the new position. If the current component already
        /// holds an element with that name, only a notice appears and nothing is created.
        /// </summary>
        private void NewPos_Executed(object sender, ExecutedRoutedEventArgs e) {

            string iName = this.Position.Name;
            bool ifExist = ApplicationServices.getService<IDataElementService>().Root.CurrentComponentContains(iName) != null;
            if (ifExist)
                MessageBox.Show("Position exist already. Please change the name of new position", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk); else {
                ApplicationServices.getService<IViewController>().CreateNewPos(iName);
            }
        }

        #endregion

        #region Reset Position Cmd

        /// <summary>
        /// Resetting is left entirely to the view controller.
        /// </summary>
        private void ResetPos_Executed(object sender, ExecutedRoutedEventArgs e) {

            ApplicationServices.getService<IViewController>().ResetPos();

        }

        #endregion

        #region Stückliste Cmd

        /// <summary>
        /// Switches the shared apply command to silent and applies the current position before the
        /// parts list dialog opens; the silence flag is not switched back here.
        /// </summary>
        private void Bom_Executed(object sender, ExecutedRoutedEventArgs e) {
            ((PositionApplyCommand)CommandProvider.cmdApply).setSilence(true);
            CommandProvider.cmdApply.Execute(this.Position);

            BOMWindow bomWindow = new BOMWindow();
            bomWindow.ShowDialog();
        }

        #endregion

        #region kontakt

        private void Contacts_Executed(object sender, ExecutedRoutedEventArgs e) {
            SellaVia.Contact.DalnonoContact.Show();
        }

        #endregion

        #region homepage

        /// <summary>
        /// The address is wrapped in a Run inside a Hyperlink and read back from its first inline,
        /// so Process.Start receives the same text and hands it to the shell.
        /// </summary>
        private void DalnonoHome_Executed(object sender, ExecutedRoutedEventArgs e) {
            System.Windows.Documents.Run home = new System.Windows.Documents.Run("www.vendor.example");
            Hyperlink myLink = new Hyperlink(home);
            Process.Start(((Run)myLink.Inlines.FirstInline).Text);
        }

        #endregion

        #region Registration

        /// <summary>
        /// Shows the registration page as a modal dialog.
        /// </summary>
        private void Registration_Executed(object sender, ExecutedRoutedEventArgs e) {
            RegistrationPage Page = new RegistrationPage();
            Page.ShowDialog();
        }

        #endregion

        #region tender text

        /// <summary>
        /// Opens the tender text catalogue address the same way the home page handler does.
        /// </summary>
        private void TenderText_Executed(object sender, ExecutedRoutedEventArgs e) {
            System.Windows.Documents.Run obdetia_tendertext_de = new System.Windows.Documents.Run("www.ausschreiben.de/catalog/vendor_befestigungssysteme_12_2022");
            Hyperlink obdetia_tendertext_de_link = new Hyperlink(obdetia_tendertext_de);
            Process.Start(((Run)obdetia_tendertext_de_link.Inlines.FirstInline).Text);
        }

        #endregion

        #region obdetia product information

        /// <summary>
        /// Picks the product information address by the exact name of the current thread culture.
        /// de-DE, en-GB and fr-FR are matched by name; any other name, such as de-AT, falls to the
        /// default, which is the same address as en-GB.
        /// </summary>
        private void ProductInfo_Executed(object sender, ExecutedRoutedEventArgs e) {

            string pi_de = @"www.vendor.example/en_DE/";
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;


            switch (ci.Name) {
                case "de-DE":
                    pi_de = "www.vendor.example/de_DE/produktbereiche/fassaden/vorgehaengte-betonfassade/fassadenplattenanker";
                    break;

                case "en-GB":
                    pi_de = "www.vendor.example/en_DE/product-ranges/facades/suspended-concrete-facade/precast-panel-anchors#productinformations";
                    break;

                case "fr-FR":
                    pi_de = "www.vendor.example/fr_FR/produits/facades/facade-suspendue-en-beton/fixations-de-panneaux-de-facade#information-produit";
                    break;

                default:
                    pi_de = "www.vendor.example/en_DE/product-ranges/facades/suspended-concrete-facade/precast-panel-anchors#productinformations";
                    break;
            }

            System.Windows.Documents.Run product_text_de = new System.Windows.Documents.Run(pi_de);
            Hyperlink product_text_de_link = new Hyperlink(product_text_de);
            Process.Start(((Run)product_text_de_link.Inlines.FirstInline).Text);

        }

        #endregion

        #region OBDETIA Anleitung

        /// <summary>
        /// Starts the manual file from the path property below with its associated program.
        /// </summary>
        private void Help_Executed(object sender, ExecutedRoutedEventArgs e) {
            Process.Start(OBDETIAPdfSource);
        }

        /// <summary>
        /// Builds the manual path from the entry assembly's folder plus a Help subfolder. Only
        /// fr-FR selects the French file; de-DE, en-GB and every other culture get the German file.
        /// For example, a program folder P yields P\Help\ followed by the German file name.
        /// </summary>
        public string OBDETIAPdfSource {
            get {
                string dir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;


                switch (ci.Name) {
                    case "de-DE":
                        dir += @"\Help\Z_OBDETIA_DE.pdf";
                        break;

                    case "en-GB":
                        dir += @"\Help\Z_OBDETIA_DE.pdf";
                        break;

                    case "fr-FR":
                        dir += @"\Help\Z_OBDETIA_FR.pdf";
                        break;

                    default:
                        dir += @"\Help\Z_OBDETIA_DE.pdf";
                        break;
                }
                return dir;
            }
        }

        /// <summary>
        /// Uses the same culture switch and addresses as ProductInfo_Executed and opens the result
        /// the same way.
        /// </summary>
        private void ApprovalOBDETIA_Executed(object sender, ExecutedRoutedEventArgs e) {

            string pi_de = @"www.vendor.example/en_DE/product-ranges/facades/suspended-concrete-facade/precast-panel-anchors#productinformations";
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;


            switch (ci.Name) {
                case "de-DE":
                    pi_de = "www.vendor.example/de_DE/produktbereiche/fassaden/vorgehaengte-betonfassade/fassadenplattenanker";
                    break;

                case "en-GB":
                    pi_de = "www.vendor.example/en_DE/product-ranges/facades/suspended-concrete-facade/precast-panel-anchors#productinformations";
                    break;

                case "fr-FR":
                    pi_de = "www.vendor.example/fr_FR/produits/facades/facade-suspendue-en-beton/fixations-de-panneaux-de-facade#information-produit";
                    break;

                default:
                    pi_de = "www.vendor.example/en_DE/product-ranges/facades/suspended-concrete-facade/precast-panel-anchors#productinformations";
                    break;
            }

            System.Windows.Documents.Run product_text_de = new System.Windows.Documents.Run(pi_de);
            Hyperlink product_text_de_link = new Hyperlink(product_text_de);
            Process.Start(((Run)product_text_de_link.Inlines.FirstInline).Text);

        }

        #endregion

        #region RecentFils
        /// <summary>
        /// Creates the helper with a recent file list and the filter for the application's file
        /// extension. Windows_Loaded later assigns a new helper without a recent file list, so
        /// whichever of the two runs last is the one in use.
        /// </summary>
        public void initLoadSave(WPFRecentFileList recentfilelist) {
            m_loadSave = new LoadSave(this, recentfilelist);
            m_loadSave.Filter = "OBDETIA (*.obdetia)|*.obdetia";
        }
        #endregion

        /// <summary>
        /// Startup after the window has loaded. It fetches services, builds the load/save helper
        /// and applies the stored design code while the controller is disabled. It then subscribes
        /// to controller property changes, refreshes, and opens either a crash-recovery file or a
        /// file named on the command line. The subscription happens before any loading, so property
        /// changes raised during that load reach ViewController_PropertyChanged.
        /// </summary>
        public void Windows_Loaded(object sender, RoutedEventArgs e) {

            ViewController = ApplicationServices.getService<IViewController>();
            m_measurementService = ApplicationServices.getService<IMeasurementService>();
            ((IController)ViewController).Enabled = false;

            MainWindow win = window as MainWindow;

            m_loadSave = new LoadSave(this, null);
            m_loadSave.Filter = "OBDETIA (*.obdetia)|*.obdetia";

            SetWindowText();

            // If the controller's model is not a position, the cast gives null and loadSettings
            // does nothing.
            loadSettings(ViewController.Model as IPosition);

            ((IController)ViewController).Enabled = true;

            ViewController.PropertyChanged += new PropertyChangedEventHandler(ViewController_PropertyChanged);
            ViewController.Refresh();

            // Wiederherstellen nachdem Crash
            FileInfo fi = new Restoration().GetRestorationFileInfo(ApplicationServices.getService<IDataElementService>().Root.RestorationFiles);

            // A restoration file takes precedence; the command line is only examined when no
            // recovery data exists.
            if (fi != null) {
                LoadFile(fi.FullName);
            } else {
                // GetUpperBound(0) > 0 means at least two entries. Index 0 is the program path, so
                // cmdLine[1] is the first argument, and it is opened only if a file of that name
                // exists.
                if (Environment.GetCommandLineArgs().GetUpperBound(0) > 0) {
                    string[] cmdLine = Environment.GetCommandLineArgs();
                    if (File.Exists(cmdLine[1])) {
                        m_loadSave.Load(cmdLine[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the drawing canvas in step with the current position. A new model copies slab
        /// size, anchor and bolt labels and points, the stored graphic and an XML snapshot of the
        /// position. Panel size changes only resize and redraw. A design code change switches the
        /// main length and point load units. Other property names are ignored.
        /// </summary>
        private void ViewController_PropertyChanged(object sender, PropertyChangedEventArgs e) {

            switch (e.PropertyName) {
                case "IModel":
                    try {
                        if (ViewController != null && ViewController.drawingCanvas != null) {

                            SetSlabSize();
                            // All lengths are read through MeasurementService.MainLinearUnit, so
                            // the canvas gets numbers in the current main length unit.
                            ViewController.drawingCanvas.Hx1 = this.Position.FPAnchorL.hx[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.Hx2 = this.Position.FPAnchorR.hx[MeasurementService.MainLinearUnit];
                            // The first eight characters of the anchor type name ("OBDETIA_") are cut
                            // off for the label, so every type name must be at least eight characters
                            // long or Substring throws.
                            ViewController.drawingCanvas.AnchorVL = this.Position.FPAnchorL.OBDETIA_type.ToString().Substring(8);
                            ViewController.drawingCanvas.AnchorVR = this.Position.FPAnchorR.OBDETIA_type.ToString().Substring(8);
                            ViewController.drawingCanvas.AnchorHL = this.Position.SpacerBoltBL.Kat.ToString();
                            ViewController.drawingCanvas.AnchorHR = this.Position.SpacerBoltBR.Kat.ToString();

                            // Point is a struct, so each canvas assignment stores a copy and p can
                            // be reused. The left and right anchors go to PtL1/PtR1, the top bolts
                            // to PtL2/PtR2 and the bottom bolts to PtL3/PtR3.
                            Point p = new Point();
                            p.X = this.Position.FPAnchorL.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.FPAnchorL.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtL1 = p;

                            p.X = this.Position.FPAnchorR.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.FPAnchorR.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtR1 = p;

                            p.X = this.Position.SpacerBoltTL.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.SpacerBoltTL.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtL2 = p;

                            p.X = this.Position.SpacerBoltTR.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.SpacerBoltTR.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtR2 = p;

                            p.X = this.Position.SpacerBoltBL.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.SpacerBoltBL.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtL3 = p;

                            p.X = this.Position.SpacerBoltBR.x[MeasurementService.MainLinearUnit];
                            p.Y = this.Position.SpacerBoltBR.y[MeasurementService.MainLinearUnit];
                            ViewController.drawingCanvas.PtR3 = p;


                            // Loads the position's stored graphic string into the canvas after the
                            // sizes, labels and points have been set.
                            ViewController.drawingCanvas.LoadFromString(this.Position.Graphic.GraphicString);

                            // The position values are wrapped in one OBDETIA_CALCULATION root element
                            // so the canvas gets a single XML document.
                            StringBuilder sb = new StringBuilder();
                            sb.Append("<OBDETIA_CALCULATION>");
                            sb.Append(((IDataXMLValues)this.Position).GetXMLValues());
                            sb.Append("</OBDETIA_CALCULATION>");

                            ViewController.drawingCanvas.PositionStr = sb.ToString();
                        }

                    } catch (DrawingCanvasException) {
                        // A canvas error ends the update silently; any canvas property after the
                        // failing call keeps its previous value.
                        return;
                    }
                    break;

                // These four names are the slab width, height, thickness and cavity values that
                // SetSlabSize copies.
                case "Geometry.sb_l":
                case "Geometry.sb_h":
                case "Geometry.sb_f":
                case "Geometry.sb_b":
                    // The canvas follows a changed panel size.
                    if (ViewController != null && ViewController.drawingCanvas != null) {
                        SetSlabSize();
                        ViewController.drawingCanvas.RefreshLoadedGraphics();
                    }
                    break;

                case "Common.DesignCode":
                    //getMeasurementService - DesignCode-Service hat mit UOM korespondiert - Wird vom DesignCodeService bereichted
                    if (m_measurementService != null && ViewController != null) {
                        // Looks up the design code of the controller's model in the design code
                        // service and copies that code's main length and point load units into the
                        // measurement service.
                        IDesignCode dc = ApplicationServices.getService<IDesignCodeService>()[((IPosition)((ViewController as IController).Model)).Common.DesignCode];
                        m_measurementService.MainLinearUnit = dc.MainLinearUnit;
                        m_measurementService.MainPointloadUnit = dc.MainPointloadUnit;
                    }
                    break;
                // Unknown property names return without touching the canvas.
                default:
                    return;
            }
        }

        /// <summary>
        /// Copies the width, height, thickness and cavity from the position's geometry, in the main
        /// linear unit, into the canvas; both callers check that the canvas exists first.
        /// </summary>
        private void SetSlabSize() {
            ViewController.drawingCanvas.SlabWidth = this.Position.Geometry.sb_l[MeasurementService.MainLinearUnit];
            ViewController.drawingCanvas.SlabHeight = this.Position.Geometry.sb_h[MeasurementService.MainLinearUnit];
            ViewController.drawingCanvas.SlabThick = this.Position.Geometry.sb_f[MeasurementService.MainLinearUnit];
            ViewController.drawingCanvas.Cavity = this.Position.Geometry.sb_b[MeasurementService.MainLinearUnit];
        }

        #region Beim Window schliessen

        /// <summary>
        /// Closing is cancelled when SecurityQuestion returns false. Otherwise the design code is
        /// stored while the services still exist and each plug-in is deactivated. Only then are the
        /// application services destroyed, after which the helper's settings and the global
        /// settings are saved.
        /// </summary>
        public void Window_Closing(object sender, CancelEventArgs e) {
            e.Cancel = !m_loadSave.SecurityQuestion();
            if (!e.Cancel) {

                saveSettings((ApplicationServices.getService<IViewController>() as IController).Model as IPosition);

                IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();
                // Deactivation is skipped when there is no plug-in service, no list or an empty
                // list.
                if (plugInService != null && plugInService.List != null && plugInService.List.Count > 0) {
                    for (int i = 0; i < plugInService.List.Count; i++) {
                        plugInService.List[i].PlugIn.DeActivate();
                    }
                }

                ApplicationServices.Destroy();
                m_loadSave.SaveSettings();
                SellaVia.Setting.Save();
            }
        }

        #endregion

        #region Window Title
        /// <summary>
        /// Built from a fixed prefix, the entry assembly's description attribute and the file name.
        /// If FileName points at an existing wall.obdetia, the title ends in " - wall.obdetia". An
        /// empty name or a null helper gives the new-file name. A name whose file no longer exists
        /// leaves the title ending in " - ". The entry assembly must carry an
        /// AssemblyDescriptionAttribute, or indexing [0] throws.
        /// </summary>
        public string TitleText {
            get {
                string exeVersion = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                string titletext = "OBDETIA " + exeVersion + " - ";
                if (m_loadSave != null && m_loadSave.FileName.Length > 0) {
                    FileInfo fi = new FileInfo(m_loadSave.FileName);
                    if (fi.Exists) titletext += fi.Name;
                } else titletext += "new.obdetia";

                return titletext;
            }
        }

        private void SetWindowText() {
            window.Title = TitleText;
        }
        #endregion

        #region Setting
        /// <summary>
        /// Stores the design code's enum name under Position/Common/DesignCode; with no position
        /// nothing is written.
        /// </summary>
        private void saveSettings(IPosition position) {
            if (position != null)
                SellaVia.Setting.SetValue<string>("Position", "Common", "DesignCode", position.Common.DesignCode.ToString());
        }

        /// <summary>
        /// Reads the stored name, using the current design code as the default, and parses it back
        /// to EDesignCode. A stored name that does not parse sets the enum's zero value.
        /// </summary>
        private void loadSettings(IPosition position) {
            if (position != null) {
                try {
                    position.Common.DesignCode = (EDesignCode)Enum.Parse(typeof(EDesignCode), SellaVia.Setting.GetValue<string>("Position", "Common", "DesignCode", position.Common.DesignCode.ToString()));
                } catch (Exception) {
                    position.Common.DesignCode = default(EDesignCode);
                }
            }
        }
        #endregion

        #region Page Setup

        private void PageSettingsCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
        }

        #endregion

        #region Options

        private void Options_Executed(object sender, ExecutedRoutedEventArgs e) {
        }

        #endregion

        #region Plug-Ins manager

        private void PlusOptions_Executed(object sender, ExecutedRoutedEventArgs e) {
        }

        private void PlusOptions_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
        }

        #endregion

        #region UpdateCheck

        /// <summary>
        /// Passes the entry assembly's version to the update dialog, which is shown modally.
        /// </summary>
        private void UpdateCheckcmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            //Check für Update
            Assembly assembly = Assembly.GetEntryAssembly();
            Version v = assembly.GetName().Version;

            SellaVia.Update.WpfDialog.UpdateWindow updatewindow = new SellaVia.Update.WpfDialog.UpdateWindow();
            updatewindow.ShowDialog(v);
        }
        #endregion




        #region ComponentList(Stückliste)

        /// <summary>
        /// Printet die Stückliste
        /// </summary>
        public void PartList() {
            // Computes the bill-of-material tables and writes them to the console; any exception
            // along the way ends the run with a message box.
            try {
                List<IPosition> plist = new List<IPosition>();

                // The loop below inserts into this cloned collection rather than into the root
                // component's list.
                StructureCollection sc = ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.Clone();

                //Alle Positionen aus allen Bauteilen sammeln
                for (int i = 0; i < sc.Count; i++) {
                    // Because sc.Count is read on each turn, children inserted right after a
                    // component are visited next, so nested components are expanded at any depth.
                    // Example: [A, C1], where C1 holds [B, C2] and C2 holds [D], becomes [A, C1,
                    // B, C2, D].
                    if (sc[i] is IPosition) {
                        IPosition pos = sc[i] as IPosition;

                        //Nur positionen ohne Fehlerverluste
                        if (pos != null) {
                            // Counts error-type validation messages; a position with any error is
                            // left out of the list.
                            int count = 0;
                            //alle Messages werden untersucht
                            for (int j = 0; j < pos.Results.MessageList.Count; j++) {
                                if (pos.Results.MessageList[j].Type == EValidationMessageType.Error) ++count;
                            }

                            //nur eine Position die keine Fehler hat, darf in die Strückliste aufgenommen werden
                            if (count == 0)
                                plist.Add(pos);
                        }

                    } else if (sc[i] is StructureComponent) {
                        StructureComponent comp = sc[i] as StructureComponent;

                        StructureCollection innerList = comp.List;

                        // j starts at 1 so the children land directly after their component, in
                        // their original order.
                        int j = 1;
                        foreach (StructureElement stel in innerList) {
                            sc.Insert(i + j, stel);
                            j++;
                        }
                    }
                }


                #region Hakenanker pro Positionen

                StringBuilder sb = new StringBuilder();

                // Only positions whose left and right anchors both have Alpha above zero are
                // included. Each entry carries the position's count, one anchor and the position
                // name: anchorinfos takes the left anchor, anchorinfos2 the right.
                var anchorinfos = from pos in plist
                                  where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                                  select new {
                                      Menge = pos.Common.Count,
                                      Anker = pos.FPAnchorL,
                                      Pos = pos.Name
                                  };


                var anchorinfos2 = from pos in plist
                                   where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                                   select new {
                                       Menge = pos.Common.Count,
                                       Anker = pos.FPAnchorR,
                                       Pos = pos.Name
                                   };


                
                // Repeats each anchor by its position count; a position with count 3 adds its left
                // anchor three times and its right anchor three times.
                List<IFPAnchor> lanc = new List<IFPAnchor>();

                foreach (var a in anchorinfos) {
                    for (int i = 0; i < a.Menge; i++) {
                        lanc.Add(a.Anker);
                    }
                }

                foreach (var a in anchorinfos2) {
                    for (int i = 0; i < a.Menge; i++) {
                        lanc.Add(a.Anker);
                    }
                }

                // Groups the repeated anchors by name, so the group size is the total for that
                // anchor name; order number and ebug come from the group's first item. With count
                // 3 and both anchors sharing one name, that name shows 6.
                var q = from obdetia in lanc
                        group obdetia by obdetia.Name into parts
                        select new {
                            Bez = parts.Key,
                            Parts = parts
                        };

                Console.WriteLine("OBDETIA-Anker:");
                Console.WriteLine("Name\tOrderNo.\tMenge\tBügel");
                foreach (var item in q) {
                    Console.WriteLine("{0}\t{1}\t{2}\t{3}", item.Bez, item.Parts.First().orderNo, item.Parts.Count(), item.Parts.First().ebug);
                }

                // Union drops entries that are equal in all three properties. Anonymous types
                // compare by value, so a left and a right entry merge only when their anchors are
                // equal by Equals and count and position name also match.
                var qa = anchorinfos.Union(anchorinfos2);

                // Groups by anchor name, then within each group by position name; PosMenge is how
                // many union entries a position has under that anchor name.
                var qag = from obdetia in qa
                          group obdetia by obdetia.Anker.Name into parts
                          select new {
                              Bez = parts.Key,
                              Parts = parts,
                              Menge = parts.Count(),
                              posGrp = from posparts in parts
                                       group posparts by posparts.Pos into posparts
                                       select new {
                                           PosMenge = posparts.Count(),
                                           PosParts = posparts
                                       }        
                          };

                Console.WriteLine("Name\tOrderNo.");
                foreach (var item in qag) {
                    Console.WriteLine("{0}\t{1}", item.Bez, item.Parts.First().Anker.orderNo);
                    int total = 0;
                    Console.WriteLine("Menge pro Position:");
                    foreach (var posgrp in item.posGrp) {
                        // Per position the quantity is its count times PosMenge. Count 3 with two
                        // unequal anchors of one name gives 3 × 2 = 6, and total adds these over
                        // all positions.
                        Console.WriteLine("Pos {0}: {1}", posgrp.PosParts.First().Pos, posgrp.PosParts.First().Menge * posgrp.PosMenge);
                        total += posgrp.PosParts.First().Menge * posgrp.PosMenge;
                    }

                    Console.WriteLine("Total Menge:{0}", total);
                }

                #endregion

                #region Verankerung pro Position

                // The same Alpha filter applies to the bolts. There is one query per bolt (top
                // left, top right, bottom left, bottom right), and each bolt is repeated by its
                // position's count into lspb.
                var spbinfos = from pos in plist
                               where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                               select new {
                                   Menge = pos.Common.Count,
                                   Anker = pos.SpacerBoltTL
                               };


                var spbinfos2 = from pos in plist
                                where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                                select new {
                                    Menge = pos.Common.Count,
                                    Anker = pos.SpacerBoltTR
                                };

                var spbinfos3 = from pos in plist
                                where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                                select new {
                                    Menge = pos.Common.Count,
                                    Anker = pos.SpacerBoltBL
                                };

                var spbinfos4 = from pos in plist
                                where pos.FPAnchorL.Alpha > 0.0 && pos.FPAnchorR.Alpha > 0.0
                                select new {
                                    Menge = pos.Common.Count,
                                    Anker = pos.SpacerBoltBR
                                };

                List<ISpacerBolt> lspb = new List<ISpacerBolt>();

                foreach (var a in spbinfos) {
                    for (int i = 0; i < a.Menge; i++) {
                        lspb.Add(a.Anker);
                    }
                }

                foreach (var a in spbinfos2) {
                    for (int i = 0; i < a.Menge; i++) {
                        lspb.Add(a.Anker);
                    }
                }

                foreach (var a in spbinfos3) {
                    for (int i = 0; i < a.Menge; i++) {
                        lspb.Add(a.Anker);
                    }
                }

                foreach (var a in spbinfos4) {
                    for (int i = 0; i < a.Menge; i++) {
                        lspb.Add(a.Anker);
                    }
                }

                // Groups the bolts by name in name order; the quantity is the group size and the
                // order number comes from the first bolt.
                var qspb = from spb in lspb
                         orderby spb.Name
                         group spb by spb.Name into parts
                         select new {
                             Bez = parts.Key,
                             Menge = parts.Count(),
                             Parts = parts
                         };

                Console.WriteLine("Horizontalverankerung und Verstiftung:");
                Console.WriteLine("Name\tOrderNo.\tMenge");
                foreach (var item in qspb) {
                    Console.WriteLine("{0}\t{1}\t{2}", item.Bez, item.Parts.First().orderNo, item.Menge);
                }


                // Counts bolts per LD value, skipping empty strings.
                var qspbf = from spb in lspb
                            where spb.LD != ""
                            orderby spb.LD
                            group spb by spb.LD into g
                            select new {
                                Bez = g.Key,
                                Menge = g.Count()
                            };

                Console.WriteLine("Sogsicherungen:");
                Console.WriteLine("Name\tMenge");
                foreach (var item in qspbf) {
                    Console.WriteLine("{0}\t{1}", item.Bez, item.Menge);
                }

                // The bolts' Fix1 values and the anchors' fixingThread values are each filtered
                // for empty strings, then materialised into one list and counted per name. A name
                // that appears in both sources adds both counts.
                var qspbfix1 = from spb in lspb
                             where (spb.Fix1 != "")
                             orderby spb.Fix1
                             select spb.Fix1;

                var qspbfix2 = from obdetia in lanc
                          where obdetia.fixingThread != ""
                          orderby obdetia.fixingThread
                          select obdetia.fixingThread;
                var qspbfix = qspbfix1.ToList();
                qspbfix.AddRange(qspbfix2.ToList());

                var qspbfix3 = from fix2 in qspbfix
                               orderby fix2
                               group fix2 by fix2 into g
                               select new {
                                   Bez = g.Key,
                                   Menge = g.Count()
                               };

                Console.WriteLine("Befestigung am Rohbau:");
                Console.WriteLine("Name\tMenge");
                foreach (var item in qspbfix3) {
                    Console.WriteLine("{0}\t{1}", item.Bez, item.Menge);
                }

                // Counts only the bolts' Fix1 values, without the anchors' threads.
                var qspb2 = from spb in lspb
                             where (spb.Fix1 != "")
                             orderby spb.Fix1
                             group spb by spb.Fix1 into g
                             select new {
                                 Bez = g.Key,
                                 Menge = g.Count()
                             };

                Console.WriteLine("Befestigung am Platte:");
                Console.WriteLine("Name\tMenge");
                foreach (var item in qspb2) {
                    Console.WriteLine("{0}\t{1}", item.Bez, item.Menge);
                }


                #endregion


            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }






        #endregion
    }
}
