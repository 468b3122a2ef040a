namespace MibeTo.Framework.VinoXml {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum currencycode {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EUR")]
        EUR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BEF")]
        BEF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DEM")]
        DEM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ESP")]
        ESP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FRF")]
        FRF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IEP")]
        IEP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ITL")]
        ITL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LUF")]
        LUF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NLG")]
        NLG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ATS")]
        ATS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PTE")]
        PTE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FIM")]
        FIM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("USD")]
        USD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CAD")]
        CAD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CHF")]
        CHF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ADP")]
        ADP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AED")]
        AED,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AFA")]
        AFA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ALL")]
        ALL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AMD")]
        AMD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ANG")]
        ANG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AOK")]
        AOK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ARA")]
        ARA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ARS")]
        ARS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AUD")]
        AUD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AWG")]
        AWG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AZM")]
        AZM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BAD")]
        BAD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BBD")]
        BBD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BDT")]
        BDT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BGL")]
        BGL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BHD")]
        BHD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BIF")]
        BIF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BMD")]
        BMD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BND")]
        BND,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BOB")]
        BOB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BRL")]
        BRL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BRR")]
        BRR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BSD")]
        BSD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BWP")]
        BWP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BYR")]
        BYR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BZD")]
        BZD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CDP")]
        CDP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CLP")]
        CLP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CNY")]
        CNY,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("COP")]
        COP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CRC")]
        CRC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CUP")]
        CUP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CVE")]
        CVE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CYP")]
        CYP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CZK")]
        CZK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DJF")]
        DJF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DKK")]
        DKK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DOP")]
        DOP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DRP")]
        DRP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DZD")]
        DZD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ECS")]
        ECS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EEK")]
        EEK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EGP")]
        EGP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ETB")]
        ETB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FJD")]
        FJD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FKP")]
        FKP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GBP")]
        GBP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GEK")]
        GEK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GHC")]
        GHC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GIP")]
        GIP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GMD")]
        GMD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GNF")]
        GNF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GRD")]
        GRD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GTQ")]
        GTQ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GWP")]
        GWP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GYD")]
        GYD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HKD")]
        HKD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HNL")]
        HNL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HRD")]
        HRD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HTG")]
        HTG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HUF")]
        HUF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IDR")]
        IDR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ILS")]
        ILS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("INR")]
        INR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IQD")]
        IQD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IRR")]
        IRR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ISK")]
        ISK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("JMD")]
        JMD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("JOD")]
        JOD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("JPY")]
        JPY,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KES")]
        KES,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KHR")]
        KHR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KIS")]
        KIS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KMF")]
        KMF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KPW")]
        KPW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KRW")]
        KRW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KWD")]
        KWD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KYD")]
        KYD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("KZT")]
        KZT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LAK")]
        LAK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LBP")]
        LBP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LKR")]
        LKR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LRD")]
        LRD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LSL")]
        LSL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LTL")]
        LTL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LVL")]
        LVL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("LYD")]
        LYD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MAD")]
        MAD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MDL")]
        MDL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MGF")]
        MGF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MNC")]
        MNC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MNT")]
        MNT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MOP")]
        MOP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MRO")]
        MRO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MTL")]
        MTL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MUR")]
        MUR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MVR")]
        MVR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MWK")]
        MWK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MXN")]
        MXN,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MXP")]
        MXP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MYR")]
        MYR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MZM")]
        MZM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NGN")]
        NGN,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NIC")]
        NIC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NIO")]
        NIO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NIS")]
        NIS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NOK")]
        NOK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NPR")]
        NPR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("NZD")]
        NZD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("OMR")]
        OMR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PAB")]
        PAB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PEI")]
        PEI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PEN")]
        PEN,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PES")]
        PES,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PGK")]
        PGK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PHP")]
        PHP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PKR")]
        PKR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PLN")]
        PLN,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PLZ")]
        PLZ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PYG")]
        PYG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("QAR")]
        QAR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RMB")]
        RMB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ROL")]
        ROL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RUR")]
        RUR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RWF")]
        RWF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SAR")]
        SAR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SBD")]
        SBD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SCR")]
        SCR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SDP")]
        SDP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SEK")]
        SEK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SGD")]
        SGD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SHP")]
        SHP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SIT")]
        SIT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKK")]
        SKK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SLL")]
        SLL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SOL")]
        SOL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SOS")]
        SOS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SRG")]
        SRG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("STD")]
        STD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR")]
        SUR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SVC")]
        SVC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SYP")]
        SYP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SZL")]
        SZL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("THB")]
        THB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TJR")]
        TJR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TMM")]
        TMM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TND")]
        TND,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TOP")]
        TOP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TPE")]
        TPE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TRL")]
        TRL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TTD")]
        TTD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TWD")]
        TWD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TZS")]
        TZS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UAK")]
        UAK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UGS")]
        UGS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UYP")]
        UYP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UYU")]
        UYU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("VEB")]
        VEB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("VND")]
        VND,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("VUV")]
        VUV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("WST")]
        WST,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("XAF")]
        XAF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("XCD")]
        XCD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("XOF")]
        XOF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("YER")]
        YER,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ZAR")]
        ZAR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ZMK")]
        ZMK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ZRZ")]
        ZRZ,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ZWD")]
        ZWD,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum gentype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Producer")]
        Producer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Reseller")]
        Reseller,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Consumer")]
        Consumer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wine Critic")]
        Wine_Critic,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Web Site")]
        Web_Site,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Cellar Book Software")]
        Cellar_Book_Software,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum imageformat {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("JPEG")]
        JPEG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GIF")]
        GIF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PNG")]
        PNG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BMP")]
        BMP,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum imagemode {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RGB")]
        RGB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RGBA")]
        RGBA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CMYK")]
        CMYK,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum pricetype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("listPrice")]
        listPrice,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("discountedPrice")]
        discountedPrice,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("lastpurchasePrice")]
        lastpurchasePrice,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum sealtype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cork")]
        cork,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("twist top")]
        twist_top,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("glass cork")]
        glass_cork,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("synthetic cork")]
        synthetic_cork,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("agglomerate cork")]
        agglomerate_cork,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vino-lok")]
        vino_lok,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum size {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("250ml")]
        _250ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("375ml")]
        _375ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("400ml")]
        _400ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("500ml")]
        _500ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("620ml")]
        _620ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("750ml")]
        _750ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1000ml")]
        _1000ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1500ml")]
        _1500ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2250ml")]
        _2250ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2500ml")]
        _2500ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3000ml-DMag")]
        _3000ml_DMag,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3000ml-Jér")]
        _3000ml_Jér,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4500ml-Jér")]
        _4500ml_Jér,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4500ml-Réh")]
        _4500ml_Réh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6000ml-Mat")]
        _6000ml_Mat,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6000ml-Imp")]
        _6000ml_Imp,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9000ml-Sal")]
        _9000ml_Sal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("12000ml")]
        _12000ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("15000ml")]
        _15000ml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Bocks")]
        Bocks,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum valuedatatype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("date")]
        date,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("string")]
        @string,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("int")]
        @int,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum winefamily {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("white, dry, light and lively")]
        white_dry_light_and_lively,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("white, dry, soft and fruity")]
        white_dry_soft_and_fruity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("white, dry, rich and distinctive")]
        white_dry_rich_and_distinctive,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("white, dry, very aromatic")]
        white_dry_very_aromatic,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("white, demi-sec, mellow, syrupy")]
        white_demi_sec_mellow,
        
        /// <remarks/>
        _syrupy,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("rosé, lively, and fruity")]
        rosé_lively_and_fruity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("rosé, winey and full-bodied")]
        rosé_winey_and_full_bodied,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("red, light and fruity")]
        red_light_and_fruity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("red, full-bodied and fruity")]
        red_full_bodied_and_fruity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("red, complex, powerful and generous")]
        red_complex_powerful_and_generous,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("red, complex, tanic and distinctive")]
        red_complex_tanic_and_distinctive,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("red, complex, elegant and distinctive")]
        red_complex_elegant_and_distinctive,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("effervescent")]
        effervescent,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("sweet natural and sweet liqueur")]
        sweet_natural_and_sweet_liqueur,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("others")]
        others,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum winetype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Red wine")]
        Red_wine,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("White wine")]
        White_wine,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Rosé wine")]
        Rosé_wine,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Vin jaune")]
        Vin_jaune,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Champagne Brut")]
        Champagne_Brut,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Champagne Demi-Sec")]
        Champagne_Demi_Sec,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Champagne Sec")]
        Champagne_Sec,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Champagne Rosé")]
        Champagne_Rosé,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Sparkling")]
        Sparkling,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Moelleux")]
        Moelleux,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Cognac")]
        Cognac,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Armagnac")]
        Armagnac,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Brandy")]
        Brandy,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Eau de Vie")]
        Eau_de_Vie,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Other")]
        Other,
    }
}
