namespace MibeTo.Application.Component
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Mises à jour proposées par le manifeste, à cocher pour l'installation : un nœud par mise à
	/// jour non installée, les générales d'abord (puis modules, scripts, propres à l'utilisateur),
	/// avec l'image de son type (0 à 3 dans la liste d'images de la page). Les mises à jour
	/// générales sont cochées d'office. Une mise à jour déjà téléchargée qui attend le redémarrage
	/// (image 4) ou déjà confiée à l'installateur (image 5) ne se coche pas. La description est
	/// l'infobulle du nœud.
	/// </summary>
	public class UpdateCenterTreeView : TreeView
	{
		private const int RESTART_IMAGE = 4;
		private const int WAIT_IMAGE = 5;

		private static readonly UpdateType[] ORDER = new UpdateType[] { UpdateType.General, UpdateType.Addin, UpdateType.Script, UpdateType.UserSpecific };

		internal UpdateCenterTreeView(IApplication application)
		{
			CheckBoxes = true;
			HideSelection = false;
			ShowLines = false;
			ShowRootLines = false;
			ShowNodeToolTips = true;
			FullRowSelect = true;
		}

		#region Données
		/// <summary>
		/// Reconstruit la liste depuis les mises à jour du manifeste lu par le gestionnaire.
		/// </summary>
		public void SetDataSource(UpdateManager manager)
		{
			BeginUpdate();
			Nodes.Clear();
			UpdateFileCollection files = manager.UpdateFiles;
			for (int t = 0; t < ORDER.Length; t++)
			{
				for (int i = 0; i < files.Count; i++)
				{
					UpdateFile file = files[i];
					if (file.UpdateType != ORDER[t])
					{
						continue;
					}
					bool waiting = file.IsWaitingForInstall();
					if (!waiting && file.IsInstalled())
					{
						continue;
					}

					int image = (int)file.UpdateType;
					if (waiting)
					{
						image = RESTART_IMAGE;
					}
					else if (manager.Installer.IndexOf(file) > -1)
					{
						image = WAIT_IMAGE;
					}

					TreeNode node = new TreeNode(GetText(file), image, image);
					node.Tag = file;
					node.ToolTipText = file.Description;
					node.Checked = image == (int)UpdateType.General;
					Nodes.Add(node);
				}
			}
			EndUpdate();
		}

		/// <summary>
		/// Les mises à jour cochées qui peuvent encore s'installer (des UpdateFile).
		/// </summary>
		public ArrayList GetSelected()
		{
			ArrayList selected = new ArrayList();
			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Nodes[i].Checked && IsSelectable(Nodes[i]))
				{
					selected.Add(Nodes[i].Tag);
				}
			}
			return selected;
		}

		private static bool IsSelectable(TreeNode node)
		{
			return node.ImageIndex != RESTART_IMAGE && node.ImageIndex != WAIT_IMAGE;
		}

		/// <summary>
		/// Nom, version et date de publication
		/// </summary>
		private static string GetText(UpdateFile file)
		{
			string text = file.Name;
			if (file.Version != null)
			{
				text += " " + file.Version.Major + "." + file.Version.Minor + "." + file.Version.Build;
			}
			return text + " - " + file.Date.ToShortDateString();
		}
		#endregion

		#region Événements
		protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
		{
			if (!IsSelectable(e.Node))
			{
				e.Cancel = true;
			}
			base.OnBeforeCheck(e);
		}
		#endregion
	}
}
