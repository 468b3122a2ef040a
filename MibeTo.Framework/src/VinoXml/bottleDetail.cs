/*
 * Maps one bottle entry for XmlSerializer: the public double-underscore fields hold the element
 * data and the XmlIgnore properties wrap them. Each enum field is paired with a Specified flag
 * that the serializer checks before writing the element, and each enum setter raises its flag.
 * Reference members are created on first read by their getters, so just reading price, apogee or a
 * collection means that member is no longer null when serialized. MakeSchemaCompliant relies on
 * this to force a price into existence.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="bottleDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class bottleDetail {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="size", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public size __size;
        
        /// <summary>
        /// This flag follows the serializer's field-name-plus-Specified pattern: while it is false,
        /// size is skipped on write, and reading XML sets it when a size element is present. The
        /// constructor starts it true, so a new bottle writes size with the enum's default value
        /// even if size was never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __sizeSpecified;
        
        /// <summary>
        /// A null price writes no element because IsNullable is false. The price getter and
        /// MakeSchemaCompliant both replace null with a new priceDetail.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(priceDetail), ElementName="price", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public priceDetail __price;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(apogeeDetail), ElementName="apogee", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public apogeeDetail __apogee;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="sealtype", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public sealtype __sealtype;
        
        /// <summary>
        /// Unlike size, this flag is left false by the constructor, so sealtype appears in the XML
        /// only after the sealtype setter runs or a sealtype element has been read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __sealtypeSpecified;
        
        /// <summary>
        /// XmlElement, not XmlArray, sits on this collection field, so each item is written as a
        /// repeated tasting element directly inside the bottle, with no wrapping list element. An
        /// empty collection writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(tastingDetail), ElementName="tasting", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public tastingDetailCollection __tastingCollection;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(tastingExtendedDetail), ElementName="tastingextended", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public tastingExtendedDetailCollection __tastingextendedCollection;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(purchases), ElementName="purchases", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public purchasesCollection __purchasesCollection;
        
        /// <summary>
        /// consumptions and sales use the same item and collection types, so only the element name
        /// tells them apart in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(stockMovement), ElementName="consumptions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public stockMovementCollection __consumptionsCollection;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(stockMovement), ElementName="sales", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public stockMovementCollection __salesCollection;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="refcode", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __refcode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public size size {
            get {
                return this.__size;
            }
            // Assigning any value, even the enum default, marks size as specified. The only way
            // back to omitted is to clear __sizeSpecified directly.
            set {
                this.__size = value;
                this.__sizeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public priceDetail price {
            // Reading creates an empty priceDetail when none is set. A read-only check such as
            // price.pricevalue == 0 therefore adds a price element, with currencycode and
            // pricevalue flagged, to the next serialization.
            get {
                if ((this.__price == null)) {
                    this.__price = new priceDetail();
                }
                return this.__price;
            }
            set {
                this.__price = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public apogeeDetail apogee {
            get {
                if ((this.__apogee == null)) {
                    this.__apogee = new apogeeDetail();
                }
                return this.__apogee;
            }
            set {
                this.__apogee = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sealtype sealtype {
            get {
                return this.__sealtype;
            }
            set {
                this.__sealtype = value;
                this.__sealtypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tastingDetailCollection tastingCollection {
            // The getter never returns null; after any read an empty collection exists. The
            // purchases, consumptions and sales getters below follow the same pattern.
            get {
                if ((this.__tastingCollection == null)) {
                    this.__tastingCollection = new tastingDetailCollection();
                }
                return this.__tastingCollection;
            }
            set {
                this.__tastingCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tastingExtendedDetailCollection tastingextendedCollection {
            get {
                if ((this.__tastingextendedCollection == null)) {
                    this.__tastingextendedCollection = new tastingExtendedDetailCollection();
                }
                return this.__tastingextendedCollection;
            }
            set {
                this.__tastingextendedCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public purchasesCollection purchasesCollection {
            get {
                if ((this.__purchasesCollection == null)) {
                    this.__purchasesCollection = new purchasesCollection();
                }
                return this.__purchasesCollection;
            }
            set {
                this.__purchasesCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public stockMovementCollection consumptionsCollection {
            get {
                if ((this.__consumptionsCollection == null)) {
                    this.__consumptionsCollection = new stockMovementCollection();
                }
                return this.__consumptionsCollection;
            }
            set {
                this.__consumptionsCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public stockMovementCollection salesCollection {
            get {
                if ((this.__salesCollection == null)) {
                    this.__salesCollection = new stockMovementCollection();
                }
                return this.__salesCollection;
            }
            set {
                this.__salesCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string refcode {
            get {
                return this.__refcode;
            }
            set {
                this.__refcode = value;
            }
        }
        
        /// <summary>
        /// Only size is pre-flagged here; sealtype stays unflagged and every reference member stays
        /// null.
        /// </summary>
        public bottleDetail() {
            this.__sizeSpecified = true;
        }
        
        /// <summary>
        /// Reads price through its getter, so a missing price is created before
        /// priceDetail.MakeSchemaCompliant runs. apogee and the collections are not touched, so a
        /// null apogee stays omitted.
        /// </summary>
        public void MakeSchemaCompliant() {
             this.price.MakeSchemaCompliant();
        }
    }
}
