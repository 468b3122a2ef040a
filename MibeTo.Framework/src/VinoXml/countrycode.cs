/*
 * Defines 232 three-letter codes that XmlSerializer reads and writes as the text of any element or
 * attribute typed countrycode. Each member has an XmlEnumAttribute whose string is the exact XML
 * text. Serializing USA writes "USA", and reading "USA" gives back USA. Text that matches no
 * attribute string makes deserialization fail. In memory each member is an int set by its place in
 * the list, from AFG = 0 to ZWE = 231, while the XML carries only the strings.
 */
namespace MibeTo.Framework.VinoXml {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Runtime formatters that honour this attribute store an enum by its number, not its name. For
    /// that data, moving or inserting members changes what earlier stored values decode to, while
    /// XML output depends only on the attribute strings.
    /// </summary>
    [System.SerializableAttribute()]
    public enum countrycode {
        
        /// <summary>
        /// AFG is value 0 and the default of the type. XmlSerializer compares incoming text with
        /// these attribute strings exactly, so a lowercase "afg" is rejected rather than mapped
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("AFG")]
        AFG,
        
        /// <summary>
        /// Each attribute string here equals its member name. That is why ToString() and Enum.Parse
        /// produce and accept the same text as the XML. If a member were renamed but its attribute
        /// string kept, the XML would stay the same but ToString() would no longer match it.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("ALB")]
        ALB,
        
        /// <summary>
        /// The list is not sorted by code text. DZA follows ALB here, and VGB sits between BRA and
        /// BRN further down. Anything that relies on the numbers depends on this exact order, so a
        /// new code belongs after ZWE, not at its alphabetical place.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("DZA")]
        DZA,
        
        [System.Xml.Serialization.XmlEnumAttribute("ASM")]
        ASM,
        
        [System.Xml.Serialization.XmlEnumAttribute("AND")]
        AND,
        
        [System.Xml.Serialization.XmlEnumAttribute("AGO")]
        AGO,
        
        [System.Xml.Serialization.XmlEnumAttribute("AIA")]
        AIA,
        
        [System.Xml.Serialization.XmlEnumAttribute("ATG")]
        ATG,
        
        [System.Xml.Serialization.XmlEnumAttribute("ARG")]
        ARG,
        
        [System.Xml.Serialization.XmlEnumAttribute("ARM")]
        ARM,
        
        [System.Xml.Serialization.XmlEnumAttribute("ABW")]
        ABW,
        
        [System.Xml.Serialization.XmlEnumAttribute("AUS")]
        AUS,
        
        [System.Xml.Serialization.XmlEnumAttribute("AUT")]
        AUT,
        
        [System.Xml.Serialization.XmlEnumAttribute("AZE")]
        AZE,
        
        [System.Xml.Serialization.XmlEnumAttribute("BHS")]
        BHS,
        
        [System.Xml.Serialization.XmlEnumAttribute("BHR")]
        BHR,
        
        [System.Xml.Serialization.XmlEnumAttribute("BGD")]
        BGD,
        
        [System.Xml.Serialization.XmlEnumAttribute("BRB")]
        BRB,
        
        [System.Xml.Serialization.XmlEnumAttribute("BLR")]
        BLR,
        
        [System.Xml.Serialization.XmlEnumAttribute("BEL")]
        BEL,
        
        [System.Xml.Serialization.XmlEnumAttribute("BLZ")]
        BLZ,
        
        [System.Xml.Serialization.XmlEnumAttribute("BEN")]
        BEN,
        
        [System.Xml.Serialization.XmlEnumAttribute("BMU")]
        BMU,
        
        [System.Xml.Serialization.XmlEnumAttribute("BTN")]
        BTN,
        
        [System.Xml.Serialization.XmlEnumAttribute("BOL")]
        BOL,
        
        [System.Xml.Serialization.XmlEnumAttribute("BIH")]
        BIH,
        
        [System.Xml.Serialization.XmlEnumAttribute("BWA")]
        BWA,
        
        [System.Xml.Serialization.XmlEnumAttribute("BRA")]
        BRA,
        
        /// <summary>
        /// VGB holds 28 because of its position, not its spelling. Sorting a list of countrycode
        /// values, or comparing them with &lt;, follows these numbers, so the result is not
        /// alphabetical by XML text.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("VGB")]
        VGB,
        
        [System.Xml.Serialization.XmlEnumAttribute("BRN")]
        BRN,
        
        [System.Xml.Serialization.XmlEnumAttribute("BGR")]
        BGR,
        
        [System.Xml.Serialization.XmlEnumAttribute("BFA")]
        BFA,
        
        [System.Xml.Serialization.XmlEnumAttribute("BDI")]
        BDI,
        
        [System.Xml.Serialization.XmlEnumAttribute("KHM")]
        KHM,
        
        [System.Xml.Serialization.XmlEnumAttribute("CMR")]
        CMR,
        
        [System.Xml.Serialization.XmlEnumAttribute("CAN")]
        CAN,
        
        [System.Xml.Serialization.XmlEnumAttribute("CPV")]
        CPV,
        
        [System.Xml.Serialization.XmlEnumAttribute("CYM")]
        CYM,
        
        [System.Xml.Serialization.XmlEnumAttribute("CAF")]
        CAF,
        
        [System.Xml.Serialization.XmlEnumAttribute("TCD")]
        TCD,
        
        [System.Xml.Serialization.XmlEnumAttribute("CHL")]
        CHL,
        
        [System.Xml.Serialization.XmlEnumAttribute("CHN")]
        CHN,
        
        [System.Xml.Serialization.XmlEnumAttribute("CXR")]
        CXR,
        
        [System.Xml.Serialization.XmlEnumAttribute("CCK")]
        CCK,
        
        [System.Xml.Serialization.XmlEnumAttribute("COL")]
        COL,
        
        [System.Xml.Serialization.XmlEnumAttribute("COM")]
        COM,
        
        [System.Xml.Serialization.XmlEnumAttribute("COG")]
        COG,
        
        [System.Xml.Serialization.XmlEnumAttribute("COD")]
        COD,
        
        [System.Xml.Serialization.XmlEnumAttribute("COK")]
        COK,
        
        [System.Xml.Serialization.XmlEnumAttribute("CRI")]
        CRI,
        
        [System.Xml.Serialization.XmlEnumAttribute("CIV")]
        CIV,
        
        [System.Xml.Serialization.XmlEnumAttribute("HRV")]
        HRV,
        
        [System.Xml.Serialization.XmlEnumAttribute("CUB")]
        CUB,
        
        [System.Xml.Serialization.XmlEnumAttribute("CYP")]
        CYP,
        
        [System.Xml.Serialization.XmlEnumAttribute("CZE")]
        CZE,
        
        [System.Xml.Serialization.XmlEnumAttribute("DNK")]
        DNK,
        
        [System.Xml.Serialization.XmlEnumAttribute("DJI")]
        DJI,
        
        [System.Xml.Serialization.XmlEnumAttribute("DMA")]
        DMA,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOM")]
        DOM,
        
        [System.Xml.Serialization.XmlEnumAttribute("ECU")]
        ECU,
        
        [System.Xml.Serialization.XmlEnumAttribute("EGY")]
        EGY,
        
        [System.Xml.Serialization.XmlEnumAttribute("SLV")]
        SLV,
        
        [System.Xml.Serialization.XmlEnumAttribute("GNQ")]
        GNQ,
        
        [System.Xml.Serialization.XmlEnumAttribute("ERI")]
        ERI,
        
        [System.Xml.Serialization.XmlEnumAttribute("EST")]
        EST,
        
        [System.Xml.Serialization.XmlEnumAttribute("ETH")]
        ETH,
        
        [System.Xml.Serialization.XmlEnumAttribute("FLK")]
        FLK,
        
        [System.Xml.Serialization.XmlEnumAttribute("FRO")]
        FRO,
        
        [System.Xml.Serialization.XmlEnumAttribute("FJI")]
        FJI,
        
        [System.Xml.Serialization.XmlEnumAttribute("FIN")]
        FIN,
        
        [System.Xml.Serialization.XmlEnumAttribute("FRA")]
        FRA,
        
        [System.Xml.Serialization.XmlEnumAttribute("GUF")]
        GUF,
        
        [System.Xml.Serialization.XmlEnumAttribute("PYF")]
        PYF,
        
        [System.Xml.Serialization.XmlEnumAttribute("GAB")]
        GAB,
        
        [System.Xml.Serialization.XmlEnumAttribute("GMB")]
        GMB,
        
        [System.Xml.Serialization.XmlEnumAttribute("GEO")]
        GEO,
        
        [System.Xml.Serialization.XmlEnumAttribute("DEU")]
        DEU,
        
        [System.Xml.Serialization.XmlEnumAttribute("GHA")]
        GHA,
        
        [System.Xml.Serialization.XmlEnumAttribute("GIB")]
        GIB,
        
        [System.Xml.Serialization.XmlEnumAttribute("GRC")]
        GRC,
        
        [System.Xml.Serialization.XmlEnumAttribute("GRL")]
        GRL,
        
        [System.Xml.Serialization.XmlEnumAttribute("GRD")]
        GRD,
        
        [System.Xml.Serialization.XmlEnumAttribute("GLP")]
        GLP,
        
        [System.Xml.Serialization.XmlEnumAttribute("GUM")]
        GUM,
        
        [System.Xml.Serialization.XmlEnumAttribute("GTM")]
        GTM,
        
        [System.Xml.Serialization.XmlEnumAttribute("GIN")]
        GIN,
        
        [System.Xml.Serialization.XmlEnumAttribute("GNB")]
        GNB,
        
        [System.Xml.Serialization.XmlEnumAttribute("GUY")]
        GUY,
        
        [System.Xml.Serialization.XmlEnumAttribute("HTI")]
        HTI,
        
        [System.Xml.Serialization.XmlEnumAttribute("VAT")]
        VAT,
        
        [System.Xml.Serialization.XmlEnumAttribute("HND")]
        HND,
        
        [System.Xml.Serialization.XmlEnumAttribute("HKG")]
        HKG,
        
        [System.Xml.Serialization.XmlEnumAttribute("HUN")]
        HUN,
        
        [System.Xml.Serialization.XmlEnumAttribute("ISL")]
        ISL,
        
        [System.Xml.Serialization.XmlEnumAttribute("IND")]
        IND,
        
        [System.Xml.Serialization.XmlEnumAttribute("IDN")]
        IDN,
        
        [System.Xml.Serialization.XmlEnumAttribute("IRN")]
        IRN,
        
        [System.Xml.Serialization.XmlEnumAttribute("IRQ")]
        IRQ,
        
        [System.Xml.Serialization.XmlEnumAttribute("IRL")]
        IRL,
        
        [System.Xml.Serialization.XmlEnumAttribute("ISR")]
        ISR,
        
        [System.Xml.Serialization.XmlEnumAttribute("ITA")]
        ITA,
        
        [System.Xml.Serialization.XmlEnumAttribute("JAM")]
        JAM,
        
        [System.Xml.Serialization.XmlEnumAttribute("JPN")]
        JPN,
        
        [System.Xml.Serialization.XmlEnumAttribute("JOR")]
        JOR,
        
        [System.Xml.Serialization.XmlEnumAttribute("KAZ")]
        KAZ,
        
        [System.Xml.Serialization.XmlEnumAttribute("KEN")]
        KEN,
        
        [System.Xml.Serialization.XmlEnumAttribute("KIR")]
        KIR,
        
        /// <summary>
        /// Values come from counting positions, so KPR here is 107 and KOR below it is 108. Code
        /// that turns a number into a member with a cast gets whichever member sits at that
        /// position, with no check that the number matches any particular code text.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("KPR")]
        KPR,
        
        [System.Xml.Serialization.XmlEnumAttribute("KOR")]
        KOR,
        
        [System.Xml.Serialization.XmlEnumAttribute("KWT")]
        KWT,
        
        [System.Xml.Serialization.XmlEnumAttribute("KGZ")]
        KGZ,
        
        [System.Xml.Serialization.XmlEnumAttribute("LAO")]
        LAO,
        
        [System.Xml.Serialization.XmlEnumAttribute("LVA")]
        LVA,
        
        [System.Xml.Serialization.XmlEnumAttribute("LBN")]
        LBN,
        
        [System.Xml.Serialization.XmlEnumAttribute("LSO")]
        LSO,
        
        [System.Xml.Serialization.XmlEnumAttribute("LBR")]
        LBR,
        
        [System.Xml.Serialization.XmlEnumAttribute("LBY")]
        LBY,
        
        [System.Xml.Serialization.XmlEnumAttribute("LIE")]
        LIE,
        
        [System.Xml.Serialization.XmlEnumAttribute("LTU")]
        LTU,
        
        [System.Xml.Serialization.XmlEnumAttribute("LUX")]
        LUX,
        
        [System.Xml.Serialization.XmlEnumAttribute("MAC")]
        MAC,
        
        [System.Xml.Serialization.XmlEnumAttribute("MKD")]
        MKD,
        
        [System.Xml.Serialization.XmlEnumAttribute("MDG")]
        MDG,
        
        [System.Xml.Serialization.XmlEnumAttribute("MWI")]
        MWI,
        
        [System.Xml.Serialization.XmlEnumAttribute("MYS")]
        MYS,
        
        [System.Xml.Serialization.XmlEnumAttribute("MDV")]
        MDV,
        
        [System.Xml.Serialization.XmlEnumAttribute("MLI")]
        MLI,
        
        [System.Xml.Serialization.XmlEnumAttribute("MLT")]
        MLT,
        
        [System.Xml.Serialization.XmlEnumAttribute("MHL")]
        MHL,
        
        [System.Xml.Serialization.XmlEnumAttribute("MYT")]
        MYT,
        
        [System.Xml.Serialization.XmlEnumAttribute("MRT")]
        MRT,
        
        [System.Xml.Serialization.XmlEnumAttribute("MUS")]
        MUS,
        
        [System.Xml.Serialization.XmlEnumAttribute("MEX")]
        MEX,
        
        [System.Xml.Serialization.XmlEnumAttribute("FSM")]
        FSM,
        
        [System.Xml.Serialization.XmlEnumAttribute("MDA")]
        MDA,
        
        [System.Xml.Serialization.XmlEnumAttribute("MCO")]
        MCO,
        
        [System.Xml.Serialization.XmlEnumAttribute("MNG")]
        MNG,
        
        [System.Xml.Serialization.XmlEnumAttribute("MSR")]
        MSR,
        
        [System.Xml.Serialization.XmlEnumAttribute("MAR")]
        MAR,
        
        [System.Xml.Serialization.XmlEnumAttribute("MOZ")]
        MOZ,
        
        [System.Xml.Serialization.XmlEnumAttribute("MMR")]
        MMR,
        
        [System.Xml.Serialization.XmlEnumAttribute("NAM")]
        NAM,
        
        [System.Xml.Serialization.XmlEnumAttribute("NRU")]
        NRU,
        
        [System.Xml.Serialization.XmlEnumAttribute("NPL")]
        NPL,
        
        [System.Xml.Serialization.XmlEnumAttribute("NLD")]
        NLD,
        
        /// <summary>
        /// No member stands for an unknown or absent code. A document that carries a code missing
        /// from this list cannot be deserialized into this type at all. Supporting another code
        /// means adding a member, and appending it keeps every existing number unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("ANT")]
        ANT,
        
        [System.Xml.Serialization.XmlEnumAttribute("NCL")]
        NCL,
        
        [System.Xml.Serialization.XmlEnumAttribute("NZL")]
        NZL,
        
        [System.Xml.Serialization.XmlEnumAttribute("NIC")]
        NIC,
        
        [System.Xml.Serialization.XmlEnumAttribute("NER")]
        NER,
        
        [System.Xml.Serialization.XmlEnumAttribute("NGA")]
        NGA,
        
        [System.Xml.Serialization.XmlEnumAttribute("NIU")]
        NIU,
        
        [System.Xml.Serialization.XmlEnumAttribute("NFK")]
        NFK,
        
        [System.Xml.Serialization.XmlEnumAttribute("MNP")]
        MNP,
        
        [System.Xml.Serialization.XmlEnumAttribute("NOR")]
        NOR,
        
        [System.Xml.Serialization.XmlEnumAttribute("OMN")]
        OMN,
        
        [System.Xml.Serialization.XmlEnumAttribute("PAK")]
        PAK,
        
        [System.Xml.Serialization.XmlEnumAttribute("PLW")]
        PLW,
        
        [System.Xml.Serialization.XmlEnumAttribute("PSE")]
        PSE,
        
        [System.Xml.Serialization.XmlEnumAttribute("PAN")]
        PAN,
        
        [System.Xml.Serialization.XmlEnumAttribute("PNG")]
        PNG,
        
        [System.Xml.Serialization.XmlEnumAttribute("PRY")]
        PRY,
        
        [System.Xml.Serialization.XmlEnumAttribute("PER")]
        PER,
        
        [System.Xml.Serialization.XmlEnumAttribute("PHL")]
        PHL,
        
        [System.Xml.Serialization.XmlEnumAttribute("PCN")]
        PCN,
        
        [System.Xml.Serialization.XmlEnumAttribute("POL")]
        POL,
        
        [System.Xml.Serialization.XmlEnumAttribute("PRT")]
        PRT,
        
        [System.Xml.Serialization.XmlEnumAttribute("PRI")]
        PRI,
        
        [System.Xml.Serialization.XmlEnumAttribute("QAT")]
        QAT,
        
        [System.Xml.Serialization.XmlEnumAttribute("REU")]
        REU,
        
        [System.Xml.Serialization.XmlEnumAttribute("ROU")]
        ROU,
        
        [System.Xml.Serialization.XmlEnumAttribute("RUS")]
        RUS,
        
        [System.Xml.Serialization.XmlEnumAttribute("RWA")]
        RWA,
        
        [System.Xml.Serialization.XmlEnumAttribute("SHN")]
        SHN,
        
        [System.Xml.Serialization.XmlEnumAttribute("KNA")]
        KNA,
        
        [System.Xml.Serialization.XmlEnumAttribute("LCA")]
        LCA,
        
        [System.Xml.Serialization.XmlEnumAttribute("SPM")]
        SPM,
        
        [System.Xml.Serialization.XmlEnumAttribute("VCT")]
        VCT,
        
        [System.Xml.Serialization.XmlEnumAttribute("WSM")]
        WSM,
        
        [System.Xml.Serialization.XmlEnumAttribute("SMR")]
        SMR,
        
        [System.Xml.Serialization.XmlEnumAttribute("STP")]
        STP,
        
        [System.Xml.Serialization.XmlEnumAttribute("SAU")]
        SAU,
        
        [System.Xml.Serialization.XmlEnumAttribute("SEN")]
        SEN,
        
        [System.Xml.Serialization.XmlEnumAttribute("SYC")]
        SYC,
        
        [System.Xml.Serialization.XmlEnumAttribute("SLE")]
        SLE,
        
        [System.Xml.Serialization.XmlEnumAttribute("SGP")]
        SGP,
        
        [System.Xml.Serialization.XmlEnumAttribute("SVK")]
        SVK,
        
        [System.Xml.Serialization.XmlEnumAttribute("SVN")]
        SVN,
        
        [System.Xml.Serialization.XmlEnumAttribute("SLB")]
        SLB,
        
        [System.Xml.Serialization.XmlEnumAttribute("SOM")]
        SOM,
        
        [System.Xml.Serialization.XmlEnumAttribute("ZAF")]
        ZAF,
        
        [System.Xml.Serialization.XmlEnumAttribute("SUN")]
        SUN,
        
        [System.Xml.Serialization.XmlEnumAttribute("ESP")]
        ESP,
        
        [System.Xml.Serialization.XmlEnumAttribute("LKA")]
        LKA,
        
        [System.Xml.Serialization.XmlEnumAttribute("SDN")]
        SDN,
        
        [System.Xml.Serialization.XmlEnumAttribute("SUR")]
        SUR,
        
        [System.Xml.Serialization.XmlEnumAttribute("SJM")]
        SJM,
        
        [System.Xml.Serialization.XmlEnumAttribute("SWZ")]
        SWZ,
        
        [System.Xml.Serialization.XmlEnumAttribute("SWE")]
        SWE,
        
        [System.Xml.Serialization.XmlEnumAttribute("CHE")]
        CHE,
        
        [System.Xml.Serialization.XmlEnumAttribute("SYR")]
        SYR,
        
        [System.Xml.Serialization.XmlEnumAttribute("TWN")]
        TWN,
        
        [System.Xml.Serialization.XmlEnumAttribute("TJK")]
        TJK,
        
        [System.Xml.Serialization.XmlEnumAttribute("TZA")]
        TZA,
        
        [System.Xml.Serialization.XmlEnumAttribute("THA")]
        THA,
        
        [System.Xml.Serialization.XmlEnumAttribute("TLS")]
        TLS,
        
        [System.Xml.Serialization.XmlEnumAttribute("TGO")]
        TGO,
        
        [System.Xml.Serialization.XmlEnumAttribute("TKL")]
        TKL,
        
        [System.Xml.Serialization.XmlEnumAttribute("TON")]
        TON,
        
        [System.Xml.Serialization.XmlEnumAttribute("TTO")]
        TTO,
        
        [System.Xml.Serialization.XmlEnumAttribute("TUN")]
        TUN,
        
        [System.Xml.Serialization.XmlEnumAttribute("TUR")]
        TUR,
        
        [System.Xml.Serialization.XmlEnumAttribute("TKM")]
        TKM,
        
        [System.Xml.Serialization.XmlEnumAttribute("TCA")]
        TCA,
        
        [System.Xml.Serialization.XmlEnumAttribute("TUV")]
        TUV,
        
        [System.Xml.Serialization.XmlEnumAttribute("UGA")]
        UGA,
        
        [System.Xml.Serialization.XmlEnumAttribute("UKR")]
        UKR,
        
        [System.Xml.Serialization.XmlEnumAttribute("ARE")]
        ARE,
        
        /// <summary>
        /// GBR holds 218, one below USA. Neighbours in this list are neighbours in number only, so
        /// arithmetic on the values, such as adding one to step to the next code, depends entirely
        /// on the declaration order.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("GBR")]
        GBR,
        
        /// <summary>
        /// USA is 219, so (countrycode)219 gives USA. A number outside 0 to 231, such as
        /// (countrycode)232, compiles and runs but has no XML text. XmlSerializer refuses to write
        /// such a value, and Enum.IsDefined reports whether a number maps to one of these members.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("USA")]
        USA,
        
        [System.Xml.Serialization.XmlEnumAttribute("URY")]
        URY,
        
        [System.Xml.Serialization.XmlEnumAttribute("UZB")]
        UZB,
        
        [System.Xml.Serialization.XmlEnumAttribute("VUT")]
        VUT,
        
        [System.Xml.Serialization.XmlEnumAttribute("VEN")]
        VEN,
        
        [System.Xml.Serialization.XmlEnumAttribute("VNM")]
        VNM,
        
        [System.Xml.Serialization.XmlEnumAttribute("VIR")]
        VIR,
        
        [System.Xml.Serialization.XmlEnumAttribute("WLF")]
        WLF,
        
        [System.Xml.Serialization.XmlEnumAttribute("ESH")]
        ESH,
        
        [System.Xml.Serialization.XmlEnumAttribute("YEM")]
        YEM,
        
        [System.Xml.Serialization.XmlEnumAttribute("YUG")]
        YUG,
        
        [System.Xml.Serialization.XmlEnumAttribute("ZMB")]
        ZMB,
        
        /// <summary>
        /// ZWE is the last member, with value 231 as the 232nd entry. The trailing comma lets a new
        /// code be appended as a one-line change. Appending here is the only spot where a new code
        /// leaves every existing number and every earlier stored value the same.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("ZWE")]
        ZWE,
    }
}
