namespace OBDETIA.ViewModel.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeneralResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneralResource() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OBDETIA.ViewModel.Resources.GeneralResource", typeof(GeneralResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die aktuelle CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add ähnelt.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchor ähnelt.
        /// </summary>
        public static string Anchor_Label {
            get {
                return ResourceManager.GetString("Anchor_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verankerung ähnelt.
        /// </summary>
        public static string AnchorHeader {
            get {
                return ResourceManager.GetString("AnchorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &apos;Anchor Input&apos; ähnelt.
        /// </summary>
        public static string AnchorInput {
            get {
                return ResourceManager.GetString("AnchorInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &apos;Anchor Select&apos; ähnelt.
        /// </summary>
        public static string AnchorSelect {
            get {
                return ResourceManager.GetString("AnchorSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select Anchors ähnelt.
        /// </summary>
        public static string AnchorselectHeader {
            get {
                return ResourceManager.GetString("AnchorselectHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchor Select ähnelt.
        /// </summary>
        public static string AnchorSelection {
            get {
                return ResourceManager.GetString("AnchorSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply ähnelt.
        /// </summary>
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AR ähnelt.
        /// </summary>
        public static string ArLabel {
            get {
                return ResourceManager.GetString("ArLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string ArticleName {
            get {
                return ResourceManager.GetString("ArticleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assembly Instructions ähnelt.
        /// </summary>
        public static string AssemblyInstruction {
            get {
                return ResourceManager.GetString("AssemblyInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Author ähnelt.
        /// </summary>
        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Back ähnelt.
        /// </summary>
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Backside ähnelt.
        /// </summary>
        public static string BackSide {
            get {
                return ResourceManager.GetString("BackSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Base ähnelt.
        /// </summary>
        public static string BasePt {
            get {
                return ResourceManager.GetString("BasePt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Base Side ähnelt.
        /// </summary>
        public static string BaseSide {
            get {
                return ResourceManager.GetString("BaseSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die flexural tensile strength ähnelt.
        /// </summary>
        public static string BendingTensileStrength {
            get {
                return ResourceManager.GetString("BendingTensileStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BKN ähnelt.
        /// </summary>
        public static string BKN_label {
            get {
                return ResourceManager.GetString("BKN_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bill of Materials contains all used fixings. Please order them in the required quantities. ähnelt.
        /// </summary>
        public static string BOMHint {
            get {
                return ResourceManager.GetString("BOMHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bottom ähnelt.
        /// </summary>
        public static string Bottom_Label {
            get {
                return ResourceManager.GetString("Bottom_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bottom Left ähnelt.
        /// </summary>
        public static string BottomLeft {
            get {
                return ResourceManager.GetString("BottomLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bottom Right ähnelt.
        /// </summary>
        public static string BottomRight {
            get {
                return ResourceManager.GetString("BottomRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Br ähnelt.
        /// </summary>
        public static string Br_Label {
            get {
                return ResourceManager.GetString("Br_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Building ähnelt.
        /// </summary>
        public static string BuildingFixing_Header {
            get {
                return ResourceManager.GetString("BuildingFixing_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die c.a.l.c.u.l.a.t.e.d ähnelt.
        /// </summary>
        public static string caculated_label {
            get {
                return ResourceManager.GetString("caculated_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die c.a.l.c.u.l.a.t.i.n.g ähnelt.
        /// </summary>
        public static string calculating {
            get {
                return ResourceManager.GetString("calculating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calculation Results ähnelt.
        /// </summary>
        public static string Calculation {
            get {
                return ResourceManager.GetString("Calculation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CCF ähnelt.
        /// </summary>
        public static string CCF_label {
            get {
                return ResourceManager.GetString("CCF_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Clear ähnelt.
        /// </summary>
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string ComponentB {
            get {
                return ResourceManager.GetString("ComponentB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string ComponentE {
            get {
                return ResourceManager.GetString("ComponentE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string ComponentF {
            get {
                return ResourceManager.GetString("ComponentF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string ComponentM {
            get {
                return ResourceManager.GetString("ComponentM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string ComponentR {
            get {
                return ResourceManager.GetString("ComponentR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete cover ähnelt.
        /// </summary>
        public static string ConcretCover {
            get {
                return ResourceManager.GetString("ConcretCover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Description  of  concrete member ähnelt.
        /// </summary>
        public static string ConcretDescription {
            get {
                return ResourceManager.GetString("ConcretDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete ähnelt.
        /// </summary>
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete condition ähnelt.
        /// </summary>
        public static string ConcreteCondition {
            get {
                return ResourceManager.GetString("ConcreteCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete cracked ähnelt.
        /// </summary>
        public static string ConcreteCracked {
            get {
                return ResourceManager.GetString("ConcreteCracked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete Settings ähnelt.
        /// </summary>
        public static string ConcretHeader {
            get {
                return ResourceManager.GetString("ConcretHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete reinforcement ähnelt.
        /// </summary>
        public static string ConcretReinforce {
            get {
                return ResourceManager.GetString("ConcretReinforce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete reinforcement ähnelt.
        /// </summary>
        public static string ConcretReinforceD {
            get {
                return ResourceManager.GetString("ConcretReinforceD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete reinforcement ähnelt.
        /// </summary>
        public static string ConcretReinforceLabel {
            get {
                return ResourceManager.GetString("ConcretReinforceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Specific weight of concrete ähnelt.
        /// </summary>
        public static string ConcretSpecificWeight {
            get {
                return ResourceManager.GetString("ConcretSpecificWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Construction ähnelt.
        /// </summary>
        public static string Construct {
            get {
                return ResourceManager.GetString("Construct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Contact us ähnelt.
        /// </summary>
        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please contact us if you have any question or advice about using the OBDETIA and the Wall Fixing module. We will answer your E-Mails within three business days. ähnelt.
        /// </summary>
        public static string ContactUSDesc {
            get {
                return ResourceManager.GetString("ContactUSDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deadweight ähnelt.
        /// </summary>
        public static string deadweight {
            get {
                return ResourceManager.GetString("deadweight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deadweight ähnelt.
        /// </summary>
        public static string deadweight_label {
            get {
                return ResourceManager.GetString("deadweight_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dense reinforcement ähnelt.
        /// </summary>
        public static string DenseReinforcement {
            get {
                return ResourceManager.GetString("DenseReinforcement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Design Code ähnelt.
        /// </summary>
        public static string Designcode {
            get {
                return ResourceManager.GetString("Designcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dimension ähnelt.
        /// </summary>
        public static string DimensionHeader {
            get {
                return ResourceManager.GetString("DimensionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DIN1055-100 ähnelt.
        /// </summary>
        public static string din1055_label {
            get {
                return ResourceManager.GetString("din1055_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dist ähnelt.
        /// </summary>
        public static string dist_label {
            get {
                return ResourceManager.GetString("dist_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die double hook ähnelt.
        /// </summary>
        public static string DoubleHFVLabel {
            get {
                return ResourceManager.GetString("DoubleHFVLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Extra Forces Alignment ähnelt.
        /// </summary>
        public static string DowelExtraloads {
            get {
                return ResourceManager.GetString("DowelExtraloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dowel Fixing ähnelt.
        /// </summary>
        public static string Dowelfixing {
            get {
                return ResourceManager.GetString("Dowelfixing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Additional load to dowels ähnelt.
        /// </summary>
        public static string DowelLoadInfo {
            get {
                return ResourceManager.GetString("DowelLoadInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dowel Fixings ähnelt.
        /// </summary>
        public static string DowelLoadsDlgTitel {
            get {
                return ResourceManager.GetString("DowelLoadsDlgTitel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Distance Ds to each other ähnelt.
        /// </summary>
        public static string DS_MinDist_DS {
            get {
                return ResourceManager.GetString("DS_MinDist_DS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DSN ähnelt.
        /// </summary>
        public static string DSN_label {
            get {
                return ResourceManager.GetString("DSN_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Special construction proof ähnelt.
        /// </summary>
        public static string DSSpecialConstProof {
            get {
                return ResourceManager.GetString("DSSpecialConstProof", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Item Number ähnelt.
        /// </summary>
        public static string DT_ArticalNr {
            get {
                return ResourceManager.GetString("DT_ArticalNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TIG-WELDING MUST BE USED! ähnelt.
        /// </summary>
        public static string DT_AUSSPARUNGSKOERPER {
            get {
                return ResourceManager.GetString("DT_AUSSPARUNGSKOERPER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BLACK(IDENT No.BAC25) ähnelt.
        /// </summary>
        public static string DT_Black {
            get {
                return ResourceManager.GetString("DT_Black", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BLUE(IDENT No. BAC29) ähnelt.
        /// </summary>
        public static string DT_Blue {
            get {
                return ResourceManager.GetString("DT_Blue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BROWN(IDENT No. BAC36) ähnelt.
        /// </summary>
        public static string DT_Brown {
            get {
                return ResourceManager.GetString("DT_Brown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die COLOR CODING FOR STIRRUP ähnelt.
        /// </summary>
        public static string DT_COLORCODING {
            get {
                return ResourceManager.GetString("DT_COLORCODING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die spiral hoop reinforcement ähnelt.
        /// </summary>
        public static string DT_Dorn {
            get {
                return ResourceManager.GetString("DT_Dorn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BEARING PLATE  ähnelt.
        /// </summary>
        public static string DT_DRUCKPLATTE {
            get {
                return ResourceManager.GetString("DT_DRUCKPLATTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FIXED MANDREL : [AGA10 ähnelt.
        /// </summary>
        public static string DT_FesterDorn {
            get {
                return ResourceManager.GetString("DT_FesterDorn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CONCRETE RECESSED BAR ähnelt.
        /// </summary>
        public static string DT_GEOTITLE {
            get {
                return ResourceManager.GetString("DT_GEOTITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DOUBLE CONCRETE RECESS ähnelt.
        /// </summary>
        public static string DT_GEOTITLE_DS {
            get {
                return ResourceManager.GetString("DT_GEOTITLE_DS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GREEN(IDENT No.BAC86) ähnelt.
        /// </summary>
        public static string DT_Green {
            get {
                return ResourceManager.GetString("DT_Green", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BACK Ident-No. XXXX ähnelt.
        /// </summary>
        public static string DT_HFVKappeM {
            get {
                return ResourceManager.GetString("DT_HFVKappeM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TOP Ident-No. XXXX ähnelt.
        /// </summary>
        public static string DT_HFVKappeO {
            get {
                return ResourceManager.GetString("DT_HFVKappeO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BOTTOM Ident-No. XXXX ähnelt.
        /// </summary>
        public static string DT_HFVKappeU {
            get {
                return ResourceManager.GetString("DT_HFVKappeU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CORNER ANGLE CONSTRUCTION MUST BE TAKEN INTO ACCOUNT! KANTENSCHUTZWINKEL erforderlich, wenn Schlitzband kein Eckband hat! ähnelt.
        /// </summary>
        public static string DT_KANTENSCHUTZWINKEL {
            get {
                return ResourceManager.GetString("DT_KANTENSCHUTZWINKEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TOP Ident-No. XXXX ähnelt.
        /// </summary>
        public static string DT_Kappe {
            get {
                return ResourceManager.GetString("DT_Kappe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OBLONG BEARING PLATE ähnelt.
        /// </summary>
        public static string DT_Langlochplatte {
            get {
                return ResourceManager.GetString("DT_Langlochplatte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LOAD GROUPING ähnelt.
        /// </summary>
        public static string DT_LOADGROUP {
            get {
                return ResourceManager.GetString("DT_LOADGROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PERFORATED STRIP ähnelt.
        /// </summary>
        public static string DT_LOCHBAND {
            get {
                return ResourceManager.GetString("DT_LOCHBAND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MORTAR/CONCRETE SHEATH ähnelt.
        /// </summary>
        public static string DT_Moertelhuelse {
            get {
                return ResourceManager.GetString("DT_Moertelhuelse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NUT ähnelt.
        /// </summary>
        public static string DT_MUTTER {
            get {
                return ResourceManager.GetString("DT_MUTTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ORANGE: (IDENT No. BAC24) ähnelt.
        /// </summary>
        public static string DT_Orange {
            get {
                return ResourceManager.GetString("DT_Orange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SLEEVE ähnelt.
        /// </summary>
        public static string DT_Ovalhuelse {
            get {
                return ResourceManager.GetString("DT_Ovalhuelse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FSS SLEEVE ähnelt.
        /// </summary>
        public static string DT_Passhuelse {
            get {
                return ResourceManager.GetString("DT_Passhuelse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die INSERT BOLT ähnelt.
        /// </summary>
        public static string DT_PENDELBOLZEN {
            get {
                return ResourceManager.GetString("DT_PENDELBOLZEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RED(IDENT No.BAC55) ähnelt.
        /// </summary>
        public static string DT_Red {
            get {
                return ResourceManager.GetString("DT_Red", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FLUSH WITH CONC. GRADE :  ähnelt.
        /// </summary>
        public static string DT_ROHBAUSEITIG {
            get {
                return ResourceManager.GetString("DT_ROHBAUSEITIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPIRAL STIRRUP ähnelt.
        /// </summary>
        public static string DT_Spiralbewehrung {
            get {
                return ResourceManager.GetString("DT_Spiralbewehrung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CLIMBING BAR ähnelt.
        /// </summary>
        public static string DT_STEIGBUEGEL {
            get {
                return ResourceManager.GetString("DT_STEIGBUEGEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die STIRRUP ähnelt.
        /// </summary>
        public static string DT_STIRRUP {
            get {
                return ResourceManager.GetString("DT_STIRRUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 nmax= 300 1/min. ähnelt.
        /// </summary>
        public static string DT_TIGHTENINGTORQUE {
            get {
                return ResourceManager.GetString("DT_TIGHTENINGTORQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EARRY BAR ähnelt.
        /// </summary>
        public static string DT_TRAGARM {
            get {
                return ResourceManager.GetString("DT_TRAGARM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ANGLE ähnelt.
        /// </summary>
        public static string DT_UMLENKWINKEL {
            get {
                return ResourceManager.GetString("DT_UMLENKWINKEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LOCKING BOLT ähnelt.
        /// </summary>
        public static string DT_VERRIEGELUNGSBOLZEN {
            get {
                return ResourceManager.GetString("DT_VERRIEGELUNGSBOLZEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WHITE(IDENT No. BAC28) ähnelt.
        /// </summary>
        public static string DT_White {
            get {
                return ResourceManager.GetString("DT_White", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Torque wrench ähnelt.
        /// </summary>
        public static string DT_WRENCH_E {
            get {
                return ResourceManager.GetString("DT_WRENCH_E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Torque wrench ähnelt.
        /// </summary>
        public static string DT_WRENCH_M {
            get {
                return ResourceManager.GetString("DT_WRENCH_M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die YELLOW(IDENT No.BAC82) ähnelt.
        /// </summary>
        public static string DT_Yellow {
            get {
                return ResourceManager.GetString("DT_Yellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Component ähnelt.
        /// </summary>
        public static string Elementplan {
            get {
                return ResourceManager.GetString("Elementplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EN1991-1-1 ähnelt.
        /// </summary>
        public static string EN1991_1_label {
            get {
                return ResourceManager.GetString("EN1991_1_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Errors ähnelt.
        /// </summary>
        public static string Errors {
            get {
                return ResourceManager.GetString("Errors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die horizontal extra force ähnelt.
        /// </summary>
        public static string extraHLoad_label {
            get {
                return ResourceManager.GetString("extraHLoad_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die With this tool, you can apply additional forces to the dowels, which can promote the leveling and alignment of the panel. Manage these forces under &quot;Additional Forces Alignment&quot; ähnelt.
        /// </summary>
        public static string ExtraloadInfoText {
            get {
                return ResourceManager.GetString("ExtraloadInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die vertical extra force ähnelt.
        /// </summary>
        public static string extraVLoad_label {
            get {
                return ResourceManager.GetString("extraVLoad_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ÜBERFLIEGENDE PLATTE ähnelt.
        /// </summary>
        public static string FEMPlate {
            get {
                return ResourceManager.GetString("FEMPlate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die horizontal wind anchor force ähnelt.
        /// </summary>
        public static string fhg_label {
            get {
                return ResourceManager.GetString("fhg_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die horizontal anchor force via direkt pull-out failure ähnelt.
        /// </summary>
        public static string fhwd_label {
            get {
                return ResourceManager.GetString("fhwd_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die horizontal anchor force ähnelt.
        /// </summary>
        public static string fhws_label {
            get {
                return ResourceManager.GetString("fhws_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Criteria 1 ähnelt.
        /// </summary>
        public static string Fix1Label {
            get {
                return ResourceManager.GetString("Fix1Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Criteria 2 ähnelt.
        /// </summary>
        public static string Fix2Label {
            get {
                return ResourceManager.GetString("Fix2Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixing ähnelt.
        /// </summary>
        public static string fixing_label {
            get {
                return ResourceManager.GetString("fixing_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The calculation based on the following Code : ähnelt.
        /// </summary>
        public static string FixingAdvice0 {
            get {
                return ResourceManager.GetString("FixingAdvice0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This fixing set is appropriate for all applications of weight bearing and non-weight bearing fixings, arising from the vertical loads approval. ähnelt.
        /// </summary>
        public static string FixingAdvice1 {
            get {
                return ResourceManager.GetString("FixingAdvice1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The static calculation has been performed in accordance with the design codes. The documented results will show the use of the particular system, which have been adopted. ähnelt.
        /// </summary>
        public static string FixingAdvice2 {
            get {
                return ResourceManager.GetString("FixingAdvice2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Chanel Bolt ähnelt.
        /// </summary>
        public static string FixingType_Chanel {
            get {
                return ResourceManager.GetString("FixingType_Chanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hexagonal connector with Bolt and washer ähnelt.
        /// </summary>
        public static string FixingType_HBBZ {
            get {
                return ResourceManager.GetString("FixingType_HBBZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hexagonal connector with Nut ähnelt.
        /// </summary>
        public static string FixingType_HBVMZ {
            get {
                return ResourceManager.GetString("FixingType_HBVMZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No Selection ähnelt.
        /// </summary>
        public static string FixingType_NoSelection {
            get {
                return ResourceManager.GetString("FixingType_NoSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixing with ähnelt.
        /// </summary>
        public static string FixingWith {
            get {
                return ResourceManager.GetString("FixingWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Forward ähnelt.
        /// </summary>
        public static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OBDETIA Anchor ähnelt.
        /// </summary>
        public static string OBDETIAAnchor {
            get {
                return ResourceManager.GetString("OBDETIAAnchor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OBDETIA Help ähnelt.
        /// </summary>
        public static string OBDETIAHelp {
            get {
                return ResourceManager.GetString("OBDETIAHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You can get support through our OBDETIA Anchor forum. If you don&apos;t have an account, Please register first. You can also send an E-Mail if your request is confidential or this forum is unavailable. ähnelt.
        /// </summary>
        public static string OBDETIAHelpDesc {
            get {
                return ResourceManager.GetString("OBDETIAHelpDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radial deformation ähnelt.
        /// </summary>
        public static string FPASETZUNG {
            get {
                return ResourceManager.GetString("FPASETZUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frontside ähnelt.
        /// </summary>
        public static string FrontSide {
            get {
                return ResourceManager.GetString("FrontSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeneralSettings ähnelt.
        /// </summary>
        public static string GeneralHeader {
            get {
                return ResourceManager.GetString("GeneralHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die General information ähnelt.
        /// </summary>
        public static string GeneralInfo0 {
            get {
                return ResourceManager.GetString("GeneralInfo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die General information to insert wind anchors ähnelt.
        /// </summary>
        public static string GeneralInfo1 {
            get {
                return ResourceManager.GetString("GeneralInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die General information ähnelt.
        /// </summary>
        public static string GeneralInfo2 {
            get {
                return ResourceManager.GetString("GeneralInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeometryHeight ähnelt.
        /// </summary>
        public static string GeometryHeader {
            get {
                return ResourceManager.GetString("GeometryHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 8mm ähnelt.
        /// </summary>
        public static string GrainSize8 {
            get {
                return ResourceManager.GetString("GrainSize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Graphic Input ähnelt.
        /// </summary>
        public static string GraphicInput {
            get {
                return ResourceManager.GetString("GraphicInput", resourceCulture);
            }
        }
        
        public static string DALNONOCompany {
            get {
                return ResourceManager.GetString("DALNONOCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HAType-SC ähnelt.
        /// </summary>
        public static string HAType_SC {
            get {
                return ResourceManager.GetString("HAType_SC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HFV ähnelt.
        /// </summary>
        public static string HFV_Label {
            get {
                return ResourceManager.GetString("HFV_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please note that the calculation will use the entered reinforcement only for calculation purposes. ähnelt.
        /// </summary>
        public static string HFV_PREFERREDFAILED {
            get {
                return ResourceManager.GetString("HFV_PREFERREDFAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HFVB ähnelt.
        /// </summary>
        public static string HFVB_Label {
            get {
                return ResourceManager.GetString("HFVB_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HINT ähnelt.
        /// </summary>
        public static string HINT {
            get {
                return ResourceManager.GetString("HINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that handling safe (Z88 type) need at least one stirrup HFV_RE is not satisfied. ähnelt.
        /// </summary>
        public static string HintHFVReRqd {
            get {
                return ResourceManager.GetString("HintHFVReRqd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchors must withstand vertical loads in the project state, including the vertical component summation of the resultant force generated by panel geometry, connection movements and the extra load applied to connections. Please put the ல on the lower toolbar and select double connection instead. ähnelt.
        /// </summary>
        public static string HINTSETZUNG {
            get {
                return ResourceManager.GetString("HINTSETZUNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that calculate reinforcement per Z5.6 does not apply in accordance with panel type and static system. ähnelt.
        /// </summary>
        public static string HintVEd5Z5AZ {
            get {
                return ResourceManager.GetString("HintVEd5Z5AZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die H-Load ähnelt.
        /// </summary>
        public static string HLoad {
            get {
                return ResourceManager.GetString("HLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchors must withstand horizontal loads in the project state, resulting from stiffening function, dynamic loads and other horizontal loads. ähnelt.
        /// </summary>
        public static string Ho_Label {
            get {
                return ResourceManager.GetString("Ho_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Horizontal Anchor ähnelt.
        /// </summary>
        public static string HorAnchor {
            get {
                return ResourceManager.GetString("HorAnchor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die H(-Hu) ähnelt.
        /// </summary>
        public static string Hu_Label {
            get {
                return ResourceManager.GetString("Hu_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The anchor setting has to be withstood during transportation and assembly (load case K1). ähnelt.
        /// </summary>
        public static string Hx_Label {
            get {
                return ResourceManager.GetString("Hx_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inputtyp ähnelt.
        /// </summary>
        public static string Inputtyp_label {
            get {
                return ResourceManager.GetString("Inputtyp_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die One span girder with end fixings/ one span beam with two openings ähnelt.
        /// </summary>
        public static string L1_Label {
            get {
                return ResourceManager.GetString("L1_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Multi-span uninterrupted girder / Single open with 2 fixings on each location/multi-span beam with multi-openings ähnelt.
        /// </summary>
        public static string L2_Label {
            get {
                return ResourceManager.GetString("L2_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Structure not fully braced, circumferential ties ähnelt.
        /// </summary>
        public static string L3_Label {
            get {
                return ResourceManager.GetString("L3_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply ähnelt.
        /// </summary>
        public static string Label_Apply {
            get {
                return ResourceManager.GetString("Label_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die building width ähnelt.
        /// </summary>
        public static string Label_BuildingB {
            get {
                return ResourceManager.GetString("Label_BuildingB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Building depth in wind direction ähnelt.
        /// </summary>
        public static string Label_BuildingD {
            get {
                return ResourceManager.GetString("Label_BuildingD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height of building ähnelt.
        /// </summary>
        public static string Label_BuildingH {
            get {
                return ResourceManager.GetString("Label_BuildingH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string Label_Cancel {
            get {
                return ResourceManager.GetString("Label_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export ähnelt.
        /// </summary>
        public static string Label_Export {
            get {
                return ResourceManager.GetString("Label_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die load area ähnelt.
        /// </summary>
        public static string Label_LoadArea {
            get {
                return ResourceManager.GetString("Label_LoadArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Method ähnelt.
        /// </summary>
        public static string Label_Methode {
            get {
                return ResourceManager.GetString("Label_Methode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Print ähnelt.
        /// </summary>
        public static string Label_Print {
            get {
                return ResourceManager.GetString("Label_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ref. Height ähnelt.
        /// </summary>
        public static string Label_ReferencedHeight {
            get {
                return ResourceManager.GetString("Label_ReferencedHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Site attitude ähnelt.
        /// </summary>
        public static string Label_SiteAttitude {
            get {
                return ResourceManager.GetString("Label_SiteAttitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Terrain ähnelt.
        /// </summary>
        public static string Label_Terrain {
            get {
                return ResourceManager.GetString("Label_Terrain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Themes ähnelt.
        /// </summary>
        public static string Label_Themes {
            get {
                return ResourceManager.GetString("Label_Themes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wall zone ähnelt.
        /// </summary>
        public static string Label_Wallzone {
            get {
                return ResourceManager.GetString("Label_Wallzone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pressure ähnelt.
        /// </summary>
        public static string Label_WindPressure {
            get {
                return ResourceManager.GetString("Label_WindPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suction ähnelt.
        /// </summary>
        public static string Label_WindSuction {
            get {
                return ResourceManager.GetString("Label_WindSuction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind zone ähnelt.
        /// </summary>
        public static string Label_Windzone {
            get {
                return ResourceManager.GetString("Label_Windzone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LD-NR. ähnelt.
        /// </summary>
        public static string LDBez {
            get {
                return ResourceManager.GetString("LDBez", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LD-Consecutive number ähnelt.
        /// </summary>
        public static string LDLabel {
            get {
                return ResourceManager.GetString("LDLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchors must withstand loads during transportation, assembly and setting conditions which are possible. ähnelt.
        /// </summary>
        public static string LDOnSite {
            get {
                return ResourceManager.GetString("LDOnSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Structural analysis of LOAD CASE 2 has been provided, ensuring that the anchors are placed correctly devoid of defects and with no obstructions that could impair their intended function. This should particularly take into account the specific direct to build drilling instructions i.e. pitch dimensions, edge margins and minimum thickness of concrete and wall thickness at any concrete openings. ähnelt.
        /// </summary>
        public static string LDOnSiteProof {
            get {
                return ResourceManager.GetString("LDOnSiteProof", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Left ähnelt.
        /// </summary>
        public static string Left_Label {
            get {
                return ResourceManager.GetString("Left_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2 Dowels left side ähnelt.
        /// </summary>
        public static string leftdowel_label {
            get {
                return ResourceManager.GetString("leftdowel_label", resourceCulture);
            }
        }
        
        public static string MeldatorCompany {
            get {
                return ResourceManager.GetString("MeldatorCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that there's no single friction sleeve failed in all load cases is not satisfied. ähnelt.
        /// </summary>
        public static string LIFTOFFFAILD {
            get {
                return ResourceManager.GetString("LIFTOFFFAILD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loadcase ähnelt.
        /// </summary>
        public static string Loadcase {
            get {
                return ResourceManager.GetString("Loadcase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load Group ähnelt.
        /// </summary>
        public static string LoadGrp {
            get {
                return ResourceManager.GetString("LoadGrp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loads ähnelt.
        /// </summary>
        public static string LoadsHeader {
            get {
                return ResourceManager.GetString("LoadsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die I ähnelt.
        /// </summary>
        public static string MatCat1 {
            get {
                return ResourceManager.GetString("MatCat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die II ähnelt.
        /// </summary>
        public static string MatCat2 {
            get {
                return ResourceManager.GetString("MatCat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die III ähnelt.
        /// </summary>
        public static string MatCat3 {
            get {
                return ResourceManager.GetString("MatCat3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IV ähnelt.
        /// </summary>
        public static string MatCat4 {
            get {
                return ResourceManager.GetString("MatCat4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die V ähnelt.
        /// </summary>
        public static string MatCat5 {
            get {
                return ResourceManager.GetString("MatCat5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that the maximum aggregate size is between 16mm and 32mm so have to use two layers of |196 is not satisfied. ähnelt.
        /// </summary>
        public static string MaxGrainSize {
            get {
                return ResourceManager.GetString("MaxGrainSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max permissible height of the anchor field per panel due to wind is ähnelt.
        /// </summary>
        public static string MaxH_G_Z {
            get {
                return ResourceManager.GetString("MaxH_G_Z", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max permissible length of the anchor field per panel due to wind is ähnelt.
        /// </summary>
        public static string MaxV_G_Z {
            get {
                return ResourceManager.GetString("MaxV_G_Z", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Combined reports ähnelt.
        /// </summary>
        public static string MergedReportHint {
            get {
                return ResourceManager.GetString("MergedReportHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Combined Report ähnelt.
        /// </summary>
        public static string MergedReportTitle {
            get {
                return ResourceManager.GetString("MergedReportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Min permissible height of the anchor field per panel due to wind is ähnelt.
        /// </summary>
        public static string MinH_G_Z {
            get {
                return ResourceManager.GetString("MinH_G_Z", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Min permissible length of the anchor field per panel due to wind is ähnelt.
        /// </summary>
        public static string MinV_G_Z {
            get {
                return ResourceManager.GetString("MinV_G_Z", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die More Activities ähnelt.
        /// </summary>
        public static string MoreDalnono {
            get {
                return ResourceManager.GetString("MoreDalnono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die More activities will going to open in your default browser. Please make sure that you have access to the Internet. ähnelt.
        /// </summary>
        public static string MoreDalnonoDesc {
            get {
                return ResourceManager.GetString("MoreDalnonoDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die None ähnelt.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Not all single proofs are successful ähnelt.
        /// </summary>
        public static string NotAllSingleProofsAreSuccessful {
            get {
                return ResourceManager.GetString("NotAllSingleProofsAreSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Number of (according to fixing type) panels is at least ähnelt.
        /// </summary>
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nr ähnelt.
        /// </summary>
        public static string NumberShort {
            get {
                return ResourceManager.GetString("NumberShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die One span beam with two openings in DIN 1045-1 ähnelt.
        /// </summary>
        public static string OneSpanBeam {
            get {
                return ResourceManager.GetString("OneSpanBeam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die On request ähnelt.
        /// </summary>
        public static string OnRequest {
            get {
                return ResourceManager.GetString("OnRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die window munion ähnelt.
        /// </summary>
        public static string Opening_label {
            get {
                return ResourceManager.GetString("Opening_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Order No ähnelt.
        /// </summary>
        public static string OrderNo {
            get {
                return ResourceManager.GetString("OrderNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OverLoad ähnelt.
        /// </summary>
        public static string OVERLOAD {
            get {
                return ResourceManager.GetString("OVERLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pg ähnelt.
        /// </summary>
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Part list ähnelt.
        /// </summary>
        public static string PartlistHeader {
            get {
                return ResourceManager.GetString("PartlistHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Principal turning force ähnelt.
        /// </summary>
        public static string PHI_reN {
            get {
                return ResourceManager.GetString("PHI_reN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pos ähnelt.
        /// </summary>
        public static string Pos {
            get {
                return ResourceManager.GetString("Pos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pos Select ähnelt.
        /// </summary>
        public static string PosSelect {
            get {
                return ResourceManager.GetString("PosSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position Select ähnelt.
        /// </summary>
        public static string PosSelection {
            get {
                return ResourceManager.GetString("PosSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Preselection (Reference fixing) ähnelt.
        /// </summary>
        public static string PreselectionFix {
            get {
                return ResourceManager.GetString("PreselectionFix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pressure ähnelt.
        /// </summary>
        public static string Presssure {
            get {
                return ResourceManager.GetString("Presssure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PrjNr ähnelt.
        /// </summary>
        public static string PrjNr {
            get {
                return ResourceManager.GetString("PrjNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project ähnelt.
        /// </summary>
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project Explorer ähnelt.
        /// </summary>
        public static string ProjectExplorer {
            get {
                return ResourceManager.GetString("ProjectExplorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project No. ähnelt.
        /// </summary>
        public static string ProjectNumber {
            get {
                return ResourceManager.GetString("ProjectNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proof ähnelt.
        /// </summary>
        public static string ProofDetails {
            get {
                return ResourceManager.GetString("ProofDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proof details on wind anchors ähnelt.
        /// </summary>
        public static string ProofDetailsDS {
            get {
                return ResourceManager.GetString("ProofDetailsDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proof details on OBDETIA anchors ähnelt.
        /// </summary>
        public static string ProofDetailsOBDETIA {
            get {
                return ResourceManager.GetString("ProofDetailsOBDETIA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Propanel ähnelt.
        /// </summary>
        public static string ProPanel {
            get {
                return ResourceManager.GetString("ProPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Propos ähnelt.
        /// </summary>
        public static string ProPos {
            get {
                return ResourceManager.GetString("ProPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reinforcement type ähnelt.
        /// </summary>
        public static string ReinforcementType {
            get {
                return ResourceManager.GetString("ReinforcementType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remark ähnelt.
        /// </summary>
        public static string Remark {
            get {
                return ResourceManager.GetString("Remark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove ähnelt.
        /// </summary>
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Required ähnelt.
        /// </summary>
        public static string Required {
            get {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restraint tie ähnelt.
        /// </summary>
        public static string RestraintTie {
            get {
                return ResourceManager.GetString("RestraintTie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calculation Results ähnelt.
        /// </summary>
        public static string ResultsHeader {
            get {
                return ResourceManager.GetString("ResultsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Result ähnelt.
        /// </summary>
        public static string ResultTitle {
            get {
                return ResourceManager.GetString("ResultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Right ähnelt.
        /// </summary>
        public static string Right_Label {
            get {
                return ResourceManager.GetString("Right_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2 Dowels right side ähnelt.
        /// </summary>
        public static string rightdowel_label {
            get {
                return ResourceManager.GetString("rightdowel_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radial safety load ähnelt.
        /// </summary>
        public static string RLoad {
            get {
                return ResourceManager.GetString("RLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2 Pieces ähnelt.
        /// </summary>
        public static string RS2Pieces {
            get {
                return ResourceManager.GetString("RS2Pieces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Characteristic anchor forces according to codes ähnelt.
        /// </summary>
        public static string RSAnchorForces {
            get {
                return ResourceManager.GetString("RSAnchorForces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DIBt approval number ähnelt.
        /// </summary>
        public static string RSApprovalNo {
            get {
                return ResourceManager.GetString("RSApprovalNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Author ähnelt.
        /// </summary>
        public static string RSAuthor {
            get {
                return ResourceManager.GetString("RSAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calculated with OBDETIA4 ähnelt.
        /// </summary>
        public static string RSCalcWithVer {
            get {
                return ResourceManager.GetString("RSCalcWithVer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sheath opening ähnelt.
        /// </summary>
        public static string RSCavity {
            get {
                return ResourceManager.GetString("RSCavity", resourceCulture);
            }
        }
        
        public static string RSCompany {
            get {
                return ResourceManager.GetString("RSCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concrete strength ähnelt.
        /// </summary>
        public static string RSConcreteStrength {
            get {
                return ResourceManager.GetString("RSConcreteStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Count ähnelt.
        /// </summary>
        public static string RSCount {
            get {
                return ResourceManager.GetString("RSCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Distance ähnelt.
        /// </summary>
        public static string RSDist {
            get {
                return ResourceManager.GetString("RSDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dowel Load ähnelt.
        /// </summary>
        public static string RSDowelLoad {
            get {
                return ResourceManager.GetString("RSDowelLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LD-NR. ähnelt.
        /// </summary>
        public static string RSDS_LD_BEZ1 {
            get {
                return ResourceManager.GetString("RSDS_LD_BEZ1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Criteria ähnelt.
        /// </summary>
        public static string RSDS_LD_BEZ2 {
            get {
                return ResourceManager.GetString("RSDS_LD_BEZ2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The wind anchor loads below are calculated in accordance with Eurocodes 1 and must be withstood over the life of the building. With Load-Case 2, checks are performed to ensure structure is of correct shape and dimensions. The anchors are all in cracked concrete. If more wind anchors are required than displayed above, additional calculations should be performed based on the loads displayed below. ähnelt.
        /// </summary>
        public static string RSDSN_HINT {
            get {
                return ResourceManager.GetString("RSDSN_HINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixings and Load ähnelt.
        /// </summary>
        public static string RSFixingLoads {
            get {
                return ResourceManager.GetString("RSFixingLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OBDETIA Anchor Version ähnelt.
        /// </summary>
        public static string RSFPAVer {
            get {
                return ResourceManager.GetString("RSFPAVer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anchor Self weight ähnelt.
        /// </summary>
        public static string RSGravity {
            get {
                return ResourceManager.GetString("RSGravity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Building Height ähnelt.
        /// </summary>
        public static string RSHead {
            get {
                return ResourceManager.GetString("RSHead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height ähnelt.
        /// </summary>
        public static string RSHeight {
            get {
                return ResourceManager.GetString("RSHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position of the proposed wind anchors does not comply with the Codes or the minimum system distances are transgerssed! Please change its setting. ähnelt.
        /// </summary>
        public static string RSInvalidDistHint {
            get {
                return ResourceManager.GetString("RSInvalidDistHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Length ähnelt.
        /// </summary>
        public static string RSLength {
            get {
                return ResourceManager.GetString("RSLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lift Off Load ähnelt.
        /// </summary>
        public static string RSLiftOffLoad {
            get {
                return ResourceManager.GetString("RSLiftOffLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load and Geometry ähnelt.
        /// </summary>
        public static string RSLoadandGeometry {
            get {
                return ResourceManager.GetString("RSLoadandGeometry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load Case ähnelt.
        /// </summary>
        public static string RSLoadCase {
            get {
                return ResourceManager.GetString("RSLoadCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load per anchor ähnelt.
        /// </summary>
        public static string RSLoadPerOBDETIAAnchor {
            get {
                return ResourceManager.GetString("RSLoadPerOBDETIAAnchor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load per anchor ähnelt.
        /// </summary>
        public static string RSLoadPerHAnchor {
            get {
                return ResourceManager.GetString("RSLoadPerHAnchor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load per panel ähnelt.
        /// </summary>
        public static string RSLoadPerPanel {
            get {
                return ResourceManager.GetString("RSLoadPerPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No result available. ähnelt.
        /// </summary>
        public static string RSNoResult {
            get {
                return ResourceManager.GetString("RSNoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die At least one anchor is ἗. ähnelt.
        /// </summary>
        public static string RSNoValidFixing {
            get {
                return ResourceManager.GetString("RSNoValidFixing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nr. ähnelt.
        /// </summary>
        public static string RSNr {
            get {
                return ResourceManager.GetString("RSNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pos. ähnelt.
        /// </summary>
        public static string RSPos {
            get {
                return ResourceManager.GetString("RSPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project ähnelt.
        /// </summary>
        public static string RSProject {
            get {
                return ResourceManager.GetString("RSProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Project Information ähnelt.
        /// </summary>
        public static string RSProjectInfo {
            get {
                return ResourceManager.GetString("RSProjectInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reinforcement reqiurement by Fixing ähnelt.
        /// </summary>
        public static string RSQuali {
            get {
                return ResourceManager.GetString("RSQuali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ref. ähnelt.
        /// </summary>
        public static string RSRef {
            get {
                return ResourceManager.GetString("RSRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reinforce. Stirrup ἗HFV_RE is ähnelt.
        /// </summary>
        public static string RSReinforcementStirrup {
            get {
                return ResourceManager.GetString("RSReinforcementStirrup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Safty factor ähnelt.
        /// </summary>
        public static string RSSafeFactor {
            get {
                return ResourceManager.GetString("RSSafeFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spec. weight ähnelt.
        /// </summary>
        public static string RSSpecW {
            get {
                return ResourceManager.GetString("RSSpecW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statical Calculation ähnelt.
        /// </summary>
        public static string RSStaticCalculation {
            get {
                return ResourceManager.GetString("RSStaticCalculation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Static Load Cases ähnelt.
        /// </summary>
        public static string RSStaticLoadCases {
            get {
                return ResourceManager.GetString("RSStaticLoadCases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suplement Reinforcement ähnelt.
        /// </summary>
        public static string RSSupReinforcement {
            get {
                return ResourceManager.GetString("RSSupReinforcement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Depth ähnelt.
        /// </summary>
        public static string RSThick {
            get {
                return ResourceManager.GetString("RSThick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die One or more anchor is too close to transoms /openings and should be Ἀ. ähnelt.
        /// </summary>
        public static string RSTooCloseToOpening {
            get {
                return ResourceManager.GetString("RSTooCloseToOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ultilization rate ähnelt.
        /// </summary>
        public static string RSUtilizationRate {
            get {
                return ResourceManager.GetString("RSUtilizationRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind load ähnelt.
        /// </summary>
        public static string RSWindLoad {
            get {
                return ResourceManager.GetString("RSWindLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Single layer beam in DIN1045-1 ähnelt.
        /// </summary>
        public static string SingleLayer {
            get {
                return ResourceManager.GetString("SingleLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slab Gap ähnelt.
        /// </summary>
        public static string SlabGap {
            get {
                return ResourceManager.GetString("SlabGap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slab Height ähnelt.
        /// </summary>
        public static string SlabHeight {
            get {
                return ResourceManager.GetString("SlabHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slab Thick ähnelt.
        /// </summary>
        public static string SlabThick {
            get {
                return ResourceManager.GetString("SlabThick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slab Width ähnelt.
        /// </summary>
        public static string SlabWidth {
            get {
                return ResourceManager.GetString("SlabWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Conc. ähnelt.
        /// </summary>
        public static string SOG_label {
            get {
                return ResourceManager.GetString("SOG_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spacer and Bolt ähnelt.
        /// </summary>
        public static string SpacerBolt {
            get {
                return ResourceManager.GetString("SpacerBolt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verification ähnelt.
        /// </summary>
        public static string StaticProof {
            get {
                return ResourceManager.GetString("StaticProof", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration of the mechanical system ähnelt.
        /// </summary>
        public static string StaticSystem {
            get {
                return ResourceManager.GetString("StaticSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The definition of   static system of girder is ambiguous! Please have a check. ähnelt.
        /// </summary>
        public static string STATICSYSWARNING {
            get {
                return ResourceManager.GetString("STATICSYSWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that action member have 2 fixings at one position does not applied in accordance with panel type and static system. KANTENSCHUTZWINKEL erforderlich, wenn Schlitzband kein Eckband hat! ähnelt.
        /// </summary>
        public static string STATICSYSWARNING1 {
            get {
                return ResourceManager.GetString("STATICSYSWARNING1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strengthening reinforcement ähnelt.
        /// </summary>
        public static string Strengthening_label {
            get {
                return ResourceManager.GetString("Strengthening_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Panels with work openings must be supported by a bracket plate(FEM plate)OR second(intermediary)support may have to be installed OR loads be lowered. ähnelt.
        /// </summary>
        public static string SuctionAdvice0 {
            get {
                return ResourceManager.GetString("SuctionAdvice0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Due to a message, the output via☐ the FEM plate should be checked.(see EN 1993-1-3) ähnelt.
        /// </summary>
        public static string SuctionAdvice1 {
            get {
                return ResourceManager.GetString("SuctionAdvice1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Due to exceeding maximal reinforcement of stirrup♡ (Z4.5.6), the output via the second support should be checked. The reinforcement for load case 1 may have to be determined by the user. Attention: Increasing the rebar diameter DC will increase the EM moment of the girder. ähnelt.
        /// </summary>
        public static string SuctionAdvice2 {
            get {
                return ResourceManager.GetString("SuctionAdvice2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Only German codes implemented , since no analogue code in EC found.Please send an email to the forum+ℐmailing list so that it can be added in the following version. ähnelt.
        /// </summary>
        public static string SuctionAdvice3 {
            get {
                return ResourceManager.GetString("SuctionAdvice3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please insert an FEM plate in the lower row of slab elements and position it accordingly. ähnelt.
        /// </summary>
        public static string SuctionHint {
            get {
                return ResourceManager.GetString("SuctionHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Support Type Label ähnelt.
        /// </summary>
        public static string Suportart_Label {
            get {
                return ResourceManager.GetString("Suportart_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Support Bottom ähnelt.
        /// </summary>
        public static string SupportBottom_Header {
            get {
                return ResourceManager.GetString("SupportBottom_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Support Top ähnelt.
        /// </summary>
        public static string SupportTop_Header {
            get {
                return ResourceManager.GetString("SupportTop_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die self weight ähnelt.
        /// </summary>
        public static string SWeight {
            get {
                return ResourceManager.GetString("SWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die insertion position has changed, please adjust the anchor location. ähnelt.
        /// </summary>
        public static string SWITCHPOSCHANGED {
            get {
                return ResourceManager.GetString("SWITCHPOSCHANGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Takeover ähnelt.
        /// </summary>
        public static string takeover {
            get {
                return ResourceManager.GetString("takeover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tension ähnelt.
        /// </summary>
        public static string Tension {
            get {
                return ResourceManager.GetString("Tension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textile Sup. Re. ähnelt.
        /// </summary>
        public static string TextileSupRe {
            get {
                return ResourceManager.GetString("TextileSupRe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TFP ähnelt.
        /// </summary>
        public static string TFP_label {
            get {
                return ResourceManager.GetString("TFP_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Three-span continuous girder/Three open with 2 fixings on each location/multi-span beam with multi-openings ähnelt.
        /// </summary>
        public static string ThreeLayer {
            get {
                return ResourceManager.GetString("ThreeLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit wind factors ähnelt.
        /// </summary>
        public static string Title_WindDlg {
            get {
                return ResourceManager.GetString("Title_WindDlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply the position and settings of the anchors after pressing the apply button and do the structural calulation. ähnelt.
        /// </summary>
        public static string ToolTipApply {
            get {
                return ResourceManager.GetString("ToolTipApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Static calcualtion ähnelt.
        /// </summary>
        public static string ToolTipCalculate {
            get {
                return ResourceManager.GetString("ToolTipCalculate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit static system ähnelt.
        /// </summary>
        public static string ToolTipStaticSystem {
            get {
                return ResourceManager.GetString("ToolTipStaticSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Top ähnelt.
        /// </summary>
        public static string Top_Label {
            get {
                return ResourceManager.GetString("Top_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TopLeft ähnelt.
        /// </summary>
        public static string TopLeft {
            get {
                return ResourceManager.GetString("TopLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TopRight ähnelt.
        /// </summary>
        public static string TopRight {
            get {
                return ResourceManager.GetString("TopRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Turnbuckle ähnelt.
        /// </summary>
        public static string Turnbuckle {
            get {
                return ResourceManager.GetString("Turnbuckle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die User input ähnelt.
        /// </summary>
        public static string userinput_label {
            get {
                return ResourceManager.GetString("userinput_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die V-Load ähnelt.
        /// </summary>
        public static string VLoad {
            get {
                return ResourceManager.GetString("VLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die index ähnelt.
        /// </summary>
        public static string wd_index {
            get {
                return ResourceManager.GetString("wd_index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CD factor ähnelt.
        /// </summary>
        public static string wd_label {
            get {
                return ResourceManager.GetString("wd_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The condition that values of the input wind friction factors below both distance and height of the building are increasing is not fulfilled. ähnelt.
        /// </summary>
        public static string WDIHINTKINCK {
            get {
                return ResourceManager.GetString("WDIHINTKINCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weight ähnelt.
        /// </summary>
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DENSE REINFORCEMENT ähnelt.
        /// </summary>
        public static string WideReinforcement {
            get {
                return ResourceManager.GetString("WideReinforcement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wide reinforcement a  (1 Diameter) ähnelt.
        /// </summary>
        public static string WideReinforcement_a {
            get {
                return ResourceManager.GetString("WideReinforcement_a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wide reinforcement b  (3 dia of rebar/bolt + 30mm, but min. 100mm) ähnelt.
        /// </summary>
        public static string WideReinforcement_b {
            get {
                return ResourceManager.GetString("WideReinforcement_b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind ähnelt.
        /// </summary>
        public static string Wind {
            get {
                return ResourceManager.GetString("Wind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WIND-ANCHOR ähnelt.
        /// </summary>
        public static string Windanchor {
            get {
                return ResourceManager.GetString("Windanchor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind load ähnelt.
        /// </summary>
        public static string windload_label {
            get {
                return ResourceManager.GetString("windload_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind P. ähnelt.
        /// </summary>
        public static string WindP {
            get {
                return ResourceManager.GetString("WindP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wind S. ähnelt.
        /// </summary>
        public static string WindS {
            get {
                return ResourceManager.GetString("WindS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die index ähnelt.
        /// </summary>
        public static string ws_index {
            get {
                return ResourceManager.GetString("ws_index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CS factor ähnelt.
        /// </summary>
        public static string ws_label {
            get {
                return ResourceManager.GetString("ws_label", resourceCulture);
            }
        }
    }
}
