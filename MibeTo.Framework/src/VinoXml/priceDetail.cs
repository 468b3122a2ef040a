/*
 * Maps a price for XmlSerializer: a price type, a currency code and a decimal amount. Each of
 * these value-type fields has a Specified flag that decides whether its element is written, and
 * each property setter raises its flag. The constructor pre-flags currency and amount but not
 * type, so a new priceDetail writes two elements holding default values until callers assign them.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="priceDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class priceDetail {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pricetype", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public pricetype __pricetype;
        
        /// <summary>
        /// Left false by the constructor, so pricetype is written only once its setter runs or it
        /// has been read from XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __pricetypeSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="currencycode", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public currencycode __currencycode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __currencycodeSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pricevalue", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __pricevalue;
        
        /// <summary>
        /// Set true by the constructor, so a new priceDetail writes pricevalue as 0 until a value
        /// is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __pricevalueSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public pricetype pricetype {
            get {
                return this.__pricetype;
            }
            set {
                this.__pricetype = value;
                this.__pricetypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public currencycode currencycode {
            get {
                return this.__currencycode;
            }
            set {
                this.__currencycode = value;
                this.__currencycodeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal pricevalue {
            get {
                return this.__pricevalue;
            }
            set {
                this.__pricevalue = value;
                this.__pricevalueSpecified = true;
            }
        }
        
        /// <summary>
        /// A new price therefore serializes as currencycode and pricevalue with default values.
        /// bottleDetail creates such an object whenever its price is read while null.
        /// </summary>
        public priceDetail() {
            this.__currencycodeSpecified = true;
            this.__pricevalueSpecified = true;
        }
        
        /// <summary>
        /// Empty because the defaults that get written are already flagged in the constructor.
        /// </summary>
        public void MakeSchemaCompliant() {
        }
    }
}
