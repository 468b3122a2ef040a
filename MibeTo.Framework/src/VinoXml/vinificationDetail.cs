/*
 * Maps winemaking details for XmlSerializer: two dates, a winemaker name, three decimal sugar
 * readings, an int for barrel ageing, and notes. Value-type fields are paired with Specified flags
 * that the serializer reads to include or omit each element, and the plain setters raise those
 * flags. harvestdateUtc and bottlingdateUtc are extra views over the same two date fields that
 * convert between UTC and local time. Either property of a pair reads and writes one stored value.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="vinificationDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class vinificationDetail {
        /// <summary>
        /// DataType date makes the serializer write only the calendar date and drop the time of
        /// day, so the time part does not survive a round trip through XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="harvestdate", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="date", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.DateTime __harvestdate;
        
        /// <summary>
        /// This flag is not set by the constructor even though the date is filled in there, so
        /// harvestdate is omitted until a setter runs or the element has been read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __harvestdateSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="bottlingdate", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="date", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.DateTime __bottlingdate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __bottlingdateSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="winemaker", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __winemaker;
        
        /// <summary>
        /// brix, oechsle and baumé each have their own field and flag, with no conversion between
        /// them. Setting one leaves the others unchanged and unwritten.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="brix", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __brix;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __brixSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="oechsle", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __oechsle;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __oechsleSpecified;
        
        /// <summary>
        /// The field, property and element names use the accented character. A rename must keep the
        /// Specified field name matching __baumé exactly, or the serializer will stop linking the
        /// flag to the field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="baumé", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __baumé;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __bauméSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="barrelaged", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int __barrelaged;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __barrelagedSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="notes", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __notes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime harvestdate {
            get {
                return this.__harvestdate;
            }
            set {
                this.__harvestdate = value;
                this.__harvestdateSpecified = true;
            }
        }
        /// <summary>
        /// Harvestdate as a derived property.
        /// Encapsulate conversion from local time to utc
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime harvestdateUtc {
            // ToUniversalTime treats a Local or Unspecified Kind as local time. For example, at
            // UTC+2 a stored 00:00 local reads back as 22:00 on the previous day.
            get {
                return this.__harvestdate.ToUniversalTime();
            }
            set {
                // ToLocalTime treats an Unspecified Kind as UTC and returns a Local value
                // unchanged. At UTC+2, setting 22:00 UTC stores 00:00 of the next day, and since
                // only the date is serialized, that next day is what appears in the XML.
                this.__harvestdate = value.ToLocalTime();
                this.__harvestdateSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime bottlingdate {
            get {
                return this.__bottlingdate;
            }
            set {
                this.__bottlingdate = value;
                this.__bottlingdateSpecified = true;
            }
        }
        /// <summary>
        /// Bottlingdate as a derived property.
        /// Encapsulate conversion from local time to utc
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime bottlingdateUtc {
            // This applies the same conversions as harvestdateUtc to the bottling date.
            get {
                return this.__bottlingdate.ToUniversalTime();
            }
            set {
                this.__bottlingdate = value.ToLocalTime();
                this.__bottlingdateSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string winemaker {
            get {
                return this.__winemaker;
            }
            set {
                this.__winemaker = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal brix {
            get {
                return this.__brix;
            }
            set {
                this.__brix = value;
                this.__brixSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal oechsle {
            get {
                return this.__oechsle;
            }
            set {
                this.__oechsle = value;
                this.__oechsleSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal baumé {
            get {
                return this.__baumé;
            }
            set {
                this.__baumé = value;
                this.__bauméSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int barrelaged {
            get {
                return this.__barrelaged;
            }
            set {
                this.__barrelaged = value;
                this.__barrelagedSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string notes {
            get {
                return this.__notes;
            }
            set {
                this.__notes = value;
            }
        }
        
        public vinificationDetail() {
            // Both dates start at the current local time, but their Specified flags stay false.
            // These values are only what the getters return before assignment and are not written
            // unless a setter marks them.
            this.__harvestdate = System.DateTime.Now;
            this.__bottlingdate = System.DateTime.Now;
        }
        
        /// <summary>
        /// Empty, so nothing of this type is forced into the output.
        /// </summary>
        public void MakeSchemaCompliant() {
        }
    }
}
