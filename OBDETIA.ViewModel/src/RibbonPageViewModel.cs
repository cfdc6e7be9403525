/*
 * Backs the ribbon and backstage views. It supplies localized labels, tooltips, flag and language
 * lists, version text and four report commands for binding. The constructor fills the country list
 * from the installed languages and builds the commands. OnLoaded then attaches to the view
 * controller and calculation service, picks the flag from the thread culture and may start an
 * update check. Report commands are enabled only when the current position has results with both
 * load-combination lists non-empty, and calculation and clear callbacks make the UI re-query that
 * rule. HelpItems and DataItem supply the help menu entries.
 */
using SellaVia.SoftReg;
using SellaVia.Update.WpfDialog;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Globalization;
using System.Drawing;
using OBDETIA.Contracts;
using System.Windows.Media;
using OBDETIA.ViewModel.Resources;
using OBDETIA.Services;
using OBDETIA.Windows.Commands;
using SellaVia.Globalization;
using SellaVia;
using System.Windows.Interop;
using System.Collections;

namespace OBDETIA.ViewModel
{

    /// <summary>
    /// The listener interfaces let the calculation service and view controller call back into this
    /// instance; the report commands' enabled state depends on those callbacks.
    /// </summary>
    public class RibbonPageViewModel : ViewModelBase, SellaVia.Common.IView, ICalculationCalculatedListener,
                                       ICalculationServiceListener, IServiceListener, ICalculationClearedListener,
                                       ICalculationStartedListener
    {
        /// <summary>
        /// Resolved once in the constructor and may be null, in which case no plus-version changes
        /// are relayed.
        /// </summary>
        IPlusService plusService;

        /// <summary>
        /// Holds one entry per regional culture found by InitializeCountries, in discovery order;
        /// SelectedCountryIndex indexes into it. Countries and CountryList both return this same
        /// instance.
        /// </summary>
        private ObservableCollection<Country> m_countries = new ObservableCollection<Country>();
        /// <summary>
        /// InitializeCountries runs first, so the country list and its selection exist before any
        /// binding reads them. Each ActionCommand pairs an action that records the export format
        /// with a can-execute check on the current results.
        /// </summary>
        public RibbonPageViewModel()
        {
            InitializeCountries();

            plusService = ApplicationServices.getService<IPlusService>();
            if (plusService != null)
                plusService.PropertyChanged += plusService_PropertyChanged;

            cmdPDFReport = new ActionCommand(new Action<Object>(PDFReport), new ActionCommand.CanExecuteDelegate(canPDFReport));
            cmdXPSReport = new ActionCommand(new Action<Object>(XPSReport), new ActionCommand.CanExecuteDelegate(canXPSReport));
            cmdPreviewReport = new ActionCommand(new Action<Object>(PreviewReport), new ActionCommand.CanExecuteDelegate(canPreviewReport));
            cmdPrintReport = new ActionCommand(new Action<Object>(PrintReport), new ActionCommand.CanExecuteDelegate(canPrintReport));
        }

        #region Properties

        /// <summary>
        /// The array is rebuilt from the resource class on every read, so each label is looked up
        /// at read time. Entries are addressed only by position, so reordering changes which label
        /// an index yields; the arrays below follow the same pattern.
        /// </summary>
        public string[] TabName_Array
        {
            get
            {
                return new string[] { MenuResource.TabNameHome, MenuResource.TabNameView, MenuResource.TabNameInsert, MenuResource.TabNamePlugIn, MenuResource.TabNameResult };
            }
        }
        public string[] GrpName_Array
        {
            get
            {
                return new string[] { MenuResource.GrpNameGeneral, MenuResource.GrpNameClipboard, MenuResource.GrpNameLayout, 
                                      MenuResource.GrpNameGrid, MenuResource.GrpNameZoom, MenuResource.GrpNameTools,
                                      MenuResource.GrpNamePanel, MenuResource.GrpNameOpening, MenuResource.GrpNameStrengthening,
                                      MenuResource.GrpNamePlusVersion, MenuResource.GrpNameDebugMode, MenuResource.GrpNameReporting,
                                      MenuResource.GrpNameZ88, MenuResource.Themes, MenuResource.GrpNamePos, MenuResource.GrpNameLanguage, MenuResource.GrpNameDesign, MenuResource.GrpNameResults };
            }
        }
        public string[] BtName_Array
        {
            get
            {
                return new string[] { MenuResource.BtNameReset, MenuResource.BtNameBackroundColor, MenuResource.BtNameGridColor,
                                      MenuResource.BtNameSnap, MenuResource.BtNameSnapValue, MenuResource.BtNameCellSize,
                                      MenuResource.BtNameZoomOrg, MenuResource.BtNamePointer, MenuResource.BtNameDim,
                                      MenuResource.BtNameUndo, MenuResource.BtNameRedo, MenuResource.BtNameRPanel, 
                                      MenuResource.BtNameLPanel ,MenuResource.BtNameTPanel, MenuResource.BtNameUPanel, 
                                      MenuResource.BtNamePolyPanel, MenuResource.BtNameROpen, MenuResource.BtNameOOpen, 
                                      MenuResource.BtNamePolyOpen, MenuResource.BtNameRStrengthening,
                                      MenuResource.BtNameOnOff, MenuResource.BtNameZ88O, MenuResource.BtNameSelectTheme,
                                      MenuResource.BtNameNewPos, MenuResource.BtNameResetPos, MenuResource.BtNameZoomFit, 
                                      MenuResource.BtNameZoomIn, MenuResource.BtNameZoomOut, MenuResource.BtNamePreview,
                                      MenuResource.BtNameXPSOutput, MenuResource.MultiPosReport, MenuResource.DetailKatalog, MenuResource.BtNamePDFOutput};
            }
        }
        public string[] FileMenu_Array
        {
            get
            {
                return new string[] { MenuResource.FileMenuFile, MenuResource.FileMenuNew, MenuResource.FileMenuOpen, 
                                      MenuResource.FileMenuSave, MenuResource.FileMenuSaveAs, MenuResource.FileMenuPreview,
                                      MenuResource.FileMenuPrint, MenuResource.FileMenuClose, MenuResource.FileMenuPageSettings};
            }
        }
        public string[] ViewMenu_Array
        {
            get
            {
                return new string[] { MenuResource.ViewMenuView, MenuResource.ViewMenuProductExplorer, MenuResource.ViewMenuProjectExplorer,
                                      MenuResource.ViewMenuProject, MenuResource.ViewMenuPartlist,
                                      MenuResource.ViewMenuLanguage, MenuResource.ViewMenuReset};
            }
        }
        public string[] ResultsMenu_Array
        {
            get
            {
                return new string[] { MenuResource.ResultsMenuResults, MenuResource.ResultsMenuResultsClear };
            }
        }
        public string[] ThemesMenu_Array
        {
            get
            {
                return new string[] { MenuResource.ThemesMenuThemes };
            }
        }
        public string[] ToolsMenu_Array
        {
            get
            {
                return new string[] { MenuResource.ToolsMenuTools, MenuResource.ToolsMenuRegistration, 
                                      MenuResource.ToolsMenuOptions, MenuResource.ToolsMenuUpdate };
            }
        }
        public string[] HelpMenu_Array
        {
            get
            {
                return new string[] { MenuResource.HelpMenuHelp, MenuResource.HelpMenuSearch,
                                      MenuResource.HelpMenuIndex, MenuResource.HelpMenuContent, MenuResource.HelpMenuContacts,
                                      MenuResource.HelpMenuAboutOBDETIA,MenuResource.HelpMenuUpdate };
            }
        }
        /// <summary>
        /// Positions 2 to 4 hold the same language tooltips that FlagText returns for flag indexes
        /// 0 to 2.
        /// </summary>
        public string[] ToolTip_Array
        {
            get
            {
                return new string[] {GeneralResource.ToolTipCalculate,GeneralResource.ToolTipApply, 
                                     MenuResource.ToolTipGER, 
                                     MenuResource.ToolTipGRB,
                                     MenuResource.ToolTipFRA};

            }

        }

        /// <summary>
        /// Maps SelectedFlagIndex to an image resource path: 0 gives the German flag, 1 the UK flag
        /// and 2 the French flag. Any other index returns an empty string, including 3, which
        /// OnLoaded sets for nl-NL.
        /// </summary>
        public string FlagImage
        {
            get
            {
                switch (SelectedFlagIndex)
                {
                    case 0: return @"/OBDETIA.Windows.Controls;component/Images/Germany32.png";
                    case 1: return @"/OBDETIA.Windows.Controls;component/Images/United-Kingdom32.png";
                    case 2: return @"/OBDETIA.Windows.Controls;component/Images/France32.png";
                }
                return "";
            }
        }

        /// <summary>
        /// Uses the same index mapping as FlagImage, so image and text always change together.
        /// </summary>
        public string FlagText
        {
            get
            {
                switch (SelectedFlagIndex)
                {
                    case 0: return MenuResource.ToolTipGER;
                    case 1: return MenuResource.ToolTipGRB;
                    case 2: return MenuResource.ToolTipFRA;
                }
                return "";
            }
        }

        private int selectedFlagIndex = 0;
        /// <summary>
        /// The setter does no equality check, so every set raises notifications for the two derived
        /// properties. OnLoaded compares before setting to avoid redundant events.
        /// </summary>
        public int SelectedFlagIndex
        {
            get { return selectedFlagIndex; }
            set
            {
                selectedFlagIndex = value;
                firePropertyChangedEvent("FlagImage");
                firePropertyChangedEvent("FlagText");
            }
        }

        /// <summary>
        /// Backing store for Themes. It is replaced, never mutated, when Themes is assigned.
        /// </summary>
        private ObservableCollection<string> m_themes = new ObservableCollection<string>();

        public ObservableCollection<Country> Countries
        {
            get { return m_countries; }          
        }

        private int selectedCountryIndex = -1;
        /// <summary>
        /// The setter ignores values that isValidIndex rejects and values equal to the current one.
        /// Because the field starts at -1, passing -1 when no culture matched changes nothing and
        /// raises nothing. A real change notifies the index and the two flag properties derived
        /// from it.
        /// </summary>
        public int SelectedCountryIndex
        {
            get { return selectedCountryIndex; }
            set
            {
                if (isValidIndex(value, m_countries.Count) && value != selectedCountryIndex)
                {
                    selectedCountryIndex = value;
                    firePropertyChangedEvent("SelectedCountryIndex");
                    firePropertyChangedEvent("Flag_ImageSource");
                    firePropertyChangedEvent("Flag_TextSource");
                }
            }
        }

        public IEnumerable<string> Themes
        {
            get { return m_themes; }
            // The comparison is by reference, so assigning the instance just read does nothing.
            // Any other sequence is copied into a fresh ObservableCollection, so later changes to
            // the source do not appear here.
            set
            {
                if (Themes != value)
                {
                    m_themes = new ObservableCollection<string>(value);
                    firePropertyChangedEvent("Themes");
                }
            }
        }

        /// <summary>
        /// Builds a pack URI from the selected culture name, so de-DE gives
        /// .../Images/Flags/de-DE.png. A new BitmapImage is loaded on every read.
        /// selectedCountryIndex must be a valid index into m_countries.
        /// </summary>
        public ImageSource Flag_ImageSource
        {
            get
            {
                Uri uriSource = new Uri(@"pack://application:,,,/OBDETIA.Windows.Commands;component/Images/Flags/" + m_countries[selectedCountryIndex].CultureInfo.Name + ".png");
                return new BitmapImage(uriSource);
            }
        }

        /// <summary>
        /// Uses the parent culture's display name, so de-DE shows the neutral de culture and the
        /// text names the language rather than the region.
        /// </summary>
        public string Flag_TextSource
        {
            get { return m_countries[selectedCountryIndex].CultureInfo.Parent.DisplayName; }
        }


        public string AppName
        {
            get
            {
                // Reads the first AssemblyDescriptionAttribute of the entry assembly; if there is
                // none, the [0] index throws. Version repeats the same computation.
                string version = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                return "OBDETIA " + version;
            }
        }
        public string New_ToolTip
        {
            get { return MenuResource.ToolTipNew; }
        }

        public string Open_ToolTip
        {
            get { return MenuResource.ToolTipOpen; }
        }

        public string Save_ToolTip
        {
            get { return MenuResource.ToolTipSave; }
        }

        public string Print_ToolTip
        {
            get { return MenuResource.ToolTipPrint; }
        }
        
        public string MergePrint_ToolTip
        {
            get { return MenuResource.PrintAllPositions; }
        }

        public string Preview_ToolTip
        {
            get { return MenuResource.ToolTipPrintPreview; }
        }

        public string MergePreview_ToolTip
        {
            get
            {
                return String.Format("{0} - {1}", MenuResource.PrintAllPositions, MenuResource.FileMenuPreview);
            }
        }

        public string PartsList_ToolTip
        {
            get { return MenuResource.ToolTipShowPartslist; }
        }

        public string Tender_ToolTip
        {
            get { return MenuResource.ToolTipShowTender; }
        }

        private Visibility waitingVisibility = Visibility.Hidden;

        /// <summary>
        /// Set to Visible when OnLoaded starts a background update check, and back to Hidden when
        /// that check reports completion.
        /// </summary>
        public Visibility WaitingUpdateVisibility
        {
            get { return waitingVisibility; }
            set
            {
                waitingVisibility = value;
                firePropertyChangedEvent("WaitingUpdateVisibility");
            }
        }

        public string WaitingStr
        {
            get { return MenuResource.UpdateChecking; }
        }


        /// <summary>
        /// Read from the settings section Update, key CheckUpdate, with a default of true when the
        /// instance is created. OnLoaded consults it once.
        /// </summary>
        bool bUpdateOnStart = Setting.GetValue<bool>("Update", "CheckUpdate", true);
        public string UpdateOnStart_Label
        {
            get { return MenuResource.CheckForUpdatesAtProgrammStart; }
        }

        public bool UpdateOnStart
        {
            get { return bUpdateOnStart; }
            // Persists the value through bool.ToString, so the stored text is True or False, then
            // notifies.
            set
            {
                bUpdateOnStart = value;
                Setting.SetValue("Update", "CheckUpdate", bUpdateOnStart.ToString());
                firePropertyChangedEvent("UpdateOnStart");
            }
        }
        public string PageNrFormat_label
        {
            get { return MenuResource.PageNrFormat; }
        }
        public string PageNrStartWith_label
        {
            get { return MenuResource.PageNrStartWith; }
        }
        public string PageNrPrefix_Label
        {
            get { return MenuResource.PageNrPrefix; }
        }

        public string PageNrSuffix_Label
        {
            get { return MenuResource.PageNrSuffix; }
        }

        /// <summary>
        /// Starting page number for reports, handed to InitOptions in showReport.
        /// </summary>
        int pageStartNr = 1;

        public int PageStartNr
        {
            get
            {
                return pageStartNr;
            }

            // Only a real change is propagated. The view is notified locally and the view
            // controller receives the old and new values, so changing 1 to 5 sends PageStartNr
            // with 1 and 5. Assigning the same value raises nothing.
            set
            {
                if (pageStartNr != value)
                {
                    int oldValue = pageStartNr;
                    int newValue = value;
                    pageStartNr = value;
                    firePropertyChangedEvent("PageStartNr");
                    ViewController.ModelPropertyChanged(this, new Contracts.PropertyChangedEventArgs<int>("PageStartNr", oldValue, newValue));
                }
            }
        }

        string pageNrPrefix = "";

        public string PageNrPrefix
        {
            get
            {
                return pageNrPrefix;
            }

            // Follows the same pattern as PageStartNr. String inequality is ordinal, so a change
            // of case alone counts as a change.
            set
            {
                if (pageNrPrefix != value)
                {
                    string oldValue = pageNrPrefix;
                    string newValue = value;
                    pageNrPrefix = value;
                    firePropertyChangedEvent("PageNrPrefix");
                    ViewController.ModelPropertyChanged(this, new Contracts.PropertyChangedEventArgs<string>("PageNrPrefix", oldValue, newValue));
                }
            }
        }

        string pageNrSuffix = "";

        public string PageNrSuffix
        {
            get
            {
                return pageNrSuffix;
            }

            // Uses the same change-only propagation as PageNrPrefix.
            set
            {
                if (pageNrSuffix != value)
                {
                    string oldValue = pageNrSuffix;
                    string newValue = value;
                    pageNrSuffix = value;
                    firePropertyChangedEvent("PageNrSuffix");
                    ViewController.ModelPropertyChanged(this, new Contracts.PropertyChangedEventArgs<string>("PageNrSuffix", oldValue, newValue));
                }
            }
        }

        /// <summary>
        /// These three report flags default to true and are normally updated from
        /// ModelPropertyChanged. Their setters raise no notification and do not forward anything to
        /// the view controller.
        /// </summary>
        bool bShowProofDetail = true;
        public bool ShowProofDetail
        {
            get
            {
                return bShowProofDetail;
            }

            set
            {
                bShowProofDetail = value;
            }
        }

        bool bShowMatList = true;
        public bool ShowMatList
        {
            get
            {
                return bShowMatList;
            }

            set
            {
                bShowMatList = value;
            }
        }

        bool bShowOverview = true;
        public bool ShowOverview
        {
            get
            {
                return bShowOverview;
            }

            set
            {
                bShowOverview = value;
            }
        }

        public ObservableCollection<Country> CountryList
        {
            get
            {
                return m_countries;
            }
        }

        /// <summary>
        /// A new HelpItems, with fresh DataItem objects, is built on every read.
        /// </summary>
        public HelpItems HelpItemList
        {
            get
            {
                return new HelpItems();
            }
        }

        /// <summary>
        /// Resolves the changelog PDF in the entry assembly's folder. de-DE selects the _DE file,
        /// and every other culture, en-GB included, selects the _EN file. Building a Uri from an
        /// absolute path yields a file URI.
        /// </summary>
        public Uri LogPdfSource
        {
            get {

                // get application directory
                String strLogPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                // get culture info
                CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
                switch(cultureInfo.Name)
                {
                    case "de-DE":
                        strLogPath += @"\Log\Log-OBDETIA_DE.pdf";
                        break;
                    case "en-GB":
                        strLogPath += @"\Log\Log-OBDETIA_EN.pdf";
                        break;
                    default:
                        strLogPath += @"\Log\Log-OBDETIA_EN.pdf";
                        break;
                }
                return new Uri(strLogPath);
            }
        }

        public string ChangeLog_Label
        {
            get { return MenuResource.Changelog; }
        }

        public string Version {
            get
            {
                // get version string 
                string version = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                return "OBDETIA " + version;
            }
        }

        public string Release
        {
            get { return String.Format("Release {0} - © 2026 Meldator GmbH", Assembly.GetEntryAssembly().GetName().Version.ToString()); }
        }
        public string Creators
        {
            get
            {
                return AboutWindowResource.CreatorsOfTheProgram;
            }
        }
        public string Cooperation
        {
            get
            {
                return AboutWindowResource.InCooperationWith;
            }
        }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Receives model changes from the view controller once OnLoaded has attached this
        /// instance. The three report-flag cases cast to the generic Contracts event type, and any
        /// other argument type throws InvalidCastException. IModel only re-notifies Position;
        /// Common.DesignCode and unknown names are ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":

                    firePropertyChangedEvent("Position");
                    break;
                case "Common.DesignCode":
                    break;
                case "ShowProofDetail":
                    {
                        bool newValue = ((Contracts.PropertyChangedEventArgs<bool>)e).NewValue;
                        bShowProofDetail = newValue;
                    }
                    break;
                case "ShowMatList":
                    {
                        bool newValue = ((Contracts.PropertyChangedEventArgs<bool>)e).NewValue;
                        bShowMatList = newValue;
                    }
                    break;
                case "ShowOverview":
                    {
                        bool newValue = ((Contracts.PropertyChangedEventArgs<bool>)e).NewValue;
                        bShowOverview = newValue;
                    }
                    break;
            }
        }


        /// <summary>
        /// Attaching here is what starts the flow of ModelPropertyChanged and calculation callbacks
        /// into this instance.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (this.ViewController != null)
            {
                this.ViewController.Attach(this);
            }

            if (this.CalculationService != null)
            {
                this.CalculationService.attach(this);
            }
            // Maps the thread culture to a flag index: de-DE gives 0, en-GB 1, fr-FR 2, nl-NL 3,
            // and anything else 0. For example, fr-FR sets SelectedFlagIndex to 2.
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            int flagIndex = 0;
            switch (cultureInfo.Name)
            {
                case "de-DE":
                    flagIndex = 0;
                    break;
                case "en-GB":
                    flagIndex = 1;
                    break;
                case "fr-FR":
                    flagIndex = 2;
                    break;                
                case "nl-NL":
                    flagIndex = 3;
                    break;
                default:
                    flagIndex = 0;
                    break;
            }
            // Compared first because the setter raises events unconditionally.
            if (flagIndex != SelectedFlagIndex)
                SelectedFlagIndex = flagIndex;
            // The waiting indicator is shown before Start so it stays visible for the whole
            // search, and the completion handler hides it again.
            if (bUpdateOnStart == true)
            {
                BackgroundUpdateCheck buCheck = new BackgroundUpdateCheck();
                WaitingUpdateVisibility = Visibility.Visible;
                buCheck.UpdateSearchCompleted += delegate (object o, EventArgs e1) {
                    WaitingUpdateVisibility = Visibility.Hidden;
                };
                buCheck.Start("OBDETIA");
            }
        }

        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// Undoes the view controller attachment made in OnLoaded.
        /// </summary>
        public override void Dispose()
        {
            if (this.ViewController != null)
            {
                this.ViewController.Detach(this);
            }
        }

        protected internal override void OnCultureChanged()
        {
            base.OnCultureChanged();
        }

        #endregion
       
        /// <summary>
        /// Fills m_countries with the region-specific cultures the collector reports and chooses
        /// which one to select. A culture saved under Culture/CurrentCulture takes priority; when
        /// nothing was saved, the thread culture is matched instead.
        /// </summary>
        private void InitializeCountries()
        {
            LanguageCollector lcol = new LanguageCollector();
            int nSupported;
            var languages = lcol.GetLanguages(LanguageCollector.LanguageNameDisplay.NativeName, out nSupported);
            var currentCultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            int selectedIndex = -1;
            System.Windows.Media.ImageSource source;
            // An empty string means nothing was saved, which switches matching to the current
            // thread culture.
            var old_culture = SellaVia.Setting.GetValue<string>("Culture", "CurrentCulture", "");

            if (languages.Length > 0)
            {
                // index counts only accepted cultures, so it equals the entry's position in
                // m_countries, not i.
                int index = -1;
                for (int i = 0; i <= languages.Length - 1; i++)
                {
                    // only cultures with a specific region are listed
                    var isRegionalCulture = System.Text.RegularExpressions.Regex.IsMatch(languages[i].CultureInfo.Name, @"^\w\w-\p{Lu}\p{Lu}$");
                    // The pattern requires two word characters, a hyphen and two upper-case
                    // letters. de-DE and en-GB pass, while de, zh-Hans and sr-Latn-RS are skipped.
                    if (isRegionalCulture)
                    {
                        index += 1;
                        // A missing flag is replaced by a plain white 16 by 16 bitmap, so every
                        // Country has an image.
                        source = loadBitmap((System.Drawing.Bitmap)lcol.GetNationalFlag(languages[i].CultureInfo));
                        if (source == null)
                        {
                            var image = new System.Drawing.Bitmap(16, 16);
                            var g = System.Drawing.Graphics.FromImage(image);
                            g.Clear(System.Drawing.Color.White);
                            source = loadBitmap(image);
                        }
                        this.m_countries.Add(new Country(languages[i].CultureInfo, languages[i].DisplayName, source));
                        // If the same name occurs twice, the last match wins, because
                        // selectedIndex is overwritten on each hit.
                        if (old_culture.Length > 0)
                        {
                            //if user selected a culture before, select it 
                            if (languages[i].CultureInfo.Name == old_culture)
                                selectedIndex = index;
                        }
                        else
                        {
                            if (languages[i].CultureInfo.Name == currentCultureName)
                                selectedIndex = index;
                        }
                    }
                }
            }
            else
            {
                // When the collector returns no languages, only the thread culture is listed, with
                // its native name, and it is selected at index 0.
                source = loadBitmap((System.Drawing.Bitmap)lcol.GetNationalFlag(System.Threading.Thread.CurrentThread.CurrentCulture));
                if (source == null)
                {
                    var image = new System.Drawing.Bitmap(16, 16);
                    var g = System.Drawing.Graphics.FromImage(image);
                    g.Clear(System.Drawing.Color.White);
                    source = loadBitmap(image);
                }
                this.m_countries.Add(new Country(System.Threading.Thread.CurrentThread.CurrentCulture, System.Threading.Thread.CurrentThread.CurrentCulture.NativeName, source));
                selectedIndex = 0;
            }
            // Assigned through the setter, so the flag properties are notified only if the index
            // actually moves away from -1.
            this.SelectedCountryIndex = selectedIndex;//set selected index
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF BitmapSource through its HBITMAP. A null input gives
        /// null, which the callers use to detect a missing flag.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            if (source != null)
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(source.GetHbitmap(), System.IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            else
                return null;
        }

        /// <summary>
        /// Relays plus-service changes under view-model property names: IsUnlock becomes
        /// PLUSVERSION_Visibility and Enabled becomes PLUSVERSION_IsChecked. Other names are
        /// ignored.
        /// </summary>
        void plusService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsUnlock":
                    firePropertyChangedEvent("PLUSVERSION_Visibility");
                    break;
                case "Enabled":
                    firePropertyChangedEvent("PLUSVERSION_IsChecked");
                    break;
            }
        }

        /// <summary>
        /// Each command is an ActionCommand built in the constructor; OnCalculated and OnCleared
        /// depend on that when they cast.
        /// </summary>
        public ICommand cmdPDFReport { get; private set; }
        public ICommand cmdXPSReport { get; private set; }
        public ICommand cmdPreviewReport { get; private set; }
        public ICommand cmdPrintReport { get; private set; }

        /// <summary>
        /// Returns true only when a position exists, it has results, and both load-combination
        /// lists hold at least one entry. The other three can-execute checks apply the same rule.
        /// </summary>
        private Boolean canPreviewReport(Object parameter)
        {
            if (Position == null) return false;

            var results = Position.Results;

            if ((results == null) ||
               (results.OBDETIALoadCombiList.Count == 0) ||
               (results.SpacerBoltLoadCombiList.Count == 0)) return false;

            return true;
        }

        /// <summary>
        /// Records the chosen export format under Report/ExportFormat before the shared showReport
        /// runs, because showReport takes no format argument.
        /// </summary>
        private void PreviewReport(Object parameter)
        {
            Setting.SetValue("Report", "ExportFormat", "Preview");
            showReport();
        }

        private Boolean canPDFReport(Object parameter)
        {
            if (Position == null) return false;

            var results = Position.Results;

            if ((results == null) ||
               (results.OBDETIALoadCombiList.Count == 0) ||
               (results.SpacerBoltLoadCombiList.Count == 0)) return false;

            return true;
        }

        /// <summary>
        /// Same as PreviewReport, with the format Pdf.
        /// </summary>
        private void PDFReport(Object parameter)
        {
            Setting.SetValue("Report", "ExportFormat", "Pdf");
            showReport();
        }

        private Boolean canXPSReport(Object parameter)
        {
            if (Position == null) return false;

            var results = Position.Results;

            if ((results == null) ||
               (results.OBDETIALoadCombiList.Count == 0) ||
               (results.SpacerBoltLoadCombiList.Count == 0)) return false;

            return true;
        }

        /// <summary>
        /// Same as PreviewReport, with the format XPS.
        /// </summary>
        private void XPSReport(Object parameter)
        {
            Setting.SetValue("Report", "ExportFormat", "XPS");
            showReport();
        }

        private Boolean canPrintReport(Object parameter)
        {
            if (Position == null) return false;

            var results = Position.Results;

            if ((results == null) ||
               (results.OBDETIALoadCombiList.Count == 0) ||
               (results.SpacerBoltLoadCombiList.Count == 0)) return false;

            return true;
        }

        /// <summary>
        /// Same as PreviewReport, with the format Printer.
        /// </summary>
        private void PrintReport(Object parameter)
        {
            Setting.SetValue("Report", "ExportFormat", "Printer");
            showReport();
        }
        /// <summary>
        /// One generator shared by all four report commands. showReport configures it fully before
        /// each use and clears it afterwards.
        /// </summary>
        ReportGenerator rg = new ReportGenerator();
        /// <summary>
        /// The order matters: options and position are set before CreateXpsReport builds the
        /// document, and Clear runs only after showReport returns.
        /// </summary>
        void showReport()
        {
            // As before a calculation, the edited position is written back silently first, so the
            // report reads its canvas export.
            InputViewModel.applySilently(Position);
            // The page-numbering values and the three section flags come from this view model's
            // current state.
            rg.InitOptions(ShowProofDetail, ShowMatList, ShowOverview, PageStartNr, PageNrPrefix, PageNrSuffix, true);
            rg.Pos2Report = Position;
            rg.XpsReport = rg.CreateXpsReport();
            rg.showReport();
            rg.Clear();
        }

        /// <summary>
        /// Nothing happens when a calculation starts; command enabling changes only once it
        /// finishes or is cleared.
        /// </summary>
        public void OnStarted(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// New results can satisfy the can-execute rule, so all four commands ask the UI to
        /// re-evaluate it.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            (cmdPDFReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdXPSReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPreviewReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPrintReport as ActionCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Clearing changes the results that the can-execute rule checks, so all four commands are
        /// re-evaluated.
        /// </summary>
        public void OnCleared(object sender, System.EventArgs e)
        {
            (cmdPDFReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdXPSReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPreviewReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPrintReport as ActionCommand).RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Fixed help-menu entries, each pairing a localized header, an image resource path and the
    /// command it triggers. The folder and navigate URI are empty for all six.
    /// </summary>
    public class HelpItems : ObservableCollection<DataItem>
    {
        public HelpItems()
        {
            this.Add(new DataItem(GeneralResource.OBDETIAHelp,  "", GeneralResource.OBDETIAHelpDesc, "/OBDETIA.Windows.Controls;component/Images/Help64.png", "", ApplicationCommands.Help));                      // OBDETIA help
            this.Add(new DataItem(MenuResource.ProductInfo, "", "", "/OBDETIA.Windows.Controls;component/Images/productinfo.png", "", CommandProvider.cmdProductInfo));                       // ProductInfo
            this.Add(new DataItem(MenuResource.Approvals,   "", MenuResource.ApprovalsDesc_OBDETIA, "/OBDETIA.Windows.Controls;component/Images/zfpa-15.png", "", CommandProvider.cmdOBDETIAApproval));
            this.Add(new DataItem(MenuResource.TenderText, "", "", "/OBDETIA.Windows.Controls;component/Images/tendertext.png", "", CommandProvider.cmdTenderText));
            this.Add(new DataItem(GeneralResource.ContactUs,"", GeneralResource.ContactUSDesc, "/OBDETIA.Windows.Controls;component/Images/ContactUs2.png", "", CommandProvider.cmdContacts));
            this.Add(new DataItem(GeneralResource.MoreDalnono, "", GeneralResource.MoreDalnonoDesc, "/OBDETIA.Windows.Controls;component/Images/Meldator_logo64.png", "", CommandProvider.cmdDalnonoHome));
        }
    }

    public class DataItem
    {
        /// <summary>
        /// Only this constructor installs the DelegateCommand, whose handler does nothing. The
        /// six-argument constructor does not call it and uses the command passed in.
        /// </summary>
        public DataItem()
        {
            this.HelpCommand = new Telerik.Windows.Controls.DelegateCommand(this.HelpCommandExecute);
        }

        public string Header { get; set; }
        public string Description { get; set; }
        public string Folder { get; set; }
        public string ImageSource { get; set; }
        public string NavigateUri { get; set; }

        public ICommand HelpCommand { get; set; }

        private void HelpCommandExecute(object obj)
        {
        }

        /// <summary>
        /// Folder comes before description in the parameter order, and HelpItems passes an empty
        /// folder in that second position.
        /// </summary>
        public DataItem(string header, string folder, string description, string imageSource, string navigateUri, ICommand command)
        {
            Header = header;
            Description = description;
            Folder = folder;
            ImageSource = imageSource;
            NavigateUri = navigateUri;
            HelpCommand = command;
        }
    }
}
