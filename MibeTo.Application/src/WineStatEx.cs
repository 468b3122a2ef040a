using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Statistiques d'un vin.
	/// </summary>
	internal class WineStatEx
	{
		// vin
		private Wine m_wine = null;

		/// <summary>
		/// Constructeur.
		/// </summary>
		public WineStatEx(Wine wine)
		{
			if (wine == null)
			{
				throw new ArgumentNullException("wine");
			}

			m_wine = wine;
		}

		/// <summary>
		/// Obtient le vin.
		/// </summary>
		private Wine Wine
		{
			get { return m_wine; }
		}

		/// <summary>
		/// Obtient la somme des achats pour le mois spécifié.
		/// </summary>
		public float GetAmountByMonth(DateTime start)
		{
			float value = 0;
			// The window is one month from start, end excluded; from 15 March it covers 15 March
			// up to, but not including, 15 April.
			DateTime end = start.AddMonths(1);
			
			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales purchase = (PurchaseSales) Wine.Purchases[index];
				if (purchase.Date >= start && purchase.Date < end)
				{
					// Amount is price times bottles bought; 3 bottles at 12.5 add 37.5.
					value += purchase.Price * purchase.PurchaseBottles;
				}
			}
			
			return value;
		}
		
		
		/// <summary>
		/// Indique si le graphe permettant de déterminer les achats est réalisable.
		/// </summary>
		public bool CanCreatePurchaseSalesChart(DateTime start)
		{
			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales purchase = (PurchaseSales) Wine.Purchases[index];
				// Only purchases dated on or after start with a positive amount allow the chart;
				// older entries are ignored.
				if (purchase.Date >= start && purchase.Amount > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Indique si le graphe permettant de déterminer les moyennes des notes est réalisable.
		/// </summary>
		public bool CanCreateAverageNotesChart(DateTime start)
		{
			// True as soon as one note was created on or after start; no end date is applied.
			for(int index = 0; index < Wine.Notes.Count; index++)
			{
				Note note = (Note) Wine.Notes[index];
				if (note.CreationTime >= start)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Obtient la moyenne des notes de dégustation créées durant l'interval de date passé en
		/// paramètres, 0 sans note.
		/// </summary>
		public float GetAverageNote(DateTime start, DateTime end)
		{
			float sum = 0;
			int count = 0;

			for(int index = 0; index < Wine.Notes.Count; index++)
			{
				Note note = (Note) Wine.Notes[index];
				// Same half-open period as GetAmountFromPeriod.
				if (note.CreationTime >= start && note.CreationTime < end)
				{
					sum += note.Average;
					count++;
				}
			}

			return count > 0 ? sum / count : 0;
		}

		/// <summary>
		/// Indique si le graphe permettant d'avoir le récap des achats est réalisable.
		/// </summary>
		public bool CanCreateSumPurchaseChart(DateTime start)
		{
			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales purchase = (PurchaseSales) Wine.Purchases[index];
				if (purchase.Date >= start && purchase.Amount > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Obtient la somme des achats durant l'interval de date passé en paramètres.
		/// </summary>
		public float GetAmountFromPeriod(DateTime start, DateTime end)
		{
			float value = 0;

			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales purchase = (PurchaseSales) Wine.Purchases[index];
				// The period is half-open: start included, end excluded, so consecutive periods
				// never count a purchase twice.
				if (purchase.Date >= start && purchase.Date < end)
				{
					value += purchase.Price * purchase.PurchaseBottles;
				}
			}

			return value;
		}

		/// <summary>
		/// Indique si le graphe permettant de déterminer les achats / consommations est réalisable.
		/// </summary>
		public bool CanCreateIOChart(DateTime start)
		{
			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales purchase = (PurchaseSales) Wine.Purchases[index];
				// Any entry on or after start counts, even one with no amount, since
				// consumption-only entries still feed the chart.
				if (purchase.Date >= start)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Obtient le nombre de bouteilles sur la période spécifiée.
		/// </summary>
		public void GetIOBottles(DateTime start, DateTime end, ref int consume, ref int purchase)
		{
			// Totals are added to the values passed in and not reset, so callers can accumulate
			// over several wines but must start both at 0.
			for(int index = 0; index < Wine.Purchases.Count; index++)
			{
				PurchaseSales p = (PurchaseSales) Wine.Purchases[index];
				if (p.Date >= start && p.Date < end)
				{
					consume += p.ConsumeBottles;
					purchase += p.PurchaseBottles;
				}
			}
		}
	}
}
