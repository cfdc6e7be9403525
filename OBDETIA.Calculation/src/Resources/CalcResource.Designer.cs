namespace OBDETIA.Calculation.Resources {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CalcResource {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CalcResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OBDETIA.Calculation.Resources.CalcResource", typeof(CalcResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BottomLeft {
            get {
                return ResourceManager.GetString("BottomLeft", resourceCulture);
            }
        }
        
        public static string BottomRight {
            get {
                return ResourceManager.GetString("BottomRight", resourceCulture);
            }
        }
        
        public static string BucklingAnalysisFailed {
            get {
                return ResourceManager.GetString("BucklingAnalysisFailed", resourceCulture);
            }
        }
        
        public static string CavityTooLargeForBucklingAnalysis {
            get {
                return ResourceManager.GetString("CavityTooLargeForBucklingAnalysis", resourceCulture);
            }
        }
        
        public static string Center {
            get {
                return ResourceManager.GetString("Center", resourceCulture);
            }
        }
        
        public static string CONCRET_OVERLOAD_C30 {
            get {
                return ResourceManager.GetString("CONCRET_OVERLOAD_C30", resourceCulture);
            }
        }
        
        public static string CONCRET_OVERLOAD_C37 {
            get {
                return ResourceManager.GetString("CONCRET_OVERLOAD_C37", resourceCulture);
            }
        }
        
        public static string CONCRET_OVERLOAD_C60 {
            get {
                return ResourceManager.GetString("CONCRET_OVERLOAD_C60", resourceCulture);
            }
        }
        
        public static string ConcreteConeFailureFailed {
            get {
                return ResourceManager.GetString("ConcreteConeFailureFailed", resourceCulture);
            }
        }
        
        public static string ConsMSelected {
            get {
                return ResourceManager.GetString("ConsMSelected", resourceCulture);
            }
        }
        
        public static string DEADSAFTYFACTOR {
            get {
                return ResourceManager.GetString("DEADSAFTYFACTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The factor from degrees to radians (pi / 180), kept invariantly as text.
        /// </summary>
        public static double DegToRad {
            get {
                return double.Parse(ResourceManager.GetString("DegToRad", global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        public static string DistanceToEdgeTooSmall {
            get {
                return ResourceManager.GetString("DistanceToEdgeTooSmall", resourceCulture);
            }
        }
        
        public static string DistanceToEdgeTooSmallHFV {
            get {
                return ResourceManager.GetString("DistanceToEdgeTooSmallHFV", resourceCulture);
            }
        }
        
        public static string DS_DS_SL30_DIST {
            get {
                return ResourceManager.GetString("DS_DS_SL30_DIST", resourceCulture);
            }
        }
        
        public static string DS_Gravity_BL {
            get {
                return ResourceManager.GetString("DS_Gravity_BL", resourceCulture);
            }
        }
        
        public static string DS_Gravity_BR {
            get {
                return ResourceManager.GetString("DS_Gravity_BR", resourceCulture);
            }
        }
        
        public static string DS_Gravity_TL {
            get {
                return ResourceManager.GetString("DS_Gravity_TL", resourceCulture);
            }
        }
        
        public static string DS_Gravity_TR {
            get {
                return ResourceManager.GetString("DS_Gravity_TR", resourceCulture);
            }
        }
        
        public static string DS_MinDist_LR {
            get {
                return ResourceManager.GetString("DS_MinDist_LR", resourceCulture);
            }
        }
        
        public static string DS_MinThick {
            get {
                return ResourceManager.GetString("DS_MinThick", resourceCulture);
            }
        }
        
        public static string DS_NOTAVAILABLE {
            get {
                return ResourceManager.GetString("DS_NOTAVAILABLE", resourceCulture);
            }
        }
        
        public static string DS_SOCKET {
            get {
                return ResourceManager.GetString("DS_SOCKET", resourceCulture);
            }
        }
        
        public static string DS_Strenthening_Clash {
            get {
                return ResourceManager.GetString("DS_Strenthening_Clash", resourceCulture);
            }
        }
        
        public static string DSSL30_OVERLOAD {
            get {
                return ResourceManager.GetString("DSSL30_OVERLOAD", resourceCulture);
            }
        }
        
        public static string OBDETIA_ALPHA {
            get {
                return ResourceManager.GetString("OBDETIA_ALPHA", resourceCulture);
            }
        }
        
        public static string OBDETIA_BrMin_L {
            get {
                return ResourceManager.GetString("OBDETIA_BrMin_L", resourceCulture);
            }
        }
        
        public static string OBDETIA_BrMin_R {
            get {
                return ResourceManager.GetString("OBDETIA_BrMin_R", resourceCulture);
            }
        }
        
        public static string OBDETIA_CastInPartLength_L {
            get {
                return ResourceManager.GetString("OBDETIA_CastInPartLength_L", resourceCulture);
            }
        }
        
        public static string OBDETIA_CastInPartLength_R {
            get {
                return ResourceManager.GetString("OBDETIA_CastInPartLength_R", resourceCulture);
            }
        }
        
        public static string OBDETIA_CavityMin {
            get {
                return ResourceManager.GetString("OBDETIA_CavityMin", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_BL {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_BL", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_BR {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_BR", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_L {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_L", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_LR {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_LR", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_R {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_R", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_TL {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_TL", resourceCulture);
            }
        }
        
        public static string OBDETIA_CrMin_TR {
            get {
                return ResourceManager.GetString("OBDETIA_CrMin_TR", resourceCulture);
            }
        }
        
        public static string OBDETIA_DS_SL30_DIST {
            get {
                return ResourceManager.GetString("OBDETIA_DS_SL30_DIST", resourceCulture);
            }
        }
        
        public static string OBDETIA_Gravity_L {
            get {
                return ResourceManager.GetString("OBDETIA_Gravity_L", resourceCulture);
            }
        }
        
        public static string OBDETIA_Gravity_R {
            get {
                return ResourceManager.GetString("OBDETIA_Gravity_R", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBDSBL {
            get {
                return ResourceManager.GetString("OBDETIA_LBDSBL", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBDSBR {
            get {
                return ResourceManager.GetString("OBDETIA_LBDSBR", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBDSTL {
            get {
                return ResourceManager.GetString("OBDETIA_LBDSTL", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBDSTR {
            get {
                return ResourceManager.GetString("OBDETIA_LBDSTR", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBLONG {
            get {
                return ResourceManager.GetString("OBDETIA_LBLONG", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBREDADJUST {
            get {
                return ResourceManager.GetString("OBDETIA_LBREDADJUST", resourceCulture);
            }
        }
        
        public static string OBDETIA_LBSHORT {
            get {
                return ResourceManager.GetString("OBDETIA_LBSHORT", resourceCulture);
            }
        }
        
        public static string OBDETIA_OVERLOAD {
            get {
                return ResourceManager.GetString("OBDETIA_OVERLOAD", resourceCulture);
            }
        }
        
        public static string OBDETIA_OVERLOAD_SL30 {
            get {
                return ResourceManager.GetString("OBDETIA_OVERLOAD_SL30", resourceCulture);
            }
        }
        
        public static string OBDETIA_PanelThickMin {
            get {
                return ResourceManager.GetString("OBDETIA_PanelThickMin", resourceCulture);
            }
        }
        
        public static string OBDETIA_SL30_BottomEdge {
            get {
                return ResourceManager.GetString("OBDETIA_SL30_BottomEdge", resourceCulture);
            }
        }
        
        public static string OBDETIA3_CavityMax {
            get {
                return ResourceManager.GetString("OBDETIA3_CavityMax", resourceCulture);
            }
        }
        
        public static string OBDETIA5_CavityMax {
            get {
                return ResourceManager.GetString("OBDETIA5_CavityMax", resourceCulture);
            }
        }
        
        public static string OBDETIAOpeningDist {
            get {
                return ResourceManager.GetString("OBDETIAOpeningDist", resourceCulture);
            }
        }
        
        public static string FPASL30_ALPHA {
            get {
                return ResourceManager.GetString("FPASL30_ALPHA", resourceCulture);
            }
        }
        
        public static string HB_HINT {
            get {
                return ResourceManager.GetString("HB_HINT", resourceCulture);
            }
        }
        
        public static string HFV_OVERLOAD {
            get {
                return ResourceManager.GetString("HFV_OVERLOAD", resourceCulture);
            }
        }
        
        public static string HFV_PREFERREDFAILED {
            get {
                return ResourceManager.GetString("HFV_PREFERREDFAILED", resourceCulture);
            }
        }
        
        public static string HFV_THICKINVALID {
            get {
                return ResourceManager.GetString("HFV_THICKINVALID", resourceCulture);
            }
        }
        
        public static string HKZ_CAVITY {
            get {
                return ResourceManager.GetString("HKZ_CAVITY", resourceCulture);
            }
        }
        
        public static string HKZ_HINT {
            get {
                return ResourceManager.GetString("HKZ_HINT", resourceCulture);
            }
        }
        
        public static string HKZ_OVERLOAD {
            get {
                return ResourceManager.GetString("HKZ_OVERLOAD", resourceCulture);
            }
        }
        
        public static string InsideOpening {
            get {
                return ResourceManager.GetString("InsideOpening", resourceCulture);
            }
        }
        
        public static string INVALIDCAVITYLG {
            get {
                return ResourceManager.GetString("INVALIDCAVITYLG", resourceCulture);
            }
        }
        
        public static string LD_FRDOVERLOAD {
            get {
                return ResourceManager.GetString("LD_FRDOVERLOAD", resourceCulture);
            }
        }
        
        public static string LD_OVERLOAD {
            get {
                return ResourceManager.GetString("LD_OVERLOAD", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftAnchor {
            get {
                return ResourceManager.GetString("LeftAnchor", resourceCulture);
            }
        }
        
        public static string LIVESAFTYFACTOR {
            get {
                return ResourceManager.GetString("LIVESAFTYFACTOR", resourceCulture);
            }
        }
        
        public static string NoValidFixing {
            get {
                return ResourceManager.GetString("NoValidFixing", resourceCulture);
            }
        }
        
        public static string OnRequest {
            get {
                return ResourceManager.GetString("OnRequest", resourceCulture);
            }
        }
        
        public static string OutsidePanel {
            get {
                return ResourceManager.GetString("OutsidePanel", resourceCulture);
            }
        }
        
        public static string PunchingShearCheckFailed {
            get {
                return ResourceManager.GetString("PunchingShearCheckFailed", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightAnchor {
            get {
                return ResourceManager.GetString("RightAnchor", resourceCulture);
            }
        }
        
        public static string SL30_Cavity {
            get {
                return ResourceManager.GetString("SL30_Cavity", resourceCulture);
            }
        }
        
        public static string SL30_CavityMin {
            get {
                return ResourceManager.GetString("SL30_CavityMin", resourceCulture);
            }
        }
        
        public static string SL30_CavityMinLD {
            get {
                return ResourceManager.GetString("SL30_CavityMinLD", resourceCulture);
            }
        }
        
        public static string SPV_CAVITY {
            get {
                return ResourceManager.GetString("SPV_CAVITY", resourceCulture);
            }
        }
        
        public static string SPV_HINT {
            get {
                return ResourceManager.GetString("SPV_HINT", resourceCulture);
            }
        }
        
        public static string SPV_OVERLOAD {
            get {
                return ResourceManager.GetString("SPV_OVERLOAD", resourceCulture);
            }
        }
        
        public static string StrentheningCavity {
            get {
                return ResourceManager.GetString("StrentheningCavity", resourceCulture);
            }
        }
        
        public static string SUCTION_HINT {
            get {
                return ResourceManager.GetString("SUCTION_HINT", resourceCulture);
            }
        }
        
        public static string TFPAnalysisFailed {
            get {
                return ResourceManager.GetString("TFPAnalysisFailed", resourceCulture);
            }
        }
        
        public static string TooCloseToOpening {
            get {
                return ResourceManager.GetString("TooCloseToOpening", resourceCulture);
            }
        }
        
        public static string TopLeft {
            get {
                return ResourceManager.GetString("TopLeft", resourceCulture);
            }
        }
        
        public static string TopRight {
            get {
                return ResourceManager.GetString("TopRight", resourceCulture);
            }
        }
        
        public static string Unexpected_Error_DS {
            get {
                return ResourceManager.GetString("Unexpected_Error_DS", resourceCulture);
            }
        }
        
        public static string Unexpected_Error_OBDETIA {
            get {
                return ResourceManager.GetString("Unexpected_Error_OBDETIA", resourceCulture);
            }
        }
        
        public static string WDI_OVERLOAD {
            get {
                return ResourceManager.GetString("WDI_OVERLOAD", resourceCulture);
            }
        }
        
        public static string WDIWDK_HINT {
            get {
                return ResourceManager.GetString("WDIWDK_HINT", resourceCulture);
            }
        }
    }
}
