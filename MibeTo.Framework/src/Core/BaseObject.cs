/*
 * Base of the stored objects: it holds the 4-character uid that starts each record, a change
 * state, the owning Cellar and a file offset. The derived classes shown extend Load, Write and
 * Length by calling the base first, so the uid is the first field of their records. State changes
 * go through SetState, which raises StateChange, and Save hands the object to Cellar.Save, keyed
 * by its ObjectType, once its state is not None and its uid is not "0000".
 */
using System;
using MibeTo.Framework.Manager;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Objet de base .
    /// </summary>
    public abstract class BaseObject
    {
        #region Variables & Constructeurs
        private Cellar m_cellar;
        #endregion
        #region Evenements
        ///<summary>
        ///Modification de l'état de l'objet.
        ///</summary>
        public event System.EventHandler StateChange;

        /// <summary>
        /// Raised by SetState after each accepted change.
        /// </summary>
        protected virtual void OnStateChange(System.EventArgs e)
        {
            if(StateChange != null)
            {
                StateChange(this,e);
            }
        }
        #endregion
        #region Proprietes
        /// <summary>
        /// The default "1234" stays until Load or SetSystemUID replaces it; "0000" marks the shared
        /// Empty instances, which Save skips.
        /// </summary>
        private string m_systemUid ="1234";
        public string SystemUID
        {
            get
            {
                return m_systemUid;
            }
        }
        public virtual ObjectType ObjectType
        {
            get
            {
                //Cette méthode doit être overridable car elle renvoie le ObjectType de l'élément.
                return ObjectType.Unknow;
            }
        }

        internal void SetSystemUID(string uid)
        {
            m_systemUid = uid;
        }
        private ObjectState m_state = ObjectState.None;
        //Etat de l'objet.
        public ObjectState State
        {
            get
            {
                return m_state;
            }
        }
        //Affecte l'etat a l'objet
        internal virtual void SetState(MibeTo.Framework.Core.ObjectState state)
        {
           // Once the state is New, later calls are ignored and raise no event, so a New object
           // stays New until SetToNone; renaming a New item, for example, leaves it New.
           if(m_state != ObjectState.New)
           {
                m_state = state;
                OnStateChange(EventArgs.Empty);
           }
        }

        /// <summary>
        /// Affecte l'état à aucun (ne pas utiliser sauf la première fois).
        /// </summary>
        internal void SetToNone()
        {
           //Ne pas affecter le changement.
           if(m_state != ObjectState.Delete)
           {
                // Delete is kept so a pending deletion is not lost; any other state, New included,
                // becomes None without raising StateChange.
                m_state = MibeTo.Framework.Core.ObjectState.None;
           }
        }
        #endregion
        #region Fonctions
        long m_offSet = 0;
        internal long Offset
        {
            get
            {
                return m_offSet;
            }
            set
            {
                m_offSet = value;
            }
        }

        /// <summary>
        /// Subclasses add their own field sizes to these 4 bytes for the uid.
        /// </summary>
        public virtual ushort Length
        {
            get
            {
                //L'identifiant unique de la BD
                return  4;
            }
        }

        public virtual bool AllowDelete
        {
            get
            {
                return true;
            }
        }
        public virtual bool AllowUpdate
        {
            get
            {
                return true;
            }
        }
        internal virtual bool Load(BytesManager manager)
        {
            // Reads the 4-character uid from the position where Write emits it.
            m_systemUid = manager.GetString(4);
            return true;
        }
        internal virtual bool Write(BytesManager manager)
        {
            manager.Write(m_systemUid);
            return true;
        }
        /// <summary>
        /// Sauve les données de l'objet.
        /// </summary>
        public virtual void Save()
        {
            // Unchanged objects and the "0000" Empty placeholders are never written; the
            // ObjectType is passed as a ushort to identify the kind of object.
            if(State != ObjectState.None && SystemUID != "0000")
            {
                Cellar.Save((ushort)ObjectType,this);
            }
        }
        internal void SetCellar(Cellar cellar)
        {
            m_cellar = cellar;
        }
        /// <summary>
        /// Retourne le rangement associé.
        /// </summary>
        public Cellar Cellar
        {
            get
            {
                return m_cellar;
            }
        }
        
        protected void Parse()
        {
        }
        #endregion
    }
}
