/*
 * Maps a single vintage for XmlSerializer: a year as text, one bottle, a cuvee, five optional
 * decimal measurements, a label image, vinification details and notes. The decimal fields carry
 * Specified flags that all start false, so no measurement is written until its setter runs or XML
 * supplies it. Object members are created on first read by their getters, so reading one makes it
 * non-null for the next write. MakeSchemaCompliant reaches down through bottle to price, creating
 * both if missing, and leaves the other children as they are.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="vintageDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class vintageDetail {
        /// <summary>
        /// gYear held as a string, so no date conversion happens; a null year is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="year", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="gYear", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __year;
        
        /// <summary>
        /// A null bottle omits the element. The bottle getter and MakeSchemaCompliant replace null
        /// with a new bottleDetail, whose constructor already flags size.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(bottleDetail), ElementName="bottle", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bottleDetail __bottle;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(cuveeDetail), ElementName="cuvee", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public cuveeDetail __cuvee;
        
        /// <summary>
        /// Each decimal below is paired with a Specified flag named after its field. The serializer
        /// writes the element only while the flag is true, and sets the flag when it reads the
        /// element back.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="alcohol", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __alcohol;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __alcoholSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="sugar", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __sugar;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __sugarSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="acidity", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __acidity;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __aciditySpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="servingtemperature", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __servingtemperature;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __servingtemperatureSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="decantingtime", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __decantingtime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __decantingtimeSpecified;
        
        /// <summary>
        /// The label is an imageDetail object rather than text, so it is nested as a child element
        /// and follows the same rule that a null field is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(imageDetail), ElementName="bottlelabel", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public imageDetail __bottlelabel;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(vinificationDetail), ElementName="vinificationdetail", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public vinificationDetail __vinificationdetail;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="notes", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __notes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string year {
            get {
                return this.__year;
            }
            set {
                this.__year = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bottleDetail bottle {
            // Reading bottle just to inspect it is enough to create it. Code that wants to keep
            // the element out of the output must test __bottle for null instead.
            get {
                if ((this.__bottle == null)) {
                    this.__bottle = new bottleDetail();
                }
                return this.__bottle;
            }
            set {
                this.__bottle = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public cuveeDetail cuvee {
            // The same lazy creation applies to cuvee, bottlelabel and vinificationdetail below.
            get {
                if ((this.__cuvee == null)) {
                    this.__cuvee = new cuveeDetail();
                }
                return this.__cuvee;
            }
            set {
                this.__cuvee = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal alcohol {
            get {
                return this.__alcohol;
            }
            set {
                // Assigning zero still marks alcohol as specified, so an explicit 0 is written,
                // while a never-set value is left out.
                this.__alcohol = value;
                this.__alcoholSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal sugar {
            get {
                return this.__sugar;
            }
            set {
                this.__sugar = value;
                this.__sugarSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal acidity {
            get {
                return this.__acidity;
            }
            set {
                this.__acidity = value;
                this.__aciditySpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal servingtemperature {
            get {
                return this.__servingtemperature;
            }
            set {
                this.__servingtemperature = value;
                this.__servingtemperatureSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal decantingtime {
            get {
                return this.__decantingtime;
            }
            set {
                this.__decantingtime = value;
                this.__decantingtimeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public imageDetail bottlelabel {
            get {
                if ((this.__bottlelabel == null)) {
                    this.__bottlelabel = new imageDetail();
                }
                return this.__bottlelabel;
            }
            set {
                this.__bottlelabel = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public vinificationDetail vinificationdetail {
            get {
                if ((this.__vinificationdetail == null)) {
                    // A newly created vinificationDetail holds current-time dates but writes none
                    // of them, since its constructor does not flag them.
                    this.__vinificationdetail = new vinificationDetail();
                }
                return this.__vinificationdetail;
            }
            set {
                this.__vinificationdetail = value;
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
        
        /// <summary>
        /// Nothing is preset here; every Specified flag starts false and every reference starts
        /// null.
        /// </summary>
        public vintageDetail() {
        }
        
        public void MakeSchemaCompliant() {
             // After this call bottle and its price exist, and a price created here writes
             // currencycode and pricevalue. cuvee, bottlelabel and vinificationdetail stay null if
             // they were null.
             this.bottle.MakeSchemaCompliant();
        }
    }
}
