/*
 * XmlSerializer maps these classes to and from a VinoXml wine document: the root class holds one
 * field per top-level element, and each sub-object class holds the fields of its nested block. A
 * caller fills a document by reading the lazy properties down the tree, for example
 * wine.producer.contact.communication.email. Because the serializer writes any non-null field,
 * reading a property is enough to make its element appear in the output, even when nothing inside
 * it is set. Plain string fields left null are simply omitted.
 */
namespace MibeTo.Framework.VinoXml {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of a VinoXml document: one wine. As in the other classes here, the serializer reads
    /// and writes the double-underscore fields, and reading a sub-object property creates it.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlRoot(ElementName="wine", Namespace="http://www.vinoxml.org/XMLschema", IsNullable=false)]
    [XmlType(TypeName="wine", Namespace="http://www.vinoxml.org/XMLschema")]
    public class wine {
        /// <summary>
        /// Plain string field; the name property below only passes it through, so it can be null.
        /// </summary>
        [XmlElement("name")] public string __name;
        /// <summary>
        /// The wrapper's own field is also mapped to an element called winetype, so the document
        /// nests a winetype element inside a winetype element.
        /// </summary>
        [XmlElement(Type=typeof(wineWinetype), ElementName="winetype")] public wineWinetype __winetype;
        [XmlElement(Type=typeof(wineVariety), ElementName="variety")] public wineVariety __variety;
        [XmlElement(Type=typeof(vintageDetail), ElementName="vintage")] public vintageDetail __vintage;
        [XmlElement(Type=typeof(wineProducer), ElementName="producer")] public wineProducer __producer;
        [XmlElement(Type=typeof(wineOrigin), ElementName="origin")] public wineOrigin __origin;
        [XmlElement("notes")] public string __notes;
        /// <summary>
        /// Holds the block describing the program that wrote the document.
        /// </summary>
        [XmlElement(Type=typeof(wineGenerator), ElementName="generator")] public wineGenerator __generator;

        /// <summary>
        /// Unlike the sub-object properties, these two have setters and create nothing on read, so
        /// they return null until assigned or deserialized.
        /// </summary>
        [XmlIgnore] public string name { get { return this.__name; } set { this.__name = value; } }
        [XmlIgnore] public string notes { get { return this.__notes; } set { this.__notes = value; } }

        /// <summary>
        /// This property has no setter, so callers cannot replace or clear the sub-object through
        /// it; only writing the field does that.
        /// </summary>
        [XmlIgnore]
        public wineWinetype winetype {
            get {
                // After the first read, the field stays non-null, and the winetype element is
                // serialized from then on.
                if (this.__winetype == null) {
                    this.__winetype = new wineWinetype();
                }
                return this.__winetype;
            }
        }
        [XmlIgnore]
        public wineVariety variety {
            get {
                if (this.__variety == null) {
                    this.__variety = new wineVariety();
                }
                return this.__variety;
            }
        }
        [XmlIgnore]
        public vintageDetail vintage {
            get {
                if (this.__vintage == null) {
                    this.__vintage = new vintageDetail();
                }
                return this.__vintage;
            }
        }
        [XmlIgnore]
        public wineProducer producer {
            get {
                if (this.__producer == null) {
                    this.__producer = new wineProducer();
                }
                return this.__producer;
            }
        }
        [XmlIgnore]
        public wineOrigin origin {
            get {
                if (this.__origin == null) {
                    this.__origin = new wineOrigin();
                }
                return this.__origin;
            }
        }
        [XmlIgnore]
        public wineGenerator generator {
            get {
                if (this.__generator == null) {
                    this.__generator = new wineGenerator();
                }
                return this.__generator;
            }
        }
    }

    /// <summary>
    /// The type of the wine.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class wineWinetype {
        /// <summary>
        /// Its type is defined elsewhere, and the serializer writes it as the inner winetype
        /// element.
        /// </summary>
        [XmlElement("winetype")] public winetype winetype;
    }

    /// <summary>
    /// The variety block; nothing in it is required by the schema.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class wineVariety {
        /// <summary>
        /// The class declares no fields, so a variety element serialized from a non-null __variety
        /// is always empty.
        /// </summary>
        public void MakeSchemaCompliant() {
        }
    }

    /// <summary>
    /// Where the wine comes from.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class wineOrigin {
        /// <summary>
        /// The three region strings are plain fields with no lazy creation; only country is a
        /// nested block.
        /// </summary>
        [XmlElement("wineregion")] public string wineregion;
        [XmlElement("geographicregion")] public string geographicregion;
        /// <summary>
        /// Reading the country property below is what creates this field.
        /// </summary>
        [XmlElement(Type=typeof(countryDetail), ElementName="country")] public countryDetail __country;
        [XmlElement("vineyard")] public string vineyard;

        [XmlIgnore]
        public countryDetail country {
            get {
                if (this.__country == null) {
                    this.__country = new countryDetail();
                }
                return this.__country;
            }
        }
    }

    /// <summary>
    /// The producer of the wine, with a contact person, its means of communication and address.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class wineProducer {
        /// <summary>
        /// refcode is a bare public field, while name goes through a double-underscore field and a
        /// pass-through property, as on the root wine.
        /// </summary>
        [XmlElement("refcode")] public string refcode;
        [XmlElement("name")] public string __name;
        /// <summary>
        /// Filled by the contact property, which has its own nested communication block.
        /// </summary>
        [XmlElement(Type=typeof(producerContact), ElementName="contact")] public producerContact __contact;
        /// <summary>
        /// This communication block belongs to the producer itself; the contact has a separate
        /// instance of the same type.
        /// </summary>
        [XmlElement(Type=typeof(communicationDetail), ElementName="communication")] public communicationDetail __communication;
        [XmlElement(Type=typeof(addressDetail), ElementName="address")] public addressDetail __address;

        [XmlIgnore] public string name { get { return this.__name; } set { this.__name = value; } }

        [XmlIgnore]
        public producerContact contact {
            get {
                if (this.__contact == null) {
                    this.__contact = new producerContact();
                }
                return this.__contact;
            }
        }
        [XmlIgnore]
        public communicationDetail communication {
            get {
                if (this.__communication == null) {
                    this.__communication = new communicationDetail();
                }
                return this.__communication;
            }
        }
        [XmlIgnore]
        public addressDetail address {
            get {
                if (this.__address == null) {
                    this.__address = new addressDetail();
                }
                return this.__address;
            }
        }
    }

    /// <summary>
    /// A contact person of the producer.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class producerContact {
        /// <summary>
        /// A plain field, so a contact element can be written with a communication block and no
        /// name.
        /// </summary>
        [XmlElement("name")] public string name;
        [XmlElement(Type=typeof(communicationDetail), ElementName="communication")] public communicationDetail __communication;

        [XmlIgnore]
        public communicationDetail communication {
            get {
                if (this.__communication == null) {
                    this.__communication = new communicationDetail();
                }
                return this.__communication;
            }
        }
    }

    /// <summary>
    /// Email, telephone, fax and website strings, shared by the producer and its contact; any that
    /// are null are left out of the output.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class communicationDetail {
        [XmlElement("email")] public string email;
        [XmlElement("telephone")] public string telephone;
        [XmlElement("faxsimile")] public string faxsimile;
        [XmlElement("website")] public string website;
    }

    /// <summary>
    /// A flat address of two street lines, a postal code and a city, with no nested country.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class addressDetail {
        [XmlElement("street1")] public string street1;
        [XmlElement("street2")] public string street2;
        [XmlElement("postalcode")] public string postalcode;
        [XmlElement("city")] public string city;
    }

    /// <summary>
    /// The program that wrote the document.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class wineGenerator {
        [XmlElement("genname")] public string genname;
        [XmlElement("gentype")] public gentype gentype;
        [XmlElement("email")] public string email;
        /// <summary>
        /// Both dates are value types, so the serializer always writes them; a date that is never
        /// set is written as DateTime.MinValue.
        /// </summary>
        [XmlElement("gendatetime")] public DateTime gendatetime;
        /// <summary>
        /// Filled independently of gendatetime; nothing in this class converts one into the other.
        /// </summary>
        [XmlElement("gendatetimeUtc")] public DateTime gendatetimeUtc;
        [XmlElement("xmlschema")] public string xmlschema;
        /// <summary>
        /// The schema name and its version are free strings written as given, with no check against
        /// the namespace in the attributes.
        /// </summary>
        [XmlElement("xmlschemaversion")] public string xmlschemaversion;
    }
}
