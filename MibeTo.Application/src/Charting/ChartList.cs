using System;
using System.Collections;

namespace MibeTo.Application.Charting
{
	/// <summary>
	/// Implémente la liste des graphiques affichés; chaque changement est signalé par Changed
	/// </summary>
	public class ChartList
	{
		private ArrayList m_list = new ArrayList();

		/// <summary>
		/// Raised after each change: Add with the new index, Remove with the old index (as
		/// NewIndex, which is what the stats panel reads) and Reset after Clear.
		/// </summary>
		public event ChartListEventHandler Changed;

		/// <summary>
		/// Constructeur
		/// </summary>
		public ChartList()
		{}

		/// <summary>
		/// Retourne le nombre de graphiques
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Retourne le graphique à l'index donné
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">index n'est pas compris entre 0 et Count - 1</exception>
		public Chart this[int index]
		{
			get
			{
				if(index > -1 && index < m_list.Count)
				{
					return (Chart)m_list[index];
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}

		/// <summary>
		/// Ajoute un graphique à la fin de la liste
		/// </summary>
		/// <returns>L'index du graphique ajouté</returns>
		/// <exception cref="ArgumentNullException">Le paramètre chart est une référence nulle</exception>
		public int Add(Chart chart)
		{
			if(chart == null)
			{
				throw new ArgumentNullException("chart");
			}

			// The chart is in the list before the event, so a handler can read it at NewIndex.
			int index = m_list.Add(chart);
			OnChanged(new ChartListEventArgs(ChartListActionType.Add, index));
			return index;
		}

		/// <summary>
		/// Retire un graphique de la liste; un graphique absent ne change rien
		/// </summary>
		public void Remove(Chart chart)
		{
			int index = m_list.IndexOf(chart);
			if(index > -1)
			{
				m_list.RemoveAt(index);
				OnChanged(new ChartListEventArgs(ChartListActionType.Remove, index, index));
			}
		}

		/// <summary>
		/// Vide la liste
		/// </summary>
		public void Clear()
		{
			m_list.Clear();
			OnChanged(new ChartListEventArgs(ChartListActionType.Reset, -1));
		}

		private void OnChanged(ChartListEventArgs args)
		{
			if(Changed != null)
			{
				Changed(this, args);
			}
		}
	}
}
