/*
 * Defines the fixed set of category labels that XML serialization reads and writes for a
 * categoryname value. Each member has an XmlEnum attribute whose string, not the C# identifier, is
 * the text that appears in XML. Reading maps each exact label back to one member, and writing does
 * the reverse. Identifiers come from the labels by turning spaces and slashes into underscores, so
 * a spaced hyphen becomes three underscores. There are no methods or state; any member typed with
 * this enum uses the mapping through the serializer.
 */
namespace MibeTo.Framework.VinoXml {
    using System.Xml.Serialization;
    
    
    
    /// <summary>
    /// The XML label mapping comes only from the XmlEnum attributes below. This attribute marks the
    /// type for runtime serialization and does not affect the XML text.
    /// </summary>
    [System.SerializableAttribute()]
    public enum categoryname {
        
        [System.Xml.Serialization.XmlEnumAttribute("Appellation Origine Contr\u00f4l\u00e9e")]
        Appellation_Origine_Contrôlée,
        
        /// <summary>
        /// The label string is the contract with XML documents. XmlSerializer matches enum text
        /// exactly, and reading text not listed here fails with an exception. Editing a label, even
        /// by one character, makes documents written with the old text fail to read.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Asztali bor")]
        Asztali_bor,
        
        [System.Xml.Serialization.XmlEnumAttribute("Cinqui\u00e8mes crus")]
        Cinquièmes_crus,
        
        /// <summary>
        /// Matching is on the whole string, so "Cinquièmes crus" and "Cinquièmes crus classés" are
        /// two separate values. A label that only shares a prefix with another does not match it.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Cinqui\u00e8mes crus class\u00e9s")]
        Cinquièmes_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Crus bourgeois")]
        Crus_bourgeois,
        
        [System.Xml.Serialization.XmlEnumAttribute("Crus class\u00e9s")]
        Crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Denomina\u00e7\u00e3o de Origem Controlada")]
        Denominação_de_Origem_Controlada,
        
        [System.Xml.Serialization.XmlEnumAttribute("Denominaci\u00f3n de origen")]
        Denominación_de_origen,
        
        [System.Xml.Serialization.XmlEnumAttribute("Denominaci\u00f3n de origen calidicado")]
        Denominación_de_origen_calidicado,
        
        [System.Xml.Serialization.XmlEnumAttribute("Denominazione di origine controllata")]
        Denominazione_di_origine_controllata,
        
        [System.Xml.Serialization.XmlEnumAttribute("Denominazione di origine controllata e garantita")]
        Denominazione_di_origine_controllata_e_garantita,
        
        [System.Xml.Serialization.XmlEnumAttribute("Deuxi\u00e8mes crus")]
        Deuxièmes_crus,
        
        /// <summary>
        /// Worked example: in "DO - Crianza", the space, hyphen and space each become an
        /// underscore, giving DO___Crianza. The serializer writes the label with the spaced hyphen,
        /// never the identifier.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("DO - Crianza")]
        DO___Crianza,
        
        [System.Xml.Serialization.XmlEnumAttribute("DO - Gran Reserva")]
        DO___Gran_Reserva,
        
        [System.Xml.Serialization.XmlEnumAttribute("DO - Reserva")]
        DO___Reserva,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Classico")]
        DOC___Classico,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Crianza")]
        DOC___Crianza,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Gran Reserva")]
        DOC___Gran_Reserva,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Reserva")]
        DOC___Reserva,
        
        /// <summary>
        /// A slash in the label becomes a single underscore in the identifier. "Riserva/Vecchio"
        /// gives Riserva_Vecchio, while the XML keeps the slash.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Riserva/Vecchio")]
        DOC___Riserva_Vecchio,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOC - Superiore")]
        DOC___Superiore,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOCG - Classico")]
        DOCG___Classico,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOCG - Riserva/Vecchio")]
        DOCG___Riserva_Vecchio,
        
        [System.Xml.Serialization.XmlEnumAttribute("DOCG - Superiore")]
        DOCG___Superiore,
        
        [System.Xml.Serialization.XmlEnumAttribute("Epitrapesios Inos")]
        Epitrapesios_Inos,
        
        [System.Xml.Serialization.XmlEnumAttribute("Grands crus class\u00e9s")]
        Grands_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Indica\u00e7\u00e3o de Proveniencia Regulamentada")]
        Indicação_de_Proveniencia_Regulamentada,
        
        [System.Xml.Serialization.XmlEnumAttribute("Indicazione Geografica Tipica")]
        Indicazione_Geografica_Tipica,
        
        [System.Xml.Serialization.XmlEnumAttribute("K\u00fcl\u00f6nleges min\u00f6s\u00e9gi bor")]
        Különleges_minöségi_bor,
        
        [System.Xml.Serialization.XmlEnumAttribute("Landwein")]
        Landwein,
        
        [System.Xml.Serialization.XmlEnumAttribute("Min\u00f6s\u00e9gi bor")]
        Minöségi_bor,
        
        [System.Xml.Serialization.XmlEnumAttribute("Onomas\u00eda Proel\u00e9fseos Anot\u00e9ras Pi\u00f3titos")]
        Onomasía_Proeléfseos_Anotéras_Piótitos,
        
        [System.Xml.Serialization.XmlEnumAttribute("Onomas\u00eda Proel\u00e9fseos Eleghom\u00e9ni")]
        Onomasía_Proeléfseos_Eleghoméni,
        
        /// <summary>
        /// The Porto group follows the same "prefix - detail" pattern. Each detail is a separate
        /// member, so a document cannot carry "Porto" alone, because no bare "Porto" label is
        /// listed.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Blanc")]
        Porto___Blanc,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Late Bottled Vintage")]
        Porto___Late_Bottled_Vintage,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Ruby")]
        Porto___Ruby,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Tawny")]
        Porto___Tawny,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Tawny and age")]
        Porto___Tawny_and_age,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Tawny Colheita/Reserva")]
        Porto___Tawny_Colheita_Reserva,
        
        [System.Xml.Serialization.XmlEnumAttribute("Porto - Vintage")]
        Porto___Vintage,
        
        [System.Xml.Serialization.XmlEnumAttribute("Premier crus sup\u00e9rieur")]
        Premier_crus_supérieur,
        
        [System.Xml.Serialization.XmlEnumAttribute("Premier grand cru")]
        Premier_grand_cru,
        
        [System.Xml.Serialization.XmlEnumAttribute("Premier grands crus class\u00e9s")]
        Premier_grands_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Premiers crus")]
        Premiers_crus,
        
        [System.Xml.Serialization.XmlEnumAttribute("Premiers crus class\u00e9s")]
        Premiers_crus_classés,
        
        /// <summary>
        /// The QmP entries share their detail words with the Qualitätswein entries further down.
        /// "QmP - Auslese" and "Qualitätswein - Auslese" still map to different values.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Auslese")]
        QmP___Auslese,
        
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Beerenauslese")]
        QmP___Beerenauslese,
        
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Eiswein")]
        QmP___Eiswein,
        
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Kabinett")]
        QmP___Kabinett,
        
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Sp\u00e4tlese")]
        QmP___Spätlese,
        
        [System.Xml.Serialization.XmlEnumAttribute("QmP - Trockenbeerenauslese")]
        QmP___Trockenbeerenauslese,
        
        /// <summary>
        /// The bare "Qualitätswein" is its own member, apart from the prefixed "Qualitätswein -
        /// ..." forms that follow it.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein")]
        Qualitätswein,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Ausbruch")]
        Qualitätswein___Ausbruch,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Auslese")]
        Qualitätswein___Auslese,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Beerenauslese")]
        Qualitätswein___Beerenauslese,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Eiswein")]
        Qualitätswein___Eiswein,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Kabinett")]
        Qualitätswein___Kabinett,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Sp\u00e4tlese")]
        Qualitätswein___Spätlese,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein - Trockenbeerenauslese")]
        Qualitätswein___Trockenbeerenauslese,
        
        /// <summary>
        /// Longer labels that start with "Qualitätswein" are also separate members. Whole-string
        /// matching keeps them from colliding with the bare form.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein eines bestimmten Anbaugebietes")]
        Qualitätswein_eines_bestimmten_Anbaugebietes,
        
        [System.Xml.Serialization.XmlEnumAttribute("Qualit\u00e4tswein mit Pr\u00e4dikat")]
        Qualitätswein_mit_Prädikat,
        
        [System.Xml.Serialization.XmlEnumAttribute("Quatri\u00e8mes crus")]
        Quatrièmes_crus,
        
        [System.Xml.Serialization.XmlEnumAttribute("Quatri\u00e8mes crus class\u00e9s")]
        Quatrièmes_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Second crus class\u00e9s")]
        Second_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Tafelwein")]
        Tafelwein,
        
        /// <summary>
        /// Only the accented letter is escaped in the label. The identifier writes it directly as
        /// Tájbor.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("T\u00e1jbor")]
        Tájbor,
        
        [System.Xml.Serialization.XmlEnumAttribute("Topikos Inos")]
        Topikos_Inos,
        
        [System.Xml.Serialization.XmlEnumAttribute("Troisi\u00e8mes crus")]
        Troisièmes_crus,
        
        [System.Xml.Serialization.XmlEnumAttribute("Troisi\u00e8mes crus class\u00e9s")]
        Troisièmes_crus_classés,
        
        [System.Xml.Serialization.XmlEnumAttribute("Vin de Pays")]
        Vin_de_Pays,
        
        [System.Xml.Serialization.XmlEnumAttribute("Vin de Quality Superieur")]
        Vin_de_Quality_Superieur,
        
        [System.Xml.Serialization.XmlEnumAttribute("Vino de la tierra")]
        Vino_de_la_tierra,
        
        [System.Xml.Serialization.XmlEnumAttribute("Vino de mesa")]
        Vino_de_mesa,
        
        /// <summary>
        /// The Xérès group escapes both accented letters of the prefix in every label, and the
        /// identifiers spell them directly.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Almacenista")]
        Xérès___Almacenista,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Amontillado")]
        Xérès___Amontillado,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Brown Sherry")]
        Xérès___Brown_Sherry,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Cream")]
        Xérès___Cream,
        
        /// <summary>
        /// This label has two spaced hyphens, so the identifier has two runs of three underscores:
        /// Xérès___East_India___Amoroso.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - East India - Amoroso")]
        Xérès___East_India___Amoroso,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Fino")]
        Xérès___Fino,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Fino Amontillado")]
        Xérès___Fino_Amontillado,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Manzanilla")]
        Xérès___Manzanilla,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Manzanilla Pasad")]
        Xérès___Manzanilla_Pasad,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Medium")]
        Xérès___Medium,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Oloroso")]
        Xérès___Oloroso,
        
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Pale Cream")]
        Xérès___Pale_Cream,
        
        /// <summary>
        /// This is the last member, with the highest underlying value. Adding new members after it
        /// keeps every existing value unchanged, while inserting them earlier shifts the ones that
        /// follow.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("X\u00e9r\u00e8s - Palo Cortado")]
        Xérès___Palo_Cortado,
    }
}
