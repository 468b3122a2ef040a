/*
 * Extends stockMovement with a reseller element. The reseller getter creates the object on first
 * read, so reading reseller means a reseller element is present on the next write.
 */
namespace MibeTo.Framework.VinoXml {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="purchases", Namespace="http://www.vinoxml.org/XMLschema")]
    public class purchases : stockMovement {
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(resellerDetail), ElementName="reseller", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.vinoxml.org/XMLschema")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public resellerDetail __reseller;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public resellerDetail reseller {
            get {
                if ((this.__reseller == null)) {
                    this.__reseller = new resellerDetail();
                }
                return this.__reseller;
            }
            set {
                this.__reseller = value;
            }
        }
        
        public purchases() {
        }
        
        /// <summary>
        /// Declared with new, so this hides the base method rather than overriding it: a call
        /// through a stockMovement reference runs only the base body. Here the body just forwards
        /// to the base.
        /// </summary>
        public new void MakeSchemaCompliant() {
            base.MakeSchemaCompliant();
        }
    }
}
