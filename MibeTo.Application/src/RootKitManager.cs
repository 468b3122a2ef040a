using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using MibeTo.Food;
using MibeTo.Framework;
using MibeTo.Controls;
using MibeTo.Live.Framework;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
    /// <summary>
    /// Gestionnaire des éléments (singleton) de l'application qui implémentent l'interface IRootKit.
    /// </summary>
    internal sealed class RootKitManager
    {
        private IApplication m_application = null;
        private RootKitCollection m_rootKits = new RootKitCollection();

        /// <summary>
        /// Constructeur d'une instance de la classe.
        /// </summary>
        /// <param name="application">Référence vers le singleton d'accès directe à l'application</param>
        internal RootKitManager(IApplication application)
        {
            m_application = application;
            // Every kit is created here, so the indexer and both broadcast methods can be used
            // straight after construction, before OnInitialize has run.
            RegisterRootKits();
        }

        /// <summary>
        /// Chargement des composants spécialisés de l'application.
        /// </summary>
        private void RegisterRootKits()
        {
            // List order is the order in which kits receive OnInitialize and OnUnInitialize, so
            // moving an entry changes when that kit starts and stops relative to the others.
            m_rootKits.Add(new RKCreateDirectory());
            m_rootKits.Add(new RKObjectTree());
            m_rootKits.Add(new RKWindowsMenuItems());
            m_rootKits.Add(new RKSettings());
            m_rootKits.Add(new RKStartUpWindow());
            m_rootKits.Add(new RKSaveRestoreWindows());
            m_rootKits.Add(new RKAnimateOnOpen());
            m_rootKits.Add(new RKWinePreviews());
            m_rootKits.Add(new RKActiveWine());
            m_rootKits.Add(new RKReportCenter());
            m_rootKits.Add(new RKEnsureResolution());
            m_rootKits.Add(new RKDeleteConfirmOptions());
            m_rootKits.Add(new RKRunDefaultScript());
            m_rootKits.Add(new RKCellarRenderers());
            m_rootKits.Add(new RKLiveManager());
            m_rootKits.Add(new RKAutoConnect());
            m_rootKits.Add(new RKLiveStatsTimer());
            m_rootKits.Add(new RKSystemStats());
            m_rootKits.Add(new RKBugReport());
            m_rootKits.Add(new RKRefreshObject());
            m_rootKits.Add(new RKSearchFactory());
        }

        /// <summary>
        /// Lecture d'un kit à partir de sa hiérarchie .Net
        /// </summary>
        public IRootKit this[Type type]
        {
            get
            {
                for (int i = 0; i < m_rootKits.Count; i++)
                {
                    // Matches the exact runtime type only: asking for a base class or an interface
                    // returns null even when a derived kit is registered, and the first match wins
                    // if a type appears twice.
                    if (m_rootKits[i].GetType() == type) return m_rootKits[i];
                }
                return null;
            }
        }

        /// <summary>
        /// Envoi d'un message d'initialisation à tous les composants spécialisés de l'application.
        /// </summary>
        internal void SendOnInitializeMessage()
        {
            for (int i = 0; i < m_rootKits.Count; i++)
            {
                // Each kit gets the same application reference; an exception from one kit stops
                // the loop, so the kits after it are never initialized.
                m_rootKits[i].OnInitialize(m_application);
            }
        }

        /// <summary>
        /// Envoi d'un message de fermeture à tous les composants spécialisés de l'application.
        /// </summary>
        internal void SendOnUnInitializeMessage()
        {
            for (int i = 0; i < m_rootKits.Count; i++)
            {
                // Shutdown walks the list in the same forward order as startup, not reversed, so a
                // kit must not rely on later kits still being live.
                m_rootKits[i].OnUnInitialize();
            }
        }
    }
}
