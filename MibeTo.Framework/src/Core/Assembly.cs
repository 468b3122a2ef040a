/*
 * Represents one share of a wine's composition: a percentage linked to a wine and to a grape
 * variety (TypeOfWine). Both links are held only as 4-character uids and are resolved through the
 * owning Cellar on each read. A uid of "0000" means no link, and a getter that finds its target
 * gone resets its uid to "0000". Load and Write extend the BaseObject record (its own uid) with
 * the wine uid, the variety uid, the percent byte and two blank bytes, and ForeignKey exposes the
 * wine uid for IIndexContainer.
 */
using System;
using MibeTo.Framework.Manager;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Contient les information de composition du vin
    /// </summary>
	public class Assembly : BaseObject, IIndexContainer
    {
        #region Constructeur
        /// <summary>
        /// Only the parent's uid is copied, so the link is kept as a key and not as a reference; a
        /// null parent throws ArgumentNullException.
        /// </summary>
        internal Assembly(Wine parent) 
        {
            if(parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }
            m_wineUid = parent.SystemUID;
        }
        /// <summary>
        /// Leaves both links at "0000" until Load or the setters fill them.
        /// </summary>
        internal Assembly() {}
        #endregion
        #region Variables
        byte m_percent = 0;
        string m_wineUid = "0000";
        string m_typeOfWineUid = "0000";
        #endregion
        #region Propriétés
        
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Assembly;
            }
        }
        /// <summary>
        /// The 11 bytes over base.Length are the two 4-character uids, the percent byte and the two
        /// blank bytes that Write appends, so with BaseObject's 4 a record is 15 bytes.
        /// </summary>
        public override ushort Length
        {
            get
            {
                return Convert.ToUInt16(base.Length + 11);
            }
        }

        //Pourcentage de la composition
        public byte Percent
        {
            get
            {
                return m_percent;
            }
            set
            {
                if( value < 1 && value > 100)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                // Assigning the current value leaves the state untouched.
                if(value != m_percent)
                {
                    m_percent = value;
                    SetState(ObjectState.Update);
                }
            }
        }

        /// <summary>
        /// Retourne le Wine associée.
        /// </summary>
        public Wine Wine
        {
            get
            {
                if(m_wineUid  == "0000")
                {
                    return null;
                }
                // The lookup goes through the owning Cellar by object type and uid; a miss resets
                // the uid below, so later reads return null without searching again.
                Wine winetmp = (Wine)Cellar.Get((ushort)(ObjectType.Wine), m_wineUid);
                //Si winetmp = null, c'est que le wine à été supprimé.
                if(winetmp == null)
                {
                    m_wineUid = "0000";
                }
                return winetmp;
            }
            set
            {
                // Any assignment, even of the same wine, marks the assembly as updated.
                if(value == null)
                {
                    m_wineUid = "0000";
                }
                else
                {
                    m_wineUid = value.SystemUID;
                }
                SetState(ObjectState.Update);
            }
        }
        /// <summary>
        /// Envoi l'objet à la corbeille
        /// </summary>
        public void SendToDeleteQueue()
        {
            //Marque la composition pour suppression
            SetState(ObjectState.Delete);
        }
        /// <summary>
        /// Retourne le TypeOfWine associé avec la composition
        /// </summary>
        public TypeOfWine Cepage
        {
            get
            {
                // Unlike Wine, an unset or missing variety yields TypeOfWine.Empty rather than
                // null, so callers such as AssemblyComparer can read its Name.
                if(m_typeOfWineUid  == "0000")
                {
                    return TypeOfWine.Empty;
                }
                TypeOfWine typeofwinetmp = (TypeOfWine)Cellar.Get((ushort)(ObjectType.TypeOfWine), m_typeOfWineUid);
                if(typeofwinetmp == null)
                {
                    typeofwinetmp = TypeOfWine.Empty;
                    m_typeOfWineUid = "0000";
                }
                return typeofwinetmp;
            }
            set
            {
                if(value == null)
                {
                    if(m_typeOfWineUid != "0000")
                    {
                        m_typeOfWineUid = "0000";
                        SetState(ObjectState.Update);
                    }
                }
                else
                {
                    if(m_typeOfWineUid != value.SystemUID)
                    {
                        m_typeOfWineUid = value.SystemUID;
                        SetState(ObjectState.Update);
                    }
                }
                SetState(ObjectState.Update);
            }
        }
        #endregion
        #region Access Interne
        /// <summary>
        /// Fields are read in the order Write emits them, after the base uid.
        /// </summary>
        internal override bool Load(BytesManager manager)
        {
            base.Load(manager);
            m_wineUid = manager.GetString(4);
            m_typeOfWineUid = manager.GetString(4);
            m_percent = manager.GetByte();

            //On sort
            return true;
        }
        internal override bool Write(BytesManager manager)
        {   
            //Identifiant Unique de la BD.
            base.Write(manager);
            manager.Write(m_wineUid);
            manager.Write(m_typeOfWineUid);
            manager.Write(m_percent);
            manager.Write((byte)0);//BLANK
            manager.Write((byte)0);//BLANK
            return true;
        }
        #endregion
        #region IIndex Interface

        /// <summary>
        /// The owning wine's uid serves as the index key; it is "0000" when the assembly has no
        /// wine.
        /// </summary>
        public string ForeignKey
        {
            get
            {
                return m_wineUid;
            }
        }
        #endregion
    }
}
