namespace MibeTo.Application.Component
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	using MibeTo.Framework.Core;

	/// <summary>
	/// Arbre des indicateurs d'une cave : un nœud par indicateur, le plus urgent en tête (rouge,
	/// orange, vert, puis les désactivés), chacun avec l'image de son état : Indicator.1 à 3 pour
	/// rouge, orange et vert, Indicator.4 pour un indicateur sans état (désactivé). Le double-clic
	/// ou Entrée sur un nœud lève SelectTracker ; le clic droit le sélectionne et lève
	/// ShowContextMenu.
	/// </summary>
	public class TrackerTreeView : TreeView
	{
		private IApplication m_application = null;

		public event EventHandler SelectTracker;
		public event EventHandler ShowContextMenu;

		internal TrackerTreeView(IApplication application)
		{
			m_application = application;
			HideSelection = false;
			ShowRootLines = false;
			ShowLines = false;
			FullRowSelect = true;
		}

		#region Données
		/// <summary>
		/// Reconstruit l'arbre ; l'indicateur choisi le reste s'il existe encore.
		/// </summary>
		public void SetDataSource(TrackerCollection trackers)
		{
			Tracker selected = SelectedTracker;
			ArrayList list = new ArrayList();
			if (trackers != null)
			{
				list.AddRange(trackers.GetTrackers(IndicatorType.Red));
				list.AddRange(trackers.GetTrackers(IndicatorType.Orange));
				list.AddRange(trackers.GetTrackers(IndicatorType.Green));
				list.AddRange(trackers.GetTrackers(IndicatorType.None));
			}

			BeginUpdate();
			Nodes.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				Tracker tracker = (Tracker)list[i];
				int image = GetImageIndex(tracker);
				TreeNode node = new TreeNode(GetText(tracker), image, image);
				node.Tag = tracker;
				Nodes.Add(node);
				if (tracker == selected)
					SelectedNode = node;
			}
			EndUpdate();
		}

		/// <summary>
		/// Indicateur du nœud choisi ; null sans sélection.
		/// </summary>
		public Tracker SelectedTracker
		{
			get
			{
				if (SelectedNode == null)
					return null;
				return SelectedNode.Tag as Tracker;
			}
		}

		private static int GetImageIndex(Tracker tracker)
		{
			if (!tracker.Enabled || tracker.Indicator == IndicatorType.None)
				return 3;
			return (int)tracker.Indicator - 1;
		}

		/// <summary>
		/// Texte d'un indicateur, comme dans la liste des vins à surveiller : la valeur suivie, le
		/// seuil (9999 : l'année en cours) et le vin.
		/// </summary>
		private string GetText(Tracker tracker)
		{
			Wine wine = tracker.Wine;
			string name = wine.Name.Trim();
			if (wine.Year != 0)
				name += " (" + wine.Year + ")";

			string year = tracker.CompareValue == 9999 ? m_application.GetResourceString("TRACK_CurrentYear") : tracker.CompareValue.ToString();

			if (tracker.TrackerType == TrackerType.BestYear)
				return Utility.Format(m_application.GetResourceString("TRACK_ANS_Best"), wine.BestMin.ToString(), year, name);
			if (tracker.TrackerType == TrackerType.ConsumeYear)
				return Utility.Format(m_application.GetResourceString("TRACK_ANS_Consume"), wine.ConsumeMin.ToString(), year, name);
			if (tracker.TrackerType == TrackerType.Date || tracker.TrackerType == TrackerType.LastNote)
				return Utility.Format(m_application.GetResourceString("TRACK_ANS_Date"), DateTime.Now.Year.ToString(), year, name);

			string bottles = wine.ManualManagement ? wine.Bottles.ToString() : wine.RackItems.Count.ToString();
			return Utility.Format(m_application.GetResourceString("TRACK_ANS_Bottle"), bottles, tracker.CompareValue.ToString(), name);
		}
		#endregion

		#region Souris et clavier
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			TreeNode node = GetNodeAt(e.X, e.Y);
			if (e.Button == MouseButtons.Right)
			{
				// Le menu porte sur le nœud cliqué ; à côté des nœuds, il s'ouvre sans sélection.
				SelectedNode = node;
				if (ShowContextMenu != null)
					ShowContextMenu(this, EventArgs.Empty);
			}
			else if (e.Clicks > 1 && node != null)
			{
				SelectedNode = node;
				OnSelectTracker();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Enter && SelectedTracker != null)
				OnSelectTracker();
		}

		private void OnSelectTracker()
		{
			if (SelectTracker != null)
				SelectTracker(this, EventArgs.Empty);
		}
		#endregion
	}
}
