/*
 * XmlSerializer classes for part of the VinoXml schema namespace: the grapes of a cuvee with their
 * shares, an embedded picture whose bytes go out as base64, and types with no members. The public
 * fields carry the XmlElement mappings and are what gets written, while the matching properties
 * are XmlIgnore, so each value appears once in the output. The collections at the end are plain
 * ArrayList subclasses.
 */
namespace MibeTo.Framework.VinoXml {
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    /// <summary>
    /// The grapes of a vintage.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(TypeName="cuveeDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    public class cuveeDetail {
        /// <summary>
        /// Public so XmlSerializer can fill it when reading; each grape is written as its own
        /// grapevarity element directly inside cuveeDetail, with no wrapping list element.
        /// </summary>
        [XmlElement(Type=typeof(grapevarity), ElementName="grapevarity")] public grapevarityCollection __grapevarityCollection = new grapevarityCollection();

        public grapevarity Add(grapevarity obj) {
            return this.__grapevarityCollection.Add(obj);
        }
        [XmlIgnore] public int Count { get { return this.__grapevarityCollection.Count; } }
        public grapevarity this[int index] { get { return this.__grapevarityCollection[index]; } }
    }

    /// <summary>
    /// One grape and its share of the cuvee.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(TypeName="grapevarity", Namespace="http://www.vinoxml.org/XMLschema")]
    public class grapevarity {
        [XmlElement("name")] public string name;
        /// <summary>
        /// An int field is always written, so an unset share comes out as 0; shares are whole
        /// percentages.
        /// </summary>
        [XmlElement("percentage")] public int percentage;
    }

    /// <summary>
    /// A picture of the bottle label.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(TypeName="imageDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    public class imageDetail {
        /// <summary>
        /// The serialized field itself; when it is null no imageembedded element is written, which
        /// is how setting the property to null drops it.
        /// </summary>
        [XmlElement(Type=typeof(imageEmbedded), ElementName="imageembedded")] public imageEmbedded __imageembedded;

        /// <summary>
        /// Reading creates the embedded image; null drops it from the output.
        /// </summary>
        [XmlIgnore]
        public imageEmbedded imageembedded {
            get {
                if (this.__imageembedded == null) {
                    this.__imageembedded = new imageEmbedded();
                }
                return this.__imageembedded;
            }
            set {
                this.__imageembedded = value;
            }
        }
    }

    /// <summary>
    /// The picture itself; the bytes go out in base64.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://www.vinoxml.org/XMLschema")]
    public class imageEmbedded {
        [XmlElement("imagefilename")] public string imagefilename;
        [XmlElement("imageformat")] public imageformat imageformat;
        [XmlElement("imagemode")] public imagemode imagemode;
        [XmlElement("imagesize")] public string imagesize;
        /// <summary>
        /// XmlSerializer writes this array as base64 text and reads it back to bytes; a null array
        /// leaves the imagedata element out.
        /// </summary>
        [XmlElement(ElementName="imagedata", DataType="base64Binary")] public byte[] __imagedata;

        [XmlIgnore] public byte[] imagedata { get { return this.__imagedata; } set { this.__imagedata = value; } }
    }

    /// <summary>
    /// A movement of bottles in or out of stock.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(TypeName="stockMovement", Namespace="http://www.vinoxml.org/XMLschema")]
    public class stockMovement {
        public void MakeSchemaCompliant() {
        }
    }

    /// <summary>
    /// This type and the three after it have no members, so each is written as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(TypeName="resellerDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    public class resellerDetail {
    }

    [System.SerializableAttribute()]
    [XmlType(TypeName="tastingDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    public class tastingDetail {
    }

    [System.SerializableAttribute()]
    [XmlType(TypeName="tastingExtendedDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    public class tastingExtendedDetail {
    }

    [System.SerializableAttribute()]
    [XmlType(TypeName="guest", Namespace="http://www.vinoxml.org/XMLschema")]
    public class guest {
    }

    /// <summary>
    /// Untyped lists: Add takes any object, so nothing checks the type of an item.
    /// </summary>
    [Serializable()] public class stockMovementCollection : ArrayList { }
    [Serializable()] public class purchasesCollection : ArrayList { }
    [Serializable()] public class tastingDetailCollection : ArrayList { }
    [Serializable()] public class tastingExtendedDetailCollection : ArrayList { }
}
