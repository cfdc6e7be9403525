/*
 * Declares the enums the contracts share: anchor, fixing, horizontal-anchor and support kinds,
 * design codes, load groups and types, reference points and sides, and validation message types
 * and IDs. Members carry Description attributes with display text, and a few carry
 * Browsable(false); both are only metadata, so their effect depends on the code that reads them.
 * Members without an explicit value are numbered in declaration order, so inserting a member in
 * the middle renumbers every later one, which matters wherever such a value is kept as its number.
 */
using System.ComponentModel;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// None is 0 and each later member takes the next number, so Max ends up as 36, the count of
    /// members declared before it. The members from OBDETIA3A on carry no Description attribute, so
    /// no display text can be read from one for them.
    /// </summary>
    public enum EAnchorType
    {
        [Description("None")]
        None,
        //OBDETIA
        [Description("OBDETIA-3/5")]
        OBDETIA_3,
        [Description("OBDETIA-5/5")]
        OBDETIA_5,
        [Description("OBDETIA-5Z/5")]
        OBDETIA_5Z,
        [Description("OBDETIA-5A/5")]
        OBDETIA_5A,
        [Description("OBDETIA-5AZ/5")]
        OBDETIA_5AZ,
        [Description("OBDETIA-5S/5")]
        OBDETIA_5S,
        [Description("OBDETIA-3/5 (SL30)")]
        OBDETIA_3_SL30,
        [Description("OBDETIA-5/5 (SL30)")]
        OBDETIA_5_SL30,
        [Description("OBDETIA-5Z/5 (SL30)" )]
        OBDETIA_5Z_SL30,
        [Description("OBDETIA-5A/5 (SL30)")]
        OBDETIA_5A_SL30,
        [Description("OBDETIA-5AZ/5 (SL30)")]
        OBDETIA_5AZ_SL30,
        [Description("OBDETIA-5S/5 (SL30)")]
        OBDETIA_5S_SL30,
        [Description("OBDETIA-S/5")]
        OBDETIA_S,
        [Description("OBDETIA-ST/5")]
        OBDETIA_ST,
        [Description("Chemical anchor")]
        Chemisch,
        [Description("FP3S")]
        FP3S,
        [Description("FPB-SL30-M")]
        FPB_SL30_M,
        [Description("FPL")]
        FPL,
        [Description("FPL (SL30)")]
        FPL_SL30,
        [Description("HiLoad 420")]
        HiLoad420,
        [Description("HiLoad 600")]
        HiLoad600,
        [Description("OBDETIA (SL30)")]
        OBDETIA_SL30,
        // Named by the view models (OBDETIA.ViewModel).
        OBDETIA3A,
        SL30,
        OBDETIA_Z86,
        OBDETIA_Z86_SL30,
        OBDETIA_US10_12,
        OBDETIA_EU10,
        OBDETIA_EU10_SL36,
        OBDETIA_EU15,
        OBDETIA_TM15_SL32,
        XT_ET_1,
        T_ET_1,
        Culan,
        CampaCulan,
        Max
    }

    /// <summary>
    /// The three Browsable(false) members come first, so HTA is 0 and None is 3; a field of this
    /// type left at its default holds HTA, not None. Concrete is 4, Szilla 5 and Max 6.
    /// </summary>
    public enum EFixingArt
    {
        [Browsable(false)]
        [Description("HTA")]
        HTA,
        [Browsable(false)]
        [Description("HBBZ")]
        HBBZ,
        [Browsable(false)]
        [Description("HBVMZ")]
        HBVMZ,
        [Description("None")]
        None,
        [Description("Concrete")]
        Concrete,
        [Description("Szilla")]
        Szilla,

        Max
    }

    /// <summary>
    /// Values run explicitly from 1 to 12, so 0, the default of an unset field, names no member;
    /// the explicit numbers stay put when members are added or reordered.
    /// </summary>
    public enum EDesignCode
    {
        [Description("ETAD")]
        ETAD = 1,
        [Description("DiBt")]
        DiBt = 2,
        [Description("ICC")]
        ICC = 3,
        [Description("ETACN")]
        ETACN = 4,
        [Description("NDS")]
        NDS = 5,
        [Description("ADC")]
        ADC = 6,
        [Description("Classic")]
        Classic = 7,
        [Description("FEM")]
        FEM = 8,
        [Description("Hellmich")]
        Hellmich = 9,
        [Description("Hoehenings")]
        Hoehenings = 10,
        [Description("MerzDiss")]
        MerzDiss = 11,
        [Description("ZulAlt")]
        ZulAlt = 12
    }

    /// <summary>
    /// Explicit values 0 to 4, so Permanent is what an unset IPointload.loadGrp holds.
    /// </summary>
    public enum ELoadGroup
    {
        Permanent = 0,
        Variable = 1,
        Additional = 2,
        DefaultLoad = 3,
        L1 = 4
    }

    /// <summary>
    /// Implicit values: characteristic 0, design 1, Wind 2, StaticLoad 3. ILoads.LoadType and
    /// IFPAnchor.Initialize take this type.
    /// </summary>
    public enum ELoadType
    {
        [Description("Characteristic")]
        characteristic,
        [Description("Design")]
        design,
        [Description("Wind")]
        Wind,
        [Description("Static load")]
        StaticLoad
    }

    public enum EBaseSide
    {
        [Description("Back")]
        BackSide,
        [Description("Front")]
        FrontSide
    }

    /// <summary>
    /// Type of the refPt property on anchors, spacer bolts, openings, strengthenings and point
    /// loads; BottomLeft is 0 and so the default.
    /// </summary>
    public enum EBasePt
    {
        [Description("Bottom left")]
        BottomLeft,
        [Description("Top left")]
        TopLeft,
        [Description("Top right")]
        TopRight,
        [Description("Bottom right")]
        BottomRight,
        [Description("Left")]
        Left,
        [Description("Right")]
        Right,
        [Description("Bottom centre")]
        가운데아래,
        [Description("Origin")]
        Zero,
        [Description("Centre")]
        Center,
        [Description("Global point")]
        GlobalPoint,
        [Description("Pier top")]
        PIER_TOP
    }

    /// <summary>
    /// DS13, DS18, DS25, DS13_SL30, DS30 and DS35 all share the Description DS, so that text alone
    /// cannot be turned back into a single member. None is 0 and Browsable(false).
    /// </summary>
    public enum EHorizontalAnchorType
    {
        [Browsable(false)]
        None,
        [Description("DS")]
        DS13,
        [Description("DS")]
        DS18,
        [Description("DS")]
        DS25,
        [Description("(DS+)")]
        DS13_LD,
        [Description("(DS-)")]
        DS13_LDA,
        [Description("SPV")]
        SPV,
        [Description("WDK")]
        WDK,
        [Description("WDI")]
        WDI,

        [Description("HKZ")]
        HKZ,
        [Description("HFV")]
        HFV,
        [Description("SC")]
        SC,
        [Description("DS")]
        DS13_SL30,
        [Description("DS")]
        DS30,
        [Description("DS")]
        DS35,
        [Description("Anchor clamp")]
        Ankerschellt,

        // Named by the view models (OBDETIA.ViewModel).
        MUnten,
        HFVK,
        HFVorner,
        HZVK,
        HZVL,
        HZVM,
        DBT,
        Clamp,
        BigClamp,
        HA_KQZ,
        HB2_12x60,
        Max
    }

    /// <summary>
    /// Type of ISpacerBolt.Kat; None is 0, Konstructiv 8 and Max 9.
    /// </summary>
    public enum ESuportArt
    {
        [Description("None")]
        None,
        [Description("Spacer screw")]
        SpacerBolt,
        [Description("Anchor fixing")]
        Dowelfixing,
        [Description("Without bracket")]
        Halterfrei,
        [Description("Standard element")]
        StandartElement,
        [Description("HFV")]
        HFV_tsch,

        // Named by the view models (OBDETIA.ViewModel).
        Beton,
        WDVollstein,
        // Named by the ribbon (OBDETIA.Windows.Controls).
        Konstructiv,
        Max
    }

    public enum EHx
    {
        Standard,
        SpecialLength
    }

    /// <summary>
    /// Note is 1, Warning 16 and Error 17; Rule and CheckedInformation follow implicitly as 18 and
    /// 19, and 0 names no member.
    /// </summary>
    public enum EValidationMessageType
    {
        [Description("Note")]
        Note = 1,
        [Description("Warning")]
        Warning = 16,
        [Description("Error")]
        Error = 17,
        [Description("Rule")]
        Rule,
        [Description("Checked information")]
        CheckedInformation
    }

    /// <summary>
    /// Numbered implicitly from 0 in declaration order. Per-side IDs carry suffixes such as _L, _R,
    /// TL, TR, BL and BR, like those on IPosition's anchor and spacer-bolt properties.
    /// IResults.AddMsg and RemoveMsg take these values.
    /// </summary>
    public enum EValidationMessageID
    {
        OBDETIA_Z88_FAILED,
        OBDETIA_OVERLOAD,
        OBDETIA_ALPHA,
        OBDETIA_CastInPartLength_L,
        OBDETIA_CastInPartLength_R,
        OBDETIA_CavityMin,
        OBDETIA3_CavityMax,
        OBDETIA5_CavityMax,
        OBDETIA_PanelThickMin,
        OBDETIA_BrMin_L,
        OBDETIA_BrMin_R,
        OBDETIA_CrMin_L,
        OBDETIA_CrMin_R,
        OBDETIA_CrMin_LR,
        OBDETIA_CrMin_RL,
        OBDETIA_Gravity_L,
        OBDETIA_Gravity_R,
        DS_L2Min_L,
        DS_L2Min_R,
        DS_HoMin_L,
        DS_HoMin_R,
        DS_L3Min_L,
        DS_L3Min_R,
        DS_HuMin_L,
        DS_HuMin_R,
        DS_CastInPart_Clash,
        DS_Strenthening_Clash,
        CONCRET_OVERLOAD,
        HTA_OVERLOAD,
        DS_KNICK,
        KnickCavityMax,
        DS_TFP,
        DS_DURCHSTANZ,
        DS_CLOSETOOPENING,
        LD_OVERLOAD,
        LD_HINT,
        SPV_OVERLOAD, 
        SPV_CAVITY,
        SPV_HINT,
        WDIWDK_HINT,
        HKZ_HINT,
        HB_HINT,
        OBDETIA_CrMin_TL,
        OBDETIA_CrMin_TR,
        OBDETIA_CrMin_BL,
        OBDETIA_CrMin_BR,
        DS_MinDist_LR,
        DS_Gravity_TL,
        DS_Gravity_TR,
        DS_Gravity_BL,
        DS_Gravity_BR,
        DEADSAFTYFACTOR,
        LIVESAFTYFACTOR,
        SUCTION_HINT,
        DS_NOTAVAILABLE,
        HFV_OVERLOAD,
        HFV_PREFERREDFAILED,
        DS_MinR0,
        HB_OVERLOAD,
        HKZ_OVERLOAD,
        HKZ_CAVITY,
        WDI_OVERLOAD,
        OBDETIA_LBLONG,
        OBDETIA_LBSHORT,
        OBDETIA_LBREDADJUST,
        OBDETIA_OPEN_DIST,
        OBDETIA_OPEN_INSIDE,
        INVALIDCAVITYLG,
        HINTSETZUNG,
        OBDETIA_OUTSIDEPANEL,
        DS_OUTSIDEPANEL,
        STRENTHENING_CAVITY,
        DS_SOCKET,
        DS_CCF,
        DS_MinF,
        OBDETIA_LBDSTL,
        OBDETIA_LBDSTR,
        OBDETIA_LBDSBL,
        OBDETIA_LBDSBR,
        DSSL30_OVERLOAD,
        SL30_CavityMin,
        OBDETIA_DS_SL30_DIST,
        DS_DS_SL30_DIST,
        OBDETIA_SL30_BOTTOMDIST,
        HFV_THICKINVALID,
        HFV_RERQD,
        GENERIC,
        GENERICDS,
        NotPossible_SL30,
        UNEXPETED

    }
}
