/*
 * Maps a country entry to vinoxml elements for XmlSerializer: an enum country code and a free-text
 * name. The serialized fields are wrapped by XmlIgnore properties, and the code's Specified flag
 * controls whether its element is written.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="countryDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class countryDetail {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="countrycode", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public countrycode __countrycode;
        
        /// <summary>
        /// The serializer reads this flag before writing __countrycode. The constructor sets it
        /// true, so a new country writes a countrycode element holding the enum's default value
        /// until the property is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __countrycodeSpecified;
        
        /// <summary>
        /// A null name is omitted on write, since IsNullable is false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="name", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public countrycode countrycode {
            get {
                return this.__countrycode;
            }
            set {
                this.__countrycode = value;
                this.__countrycodeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        public countryDetail() {
            this.__countrycodeSpecified = true;
        }
        
        /// <summary>
        /// Empty because countrycode is already flagged by the constructor and name needs no
        /// default.
        /// </summary>
        public void MakeSchemaCompliant() {
        }
    }
}
