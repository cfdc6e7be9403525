namespace OBDETIA.ViewModel.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MenuResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MenuResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OBDETIA.ViewModel.Resources.MenuResource", typeof(MenuResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Approvals {
            get {
                return ResourceManager.GetString("Approvals", resourceCulture);
            }
        }
        
        public static string ApprovalsDesc_OBDETIA {
            get {
                return ResourceManager.GetString("ApprovalsDesc_OBDETIA", resourceCulture);
            }
        }
        
        public static string BtNameBackroundColor {
            get {
                return ResourceManager.GetString("BtNameBackroundColor", resourceCulture);
            }
        }
        
        public static string BtNameCellSize {
            get {
                return ResourceManager.GetString("BtNameCellSize", resourceCulture);
            }
        }
        
        public static string BtNameDim {
            get {
                return ResourceManager.GetString("BtNameDim", resourceCulture);
            }
        }
        
        public static string BtNameGridColor {
            get {
                return ResourceManager.GetString("BtNameGridColor", resourceCulture);
            }
        }
        
        public static string BtNameLPanel {
            get {
                return ResourceManager.GetString("BtNameLPanel", resourceCulture);
            }
        }
        
        public static string BtNameNewPos {
            get {
                return ResourceManager.GetString("BtNameNewPos", resourceCulture);
            }
        }
        
        public static string BtNameOnOff {
            get {
                return ResourceManager.GetString("BtNameOnOff", resourceCulture);
            }
        }
        
        public static string BtNameOOpen {
            get {
                return ResourceManager.GetString("BtNameOOpen", resourceCulture);
            }
        }
        
        public static string BtNamePDFOutput {
            get {
                return ResourceManager.GetString("BtNamePDFOutput", resourceCulture);
            }
        }
        
        public static string BtNamePointer {
            get {
                return ResourceManager.GetString("BtNamePointer", resourceCulture);
            }
        }
        
        public static string BtNamePolyOpen {
            get {
                return ResourceManager.GetString("BtNamePolyOpen", resourceCulture);
            }
        }
        
        public static string BtNamePolyPanel {
            get {
                return ResourceManager.GetString("BtNamePolyPanel", resourceCulture);
            }
        }
        
        public static string BtNamePreview {
            get {
                return ResourceManager.GetString("BtNamePreview", resourceCulture);
            }
        }
        
        public static string BtNameRedo {
            get {
                return ResourceManager.GetString("BtNameRedo", resourceCulture);
            }
        }
        
        public static string BtNameReset {
            get {
                return ResourceManager.GetString("BtNameReset", resourceCulture);
            }
        }
        
        public static string BtNameResetPos {
            get {
                return ResourceManager.GetString("BtNameResetPos", resourceCulture);
            }
        }
        
        public static string BtNameROpen {
            get {
                return ResourceManager.GetString("BtNameROpen", resourceCulture);
            }
        }
        
        public static string BtNameRPanel {
            get {
                return ResourceManager.GetString("BtNameRPanel", resourceCulture);
            }
        }
        
        public static string BtNameRStrengthening {
            get {
                return ResourceManager.GetString("BtNameRStrengthening", resourceCulture);
            }
        }
        
        public static string BtNameSelectTheme {
            get {
                return ResourceManager.GetString("BtNameSelectTheme", resourceCulture);
            }
        }
        
        public static string BtNameSnap {
            get {
                return ResourceManager.GetString("BtNameSnap", resourceCulture);
            }
        }
        
        public static string BtNameSnapValue {
            get {
                return ResourceManager.GetString("BtNameSnapValue", resourceCulture);
            }
        }
        
        public static string BtNameTPanel {
            get {
                return ResourceManager.GetString("BtNameTPanel", resourceCulture);
            }
        }
        
        public static string BtNameUndo {
            get {
                return ResourceManager.GetString("BtNameUndo", resourceCulture);
            }
        }
        
        public static string BtNameUPanel {
            get {
                return ResourceManager.GetString("BtNameUPanel", resourceCulture);
            }
        }
        
        public static string BtNameXPSOutput {
            get {
                return ResourceManager.GetString("BtNameXPSOutput", resourceCulture);
            }
        }
        
        public static string BtNameZ88O {
            get {
                return ResourceManager.GetString("BtNameZ88O", resourceCulture);
            }
        }
        
        public static string BtNameZoomFit {
            get {
                return ResourceManager.GetString("BtNameZoomFit", resourceCulture);
            }
        }
        
        public static string BtNameZoomIn {
            get {
                return ResourceManager.GetString("BtNameZoomIn", resourceCulture);
            }
        }
        
        public static string BtNameZoomOrg {
            get {
                return ResourceManager.GetString("BtNameZoomOrg", resourceCulture);
            }
        }
        
        public static string BtNameZoomOut {
            get {
                return ResourceManager.GetString("BtNameZoomOut", resourceCulture);
            }
        }
        
        public static string Changelog {
            get {
                return ResourceManager.GetString("Changelog", resourceCulture);
            }
        }
        
        public static string CheckForUpdatesAtProgrammStart {
            get {
                return ResourceManager.GetString("CheckForUpdatesAtProgrammStart", resourceCulture);
            }
        }
        
        public static string DetailKatalog {
            get {
                return ResourceManager.GetString("DetailKatalog", resourceCulture);
            }
        }
        
        public static string FileMenuClose {
            get {
                return ResourceManager.GetString("FileMenuClose", resourceCulture);
            }
        }
        
        public static string FileMenuFile {
            get {
                return ResourceManager.GetString("FileMenuFile", resourceCulture);
            }
        }
        
        public static string FileMenuNew {
            get {
                return ResourceManager.GetString("FileMenuNew", resourceCulture);
            }
        }
        
        public static string FileMenuOpen {
            get {
                return ResourceManager.GetString("FileMenuOpen", resourceCulture);
            }
        }
        
        public static string FileMenuPageSettings {
            get {
                return ResourceManager.GetString("FileMenuPageSettings", resourceCulture);
            }
        }
        
        public static string FileMenuPreview {
            get {
                return ResourceManager.GetString("FileMenuPreview", resourceCulture);
            }
        }
        
        public static string FileMenuPrint {
            get {
                return ResourceManager.GetString("FileMenuPrint", resourceCulture);
            }
        }
        
        public static string FileMenuSave {
            get {
                return ResourceManager.GetString("FileMenuSave", resourceCulture);
            }
        }
        
        public static string FileMenuSaveAs {
            get {
                return ResourceManager.GetString("FileMenuSaveAs", resourceCulture);
            }
        }
        
        public static string GrpNameClipboard {
            get {
                return ResourceManager.GetString("GrpNameClipboard", resourceCulture);
            }
        }
        
        public static string GrpNameDebugMode {
            get {
                return ResourceManager.GetString("GrpNameDebugMode", resourceCulture);
            }
        }
        
        public static string GrpNameDesign {
            get {
                return ResourceManager.GetString("GrpNameDesign", resourceCulture);
            }
        }
        
        public static string GrpNameGeneral {
            get {
                return ResourceManager.GetString("GrpNameGeneral", resourceCulture);
            }
        }
        
        public static string GrpNameGrid {
            get {
                return ResourceManager.GetString("GrpNameGrid", resourceCulture);
            }
        }
        
        public static string GrpNameLanguage {
            get {
                return ResourceManager.GetString("GrpNameLanguage", resourceCulture);
            }
        }
        
        public static string GrpNameLayout {
            get {
                return ResourceManager.GetString("GrpNameLayout", resourceCulture);
            }
        }
        
        public static string GrpNameOpening {
            get {
                return ResourceManager.GetString("GrpNameOpening", resourceCulture);
            }
        }
        
        public static string GrpNamePanel {
            get {
                return ResourceManager.GetString("GrpNamePanel", resourceCulture);
            }
        }
        
        public static string GrpNamePlusVersion {
            get {
                return ResourceManager.GetString("GrpNamePlusVersion", resourceCulture);
            }
        }
        
        public static string GrpNamePos {
            get {
                return ResourceManager.GetString("GrpNamePos", resourceCulture);
            }
        }
        
        public static string GrpNameReporting {
            get {
                return ResourceManager.GetString("GrpNameReporting", resourceCulture);
            }
        }
        
        public static string GrpNameResults {
            get {
                return ResourceManager.GetString("GrpNameResults", resourceCulture);
            }
        }
        
        public static string GrpNameStrengthening {
            get {
                return ResourceManager.GetString("GrpNameStrengthening", resourceCulture);
            }
        }
        
        public static string GrpNameTools {
            get {
                return ResourceManager.GetString("GrpNameTools", resourceCulture);
            }
        }
        
        public static string GrpNameZ88 {
            get {
                return ResourceManager.GetString("GrpNameZ88", resourceCulture);
            }
        }
        
        public static string GrpNameZoom {
            get {
                return ResourceManager.GetString("GrpNameZoom", resourceCulture);
            }
        }
        
        public static string HelpMenuAboutOBDETIA {
            get {
                return ResourceManager.GetString("HelpMenuAboutOBDETIA", resourceCulture);
            }
        }
        
        public static string HelpMenuContacts {
            get {
                return ResourceManager.GetString("HelpMenuContacts", resourceCulture);
            }
        }
        
        public static string HelpMenuContent {
            get {
                return ResourceManager.GetString("HelpMenuContent", resourceCulture);
            }
        }
        
        public static string HelpMenuHelp {
            get {
                return ResourceManager.GetString("HelpMenuHelp", resourceCulture);
            }
        }
        
        public static string HelpMenuIndex {
            get {
                return ResourceManager.GetString("HelpMenuIndex", resourceCulture);
            }
        }
        
        public static string HelpMenuSearch {
            get {
                return ResourceManager.GetString("HelpMenuSearch", resourceCulture);
            }
        }
        
        public static string HelpMenuUpdate {
            get {
                return ResourceManager.GetString("HelpMenuUpdate", resourceCulture);
            }
        }
        
        public static string MultiPosReport {
            get {
                return ResourceManager.GetString("MultiPosReport", resourceCulture);
            }
        }
        
        public static string PageNrFormat {
            get {
                return ResourceManager.GetString("PageNrFormat", resourceCulture);
            }
        }
        
        public static string PageNrPrefix {
            get {
                return ResourceManager.GetString("PageNrPrefix", resourceCulture);
            }
        }
        
        public static string PageNrStartWith {
            get {
                return ResourceManager.GetString("PageNrStartWith", resourceCulture);
            }
        }
        
        public static string PageNrSuffix {
            get {
                return ResourceManager.GetString("PageNrSuffix", resourceCulture);
            }
        }
        
        public static string PermittedMaxUtilisation {
            get {
                return ResourceManager.GetString("PermittedMaxUtilisation", resourceCulture);
            }
        }
        
        public static string PrintAllPositions {
            get {
                return ResourceManager.GetString("PrintAllPositions", resourceCulture);
            }
        }
        
        public static string ProductInfo {
            get {
                return ResourceManager.GetString("ProductInfo", resourceCulture);
            }
        }
        
        public static string ResultsMenuResults {
            get {
                return ResourceManager.GetString("ResultsMenuResults", resourceCulture);
            }
        }
        
        public static string ResultsMenuResultsClear {
            get {
                return ResourceManager.GetString("ResultsMenuResultsClear", resourceCulture);
            }
        }
        
        public static string ShowFailedWatermaker {
            get {
                return ResourceManager.GetString("ShowFailedWatermaker", resourceCulture);
            }
        }
        
        public static string SortPosReport {
            get {
                return ResourceManager.GetString("SortPosReport", resourceCulture);
            }
        }
        
        public static string TabNameHome {
            get {
                return ResourceManager.GetString("TabNameHome", resourceCulture);
            }
        }
        
        public static string TabNameInsert {
            get {
                return ResourceManager.GetString("TabNameInsert", resourceCulture);
            }
        }
        
        public static string TabNamePlugIn {
            get {
                return ResourceManager.GetString("TabNamePlugIn", resourceCulture);
            }
        }
        
        public static string TabNameResult {
            get {
                return ResourceManager.GetString("TabNameResult", resourceCulture);
            }
        }
        
        public static string TabNameView {
            get {
                return ResourceManager.GetString("TabNameView", resourceCulture);
            }
        }
        
        public static string TenderText {
            get {
                return ResourceManager.GetString("TenderText", resourceCulture);
            }
        }
        
        public static string Themes {
            get {
                return ResourceManager.GetString("Themes", resourceCulture);
            }
        }
        
        public static string ThemesMenuThemes {
            get {
                return ResourceManager.GetString("ThemesMenuThemes", resourceCulture);
            }
        }
        
        public static string ToolsMenuOptions {
            get {
                return ResourceManager.GetString("ToolsMenuOptions", resourceCulture);
            }
        }
        
        public static string ToolsMenuRegistration {
            get {
                return ResourceManager.GetString("ToolsMenuRegistration", resourceCulture);
            }
        }
        
        public static string ToolsMenuTools {
            get {
                return ResourceManager.GetString("ToolsMenuTools", resourceCulture);
            }
        }
        
        public static string ToolsMenuUpdate {
            get {
                return ResourceManager.GetString("ToolsMenuUpdate", resourceCulture);
            }
        }
        
        public static string ToolTipFRA {
            get {
                return ResourceManager.GetString("ToolTipFRA", resourceCulture);
            }
        }
        
        public static string ToolTipGER {
            get {
                return ResourceManager.GetString("ToolTipGER", resourceCulture);
            }
        }
        
        public static string ToolTipGRB {
            get {
                return ResourceManager.GetString("ToolTipGRB", resourceCulture);
            }
        }
        
        public static string ToolTipNew {
            get {
                return ResourceManager.GetString("ToolTipNew", resourceCulture);
            }
        }
        
        public static string ToolTipOpen {
            get {
                return ResourceManager.GetString("ToolTipOpen", resourceCulture);
            }
        }
        
        public static string ToolTipPrint {
            get {
                return ResourceManager.GetString("ToolTipPrint", resourceCulture);
            }
        }
        
        public static string ToolTipPrintPreview {
            get {
                return ResourceManager.GetString("ToolTipPrintPreview", resourceCulture);
            }
        }
        
        public static string ToolTipSave {
            get {
                return ResourceManager.GetString("ToolTipSave", resourceCulture);
            }
        }
        
        public static string ToolTipShowPartslist {
            get {
                return ResourceManager.GetString("ToolTipShowPartslist", resourceCulture);
            }
        }
        
        public static string ToolTipShowTender {
            get {
                return ResourceManager.GetString("ToolTipShowTender", resourceCulture);
            }
        }
        
        public static string UpdateChecking {
            get {
                return ResourceManager.GetString("UpdateChecking", resourceCulture);
            }
        }
        
        public static string ViewMenuLanguage {
            get {
                return ResourceManager.GetString("ViewMenuLanguage", resourceCulture);
            }
        }
        
        public static string ViewMenuPartlist {
            get {
                return ResourceManager.GetString("ViewMenuPartlist", resourceCulture);
            }
        }
        
        public static string ViewMenuProductExplorer {
            get {
                return ResourceManager.GetString("ViewMenuProductExplorer", resourceCulture);
            }
        }
        
        public static string ViewMenuProject {
            get {
                return ResourceManager.GetString("ViewMenuProject", resourceCulture);
            }
        }
        
        public static string ViewMenuProjectExplorer {
            get {
                return ResourceManager.GetString("ViewMenuProjectExplorer", resourceCulture);
            }
        }
        
        public static string ViewMenuReset {
            get {
                return ResourceManager.GetString("ViewMenuReset", resourceCulture);
            }
        }
        
        public static string ViewMenuView {
            get {
                return ResourceManager.GetString("ViewMenuView", resourceCulture);
            }
        }
    }
}
