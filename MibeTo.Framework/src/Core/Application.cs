using System;
using Microsoft.Win32;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Permet d'accèder à l'application.
    /// </summary>
    public sealed class Application
    
    {   /// <summary>
        /// Constructeur de la classe Application.
        /// </summary>
        public Application()
        {}

        public event System.EventHandler MibeTo;
        public event System.EventHandler CloseCellar;
        public event System.EventHandler Error;
        public event System.EventHandler ReadOnlyChange;
        public event MisMatchVersionEventHandler MisMatchVersion;
       
        private Cellar m_activeCellar = null;
        #region Evenements

        /// <summary>
        /// With a listener attached, the active cellar is detached and cleared before the listener
        /// runs, so the handler sees ActiveCellar as null. With no listener, the cellar stays open.
        /// </summary>
        internal void OnMisMatchVersion(MisMatchVersionEventArgs args)
        {
            if(MisMatchVersion != null)
            {
                if(m_activeCellar != null)
                {
                    //ON DECONNECT SUR LES EVENEMENT DE LA CAVE ACTIVE
                    RemoveHandlers();

                    m_activeCellar.Clear();
                    m_activeCellar = null;
                }

                MisMatchVersion(this,args);
            }
        }
        private void OnReadOnlyChange(System.EventArgs e)
        {
            if(ReadOnlyChange != null)
            {
                ReadOnlyChange(this,e);
            }
        }
        private void OnMibeTo(System.EventArgs e)
        {
            // MibeTo is raised only while a cellar is active.
            if((MibeTo != null) && (m_activeCellar != null))
            {
               this.MibeTo(this,e);
            }
        }
        private void OnCloseCellar(System.EventArgs e)
        {
            if(CloseCellar != null)
            {
                this.CloseCellar(this,e);
            }
        }
        private void OnError(System.EventArgs e)
        {
            if(Error != null)
            {
                this.Error(this,e);
            }
        }
        #endregion
        #region Informations

        public string ApplicationName
        {
            get
            {
                return "MibeTo !"; 
            }
        }
        public byte MajorVersion
        {
            get
            {
                return 0;
            }
        }
        public byte MinorVersion
        {
            get
            {
                return 5;
            }
        }

        #endregion
        #region Actions sur les documents

        /// <summary>
        /// Ouvre un document de rangement.
        /// </summary>
        /// <param name="path">Nom du chemin du fichier.</param>
        public void Open(string path)
        {
            //On ferme le rangement actif
            Close();

            //On Cree un nouveau
            m_activeCellar = new Cellar(this);
            // Handlers are attached before SetFilePath and Open, so a read-only change raised
            // while opening is already forwarded.
            AddHandlers();
            m_activeCellar.SetFilePath(path);
            m_activeCellar.Open();
            OnMibeTo(EventArgs.Empty); //Raise Event
        }

        /// <summary>
        /// Ferme le rangement ouvert
        /// </summary>
        public void Close()
        {
            if(m_activeCellar != null)
            {
                // Handlers are detached first, so nothing is forwarded while the cellar is being
                // torn down.
                RemoveHandlers();
                
                // CloseCellar fires before Clear, so listeners can still read ActiveCellar.
                OnCloseCellar(EventArgs.Empty); //Raise Event

                m_activeCellar.Clear();
                m_activeCellar = null;
            }
        }

        /// <summary>
        /// Permet de créer un nouveau rangement.
        /// </summary>
        /// <param name="path">Nom du chemin du fichier.</param>
        public void Create(string path,string template, string name, string description)
        {
            //On ferme le rangement actif
            Close();

            // The new cellar is never made active, gets no handlers and raises no events.
            // Afterwards ActiveCellar is null, so the file must be opened with Open to be used.
            m_activeCellar = new Cellar(this);
            m_activeCellar.SetFilePath(path);
            m_activeCellar.CreateNewCellar();
            m_activeCellar.SetInfos(name, description); 
            m_activeCellar.Clear();
            m_activeCellar = null;
        }
        #endregion
        #region Access BaseContainer
        /// <summary>
        /// Retourne le rangement actif.
        /// </summary>
        public Cellar ActiveCellar
        {
            get
            {
                return m_activeCellar;
            }
        }

        #endregion
        #region Handlers
        /// <summary>
        /// Effectue la synchronisation des evenements sur la cave
        /// </summary>
        private void AddHandlers()
        {
            m_activeCellar.ReadOnlyChange += new System.EventHandler(m_activeCellar_ReadOnlyChange);
        }
        /// <summary>
        /// Supprime la synchronisation des evenements sur la cave
        /// </summary>
        private void RemoveHandlers()
        {
            // A new delegate for the same instance method compares equal, so this removes the one
            // added in AddHandlers.
            m_activeCellar.ReadOnlyChange -= new System.EventHandler(m_activeCellar_ReadOnlyChange);
        }
        /// <summary>
        /// Transmet les event pour l'application
        /// </summary>
        private void m_activeCellar_ReadOnlyChange(object sender, EventArgs e)
        {
            OnReadOnlyChange(EventArgs.Empty);
        }
        #endregion
        #region Extension Management
        /// <summary>
        /// Est ce que l'extension est déjà créée
        /// </summary>
        /// <returns></returns>
        public bool IsRegisterExtension()
        {
            bool blnState = false;
            string mainKey =  "MibeTo";
            // The file type counts as registered when the "MibeTo" key exists under
            // HKEY_CLASSES_ROOT. Its contents are not checked.
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(mainKey); 

            if(registryKey != null) 
            {
                blnState = true;
            }
            return blnState;
        }
        /// <summary>
        /// Enregistre les extensions.
        /// </summary>
        public void RegisterExtension()
        {
            string strExeFileName = "";
            string strKeyName,strValue;

            //Cree les classes du type de fichier.
            //*******************************
            strKeyName = "MibeTo";
            strValue = "MibeTo !";
            
            RegistryKey registryKey,subKey;
            // Builds the file-type class with shell\open\command. The shell replaces %1 with the
            // opened file's path.
            registryKey = Registry.ClassesRoot.CreateSubKey(strKeyName);
            
            registryKey.SetValue("",strValue);
            subKey =registryKey.CreateSubKey("shell");
            subKey = subKey.CreateSubKey("open");
            subKey = subKey.CreateSubKey("command");
            subKey.SetValue("",strExeFileName + " %1");


            //Cree l'extension du fichier.
            //*******************
            strKeyName = ".oc";
            strValue = "MibeTo";
            
            // The default value of ".oc" names the "MibeTo" class, which links the extension
            // to it.
            registryKey = Registry.ClassesRoot.CreateSubKey(strKeyName);
            registryKey.SetValue("",strValue);
        }
        /// <summary>
        /// Désenregistre les extensions.
        /// </summary>
        public void UnRegisterExtension()
        {
            string strKeyName;

            strKeyName = "MibeTo";
            try 
            {
                // Only the "MibeTo" tree is deleted. Any failure, including a missing key, is
                // ignored.
                Registry.ClassesRoot.DeleteSubKeyTree(strKeyName);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Vérifie si le document utilise une version valide
        /// </summary>
        /// <param name="path">Fichier</param>
        /// <returns></returns>
        public static bool IsValidMibeToFile(string path)
        {
            bool blnIsValid = false;
            DocumentReader document = new DocumentReader();
            DocumentInfo info = new DocumentInfo();

            document.Open(path);
            // A file is valid only if its first record header reads, has code 11, and its data
            // reads. ReadData runs only after the code matches.
            if(document.ReadHeader() && ( document.RecordHeader.Code == 11 && document.ReadData()))
            {
                info.Load(document.Data);
                info.SetToNone();//On ne doit pas sauvegarder la version avec VersionMgr
                blnIsValid = true;
            }
            document.Close();
            document = null;
            return blnIsValid;
        }
        #endregion
    }
}
