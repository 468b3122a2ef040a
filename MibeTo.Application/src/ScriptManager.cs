using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
    /// <summary>
    /// Enumère, charge et exécute les scripts de l'application.
    /// </summary>
    public class ScriptManager
    {
        /// <summary>
        /// Référencement du singleton d'accès directe à l'application, 
        /// utilisé pour obtenir des informations sur l'état de ce dernier.
        /// </summary>
        private IApplication m_application = null;

        /// <summary>
        /// Collection de scripts OCS.
        /// </summary>
        private ScriptCollection m_scripts = null;

        /// <summary>
        /// Nom des fichiers de scripts dépréciés.
        /// </summary>
        private static string[] OldScriptFile = 
            new string[]
            {
                "Activer la notation de 0 à 10 sur toutes les fiches.ocs",
                "Activer la notation de 0 à 100 sur toutes les fiches.ocs",
                "Activer la notation en étoiles sur toutes les fiches (par défaut).ocs",
                "Imprimer les plans d'emplacements en mode paysage.ocs",
                "Imprimer les plans d'emplacements en mode portrait (par défaut).ocs",
                "Imprimer l'année du vin dans les rapports.ocs",
                "Ne pas imprimer l'année du vin dans les rapports.ocs",
                "Réinitialiser la boite de dialogue de création d'une fiche de consommation.ocs",
                "Réinitialiser la boite de dialogue d'ouverture du rapport PDF.ocs",
                "Réinitialiser la boite de dialogue du placement des bouteilles.ocs",
                "Désactiver la vérification de la cohérence du stock.ocs",
                "Activer la vérification de la cohérence du stock.ocs",
                "Désactiver la vérification du placement des bouteilles.ocs",
                "Activer la vérification du placement des bouteilles.ocs",
                "Differencier les vins bus des vins non placés.ocs",
                "Ne pas differencier les vins bus des vins non placés.ocs",
            };

        /// <summary>
        /// Constructeur d'une instance de la classe.
        /// </summary>
        /// <param name="application">Référence vers le singleton d'accès directe à l'application</param>
        internal ScriptManager(IApplication application)
        {
            m_application = application;
            m_scripts = new ScriptCollection();
            string path = application.Path;
            for (int i = 0; i < OldScriptFile.Length; i++)
            {
                // The application path is expected to end with a separator, since "Scripts\\" is
                // appended directly. Each outdated file is removed on every start, so a user file
                // with one of these names is deleted too.
                Utility.TryDelete(path + "Scripts\\" + OldScriptFile[i]);
            }
        }
        
        /// <summary>
        /// Collection des assertions OCS retenues.
        /// </summary>
        internal ScriptCollection Scripts
        {
            get {return m_scripts;}
        }

        /// <summary>
        /// Chargement des scripts dans un menu.
        /// </summary>
        /// <param name="directory">Dossier des scripts OCS</param>
        /// <param name="menu">Menu recevant les scripts</param>
        internal void Load(string directory, MenuItem menu)
        {
            // Supprime tous les items de menu
            menu.MenuItems.Clear();

            // Ajoute un caractère de fin de chemin .
            if (!directory.EndsWith("\\")) directory += "\\";

            // Vérifie l'existence du dossier des scripts OCS .
            if (!Directory.Exists(directory)) return;

            // Analyse le répertoire des scripts OCS.
            LoadRecursive(directory, menu);

            // Add separator
            menu.Visible = true;
            // Visible is reset after LoadRecursive, because the root menu may have been hidden
            // when the scripts folder held no files directly.
            menu.MenuItems.Add(new MenuItem("-"));

            // Add browse command
            MenuItem browse = new MenuItem(m_application.GetResourceString("MNU_SCRIPT_EXPLORE"));
            menu.MenuItems.Add(browse);
            browse.Click += new EventHandler(OnExploreScriptDir);

            MenuItem refresh = new MenuItem(m_application.GetResourceString("MNU_SCRIPT_RELOAD"));
            menu.MenuItems.Add(refresh);
            refresh.Click += new EventHandler(OnRefreshScriptsDir);

            // Add separator
            MenuItem about = new MenuItem("-");
            menu.MenuItems.Add(about);

            // Add more scripts command
            MenuItem lancer = new MenuItem(m_application.GetResourceString("MNU_SCRIPT_DEV"));
            menu.MenuItems.Add(lancer);
            lancer.Click += new EventHandler(OnMoreScriptClick);
        }

        private void OnRefreshScriptsDir(object sender, EventArgs e)
        {
            // Reload goes through the shared command so it runs the same path as any other refresh
            // request rather than calling Load directly.
            m_application.Commands["RefreshScriptsCommand"].Execute();
        }

        internal void LoadRecursive(string directory, MenuItem menu)
        {
            if (!directory.EndsWith("\\")) directory += "\\";

            // Enumère les sous-répertoires.
            string[] directories = Directory.GetDirectories(directory);
            if ((directories != null) && (directories.Length > 0))
            {
                for (int i = 0; i < directories.Length; i++)
                {
                    // GetFileNameWithoutExtension also cuts anything after a dot in a folder name,
                    // so "v1.2" shows as "v1".
                    string text = Path.GetFileNameWithoutExtension(directories[i]);
                    // A folder named "$KEY" is shown with the resource string for "KEY"; a lone
                    // "$" is too short and is shown as it stands.
                    if ((text.Length > 1) && (text[0] == '$')) 
                    {
                        text = m_application.GetResourceString(text.Substring(1));
                    }
                    MenuItem item = new MenuItem(text);
                    menu.MenuItems.Add(item);
                    // Recursion builds one submenu per folder before the scripts of the current
                    // folder are added, so subfolders always come first in the menu.
                    this.LoadRecursive(directories[i], item);
                }
            }

            // Enumère les fichiers scripts OCS .
            string[] files = Directory.GetFiles(Path.GetDirectoryName(directory), "*.ocs");
            for (int i = 0; i < files.Length; i++)
            {
                Script script = m_scripts.Create(files[i], m_application);
                // Files the collection rejects (null) or marks as system files get no menu entry.
                if ((script != null) && (!script.IsSystemFile))
                {
                    MenuItem item = new ScriptMenuItem(script);
                    menu.MenuItems.Add(item);
                    item.Click += new EventHandler(this.menu_Click);
                }
            }
            // A folder with no .ocs files is hidden even if it has subfolders holding scripts, and
            // even if every file was filtered out above.
            if (files.Length == 0) menu.Visible = false;
        }

        /// <summary>
        /// Affiche le dossier d'installation des scripts.
        /// </summary>
        /// <param name="sender">Objet depuis lequel l'événement a été déclenché</param>
        /// <param name="e">Argument de l'événement lui même</param>
        private void OnExploreScriptDir(object sender, EventArgs e)
        {
            try
            {
                // The folder is opened by the system's own file browser (explorer on Windows),
                // through the shell window, which reports a launch failure.
                IShellWindow shell = (IShellWindow)m_application.GetWindow(WindowType.Shell, null);
                if (shell != null) shell.Start(m_application.Path + "Scripts");
            }
            catch {}
        }

        /// <summary>
        /// Exécute un script pointé par le menu.
        /// </summary>
        /// <param name="sender">Objet depuis lequel l'événement a été déclenché</param>
        /// <param name="e">Argument de l'événement lui même</param>
        private void menu_Click(object sender, EventArgs e)
        {
            // Only ScriptMenuItem instances are wired to this handler, which makes the cast hold.
            ExecuteScript(((ScriptMenuItem)sender).Script.FileName);
        }

        /// <summary>
        /// Exécute un script OCS sans afficher l'éditeur des scripts .
        /// </summary>
        /// <param name="fileName">Nom du script à charger et à exécuter.</param>
        private void ExecuteScript(string fileName)
        {
            // Busy cursor and work animation are set before the existence check, so a missing file
            // still shows them briefly and then clears them.
            m_application.SetCursor(true);
            m_application.Animate(AnimationType.Work, true);
            if (File.Exists(fileName))
            {
                string script = string.Empty;
                // Lines are rejoined with "\r\n", so a file with Unix line endings reaches the
                // window with Windows endings and a final line break.
                using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.UTF8))
                {
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        script += line + "\r\n";
                    }
                }
                // The shared script window is reused: its current text is saved, swapped for the
                // file, run without showing the editor, then put back so the user's editing is
                // preserved.
                IScriptWindow scriptWindow = (IScriptWindow)m_application.GetWindow(WindowType.Script, new object[0]);
                string scriptOld = scriptWindow.Script;
                scriptWindow.Script = script;
                // If Run throws, the old text is not restored and the busy cursor and animation
                // keep running, since nothing here catches the exception.
                scriptWindow.Run(false);
                scriptWindow.Script = scriptOld;
            }
            m_application.StopAnimate();
            m_application.SetCursor(false);
        }

        /// <summary>
        /// Actionée lors de la demande de chargement de scripts depuis le portail.
        /// </summary>
        /// <param name="sender">Objet depuis lequel l'événement a été déclenché</param>
        /// <param name="e">Argument de l'événement lui même</param>
        private void OnMoreScriptClick(object sender, EventArgs e)
        {
            this.m_application.SetCursor(true);
            INavigatorWindow window = (INavigatorWindow)this.m_application.GetWindow(WindowType.Navigator, null);
            // GetWindow may return null, in which case nothing is opened and only the cursor is
            // reset.
            if (window != null)
            {
                window.SetUrl("http://www.script-portal.example/1036/Windows/OCScripts.aspx");
                window.Show();
            }
            this.m_application.SetCursor(false);
        }
    }
}
