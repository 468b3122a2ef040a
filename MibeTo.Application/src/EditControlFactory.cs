/*
 * Creates one base-item editor and one contact editor up front and returns those same two
 * instances for every object type they cover. Before returning an editor, GetIEditControl sets its
 * object type. A caller that keeps a returned editor will therefore see its type change when
 * another request maps a different type to the same editor.
 */
using MibeTo.Framework;
using MibeTo.Framework.Core;

using MibeTo.Controls;

namespace MibeTo.Application
{
    internal class EditControlFactory
    {
        private IApplication m_application;
        /// <summary>
        /// These two instances are shared by all callers for the factory's lifetime. Only the last
        /// SetObjectType call decides which type each editor is working on.
        /// </summary>
        private BaseItemEditControl m_baseItemEditor = null;    
        private ContactEditControl m_contactItemEditor = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="application"></param>
        internal EditControlFactory(IApplication application)
        {
            m_application = application;
            // Both editors are built in the constructor, so GetIEditControl never finds its fields
            // still null.
            this.CreateControls();
        }

        private void CreateControls()
        {
            m_baseItemEditor = new BaseItemEditControl(m_application);
            m_baseItemEditor.SetApplication(m_application);

            m_contactItemEditor = new ContactEditControl(m_application);
            m_contactItemEditor.SetApplication(m_application);          
        }


        /// <summary>
        /// Permet de recupèrer le Controls associé à l'objet
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IEditControl GetIEditControl(ObjectType type)
        {
            // Address and Contact map to the contact editor. Bottle, Area, Classification, Region,
            // Category, Pays and Appellation map to the base-item editor. Any other type returns null, so
            // callers must check the result.
            if (type == ObjectType.Address)
            {
                // Address and Contact get the same contact editor instance. The type passed to
                // SetObjectType is the only thing that tells the two cases apart.
                m_contactItemEditor.SetObjectType(type);
                return m_contactItemEditor;
            }
            else if (type == ObjectType.Contact)
            {
                m_contactItemEditor.SetObjectType(type);
                return m_contactItemEditor;
            }
            else if (type == ObjectType.Bottle)
            {
                // All seven base-item types share one editor. For example, a Region request after
                // a Bottle request turns the editor handed out for Bottle into a Region editor.
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Area)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Classification)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Region)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Category)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Pays)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else if (type == ObjectType.Appellation)
            {
                m_baseItemEditor.SetObjectType(type);
                return m_baseItemEditor;
            }
            else return null;
        }
        
    }
}
