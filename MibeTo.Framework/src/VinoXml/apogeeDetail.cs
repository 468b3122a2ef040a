/*
 * Holds a bottle's apogee values (first, best and past year, plus notes) as plain text for
 * XmlSerializer. The public double-underscore fields carry the element mapping in the vinoxml
 * namespace. The same-named properties are marked XmlIgnore and only read or write those fields.
 * No field has a Specified flag, so an element is written when its field is non-null and left out
 * when it is null. Neither the constructor nor MakeSchemaCompliant fills anything in.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="apogeeDetail", Namespace="http://www.vinoxml.org/XMLschema")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class apogeeDetail {
        /// <summary>
        /// The field is typed gYear but held as a string, so no DateTime conversion happens here.
        /// Callers put the year text in directly, such as 2015, and a null value drops the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="firstyear", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="gYear", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __firstyear;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="bestyear", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="gYear", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __bestyear;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pastyear", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="gYear", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __pastyear;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="notes", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __notes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string firstyear {
            get {
                return this.__firstyear;
            }
            set {
                this.__firstyear = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string bestyear {
            get {
                return this.__bestyear;
            }
            set {
                this.__bestyear = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string pastyear {
            get {
                return this.__pastyear;
            }
            set {
                this.__pastyear = value;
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
        
        public apogeeDetail() {
        }
        
        /// <summary>
        /// There is nothing to repair here: with no Specified flags and no child objects, null
        /// fields are simply omitted on write.
        /// </summary>
        public void MakeSchemaCompliant() {
        }
    }
}
