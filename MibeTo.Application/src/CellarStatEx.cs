/*
 * Collects Wine objects in an ArrayList and computes statistics over them on demand. These cover
 * earliest dates, per-period counts and amounts, and stock totals. They also cover tallies grouped
 * by colour, country, area, appellation, category, classification, bottle type, year or provider.
 * Nothing is cached: every query rescans the list, so results reflect the wines added since the
 * last Clear. Stock follows one rule wherever it is used: a manually managed wine contributes its
 * Bottles value, any other wine the number of its RackItems.
 */
using MibeTo.Framework.Core;

using System;
using System.Web;
using System.Collections;
using System.ComponentModel;

namespace MibeTo.Application {
	public class CellarStatEx {
		/// <summary>
		/// Filled only through Add, which rejects null; every loop casts its entries to Wine.
		/// </summary>
		ArrayList m_wines = new ArrayList();
		/// <summary>
		/// Label substituted for a blank classification name; while it is null, such wines are left
		/// out of classification tallies.
		/// </summary>
		string emptyString= null;

		public CellarStatEx() {}

		public CellarStatEx(string emptyString) {
			this.emptyString = emptyString;
		}

		public void Add(Wine wine) {
			if (wine == null) {
				throw new ArgumentNullException("wine");
			}
			m_wines.Add(wine);
		}

		public void Clear(){
			m_wines.Clear();
		}

		/// <summary>
		/// Reads only the last entry of each wine's Purchases list, so it finds the earliest date
		/// only when each list ends with its oldest entry. Starts from DateTime.Now, which is
		/// returned when no wine has an earlier purchase.
		/// </summary>
		public DateTime GetFirstPurchaseSalesDate() {
			DateTime firstPS = DateTime.Now;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.Purchases.Count > 0) {
					DateTime date = ((PurchaseSales)wine.Purchases[wine.Purchases.Count - 1]).Date;
					if (date < firstPS) {
						firstPS = date;
					}
				}
			}
			return firstPS;
		}

		/// <summary>
		/// Same scheme over Notes: the last note's CreationTime per wine, with DateTime.Now as the
		/// result when nothing is older.
		/// </summary>
		public DateTime GetFirstNoteDate() {
			DateTime firstPS = DateTime.Now;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.Notes.Count > 0) {
					DateTime date = ((Note)wine.Notes[wine.Notes.Count - 1]).CreationTime;
					if (date < firstPS) {
						firstPS = date;
					}
				}
			}
			return firstPS;
		}

		/// <summary>
		/// True as soon as one purchase dated on or after start has an Amount above zero; entries
		/// with a zero Amount never enable the chart.
		/// </summary>
		public bool CanCreateSumPurchaseChart(DateTime start){
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.Date >= start && ps.Amount > 0f){
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Estimated stock value. Each wine with a nonzero EvaluatePrice adds stock times price;
		/// for example, 4 rack items at 20 add 80. Wines without stock add nothing.
		/// </summary>
		public float GetEstimateAmount(){
			float amount = 0f;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.EvaluatePrice != 0f) {
					if (wine.ManualManagement && wine.Bottles > 0) {
						amount += wine.Bottles * wine.EvaluatePrice;
					} else if (!wine.ManualManagement && wine.RackItems.Count > 0) {
						amount += wine.RackItems.Count * wine.EvaluatePrice;
					}
				}
			}
			return amount;
		}
	
		/// <summary>
		/// Sums Price times PurchaseBottles over purchases in the half-open range [start, end), so
		/// a purchase dated exactly at end falls into the next bucket. Example: one entry with
		/// Price 12.5 and PurchaseBottles 6 adds 75.
		/// </summary>
		public float GetAmountFromPeriod(DateTime start, DateTime end) {
			float amount = 0f;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.Date >= start && ps.Date < end) {
						amount += ps.Price * ps.PurchaseBottles;
					}
				}
			}
			return amount;
		}

		/// <summary>
		/// Adds to the caller's consume and purchase instead of resetting them, using the same
		/// [start, end) range; callers must zero both for each range.
		/// </summary>
		public void GetIOBottles(DateTime start, DateTime end, ref int consume, ref int purchase) {
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.Date >= start && ps.Date < end) {
						consume  += ps.ConsumeBottles;
						purchase += ps.PurchaseBottles;
					}
				}
			}
		}

		/// <summary>
		/// Unlike CanCreateSumPurchaseChart, any purchase entry on or after start qualifies,
		/// whatever its amounts or bottle counts.
		/// </summary>
		public bool CanCreateIOChart(DateTime start) {
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.Date >= start) {
						return true;
					}
				}
			}
			return false;
		}

		public bool CanCreateNoteChart(DateTime start) {
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Notes.Count; j++) {
					Note note = (Note)wine.Notes[j];
					if (note.CreationTime >= start) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Counts notes whose CreationTime lies in [start, end), across all wines.
		/// </summary>
		public int GetNoteCount(DateTime start, DateTime end) {
			int count = 0;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Notes.Count; j++) {
					Note note = (Note)wine.Notes[j];
					if (note.CreationTime >= start && note.CreationTime < end) {
						count++;						
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Counts wines whose stock is at least bottlesMin. With bottlesMin 1, wines without stock
		/// are left out; with 0, every wine with non-negative stock counts.
		/// </summary>
		public int GetWineCount(int bottlesMin) {
			int count = 0;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.ManualManagement && wine.Bottles < bottlesMin) {
					continue;
				}
				if (!wine.ManualManagement && wine.RackItems.Count < bottlesMin) {
					continue;
				}
				count++;
			}
			return count;
		}

		public int GetBottles() {
			int count = 0;
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.ManualManagement) {
					count += wine.Bottles;
				} else {
					count += wine.RackItems.Count;
				}
			}
			return count;
		}

		/// <summary>
		/// Tallies stock per WineColor; GetWinesStatItem below counts each wine once instead.
		/// </summary>
		public StatColorItem GetBottlesStatItem() {
			StatColorItem colorItems = new StatColorItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.ManualManagement) {
					colorItems.Increment(wine.WineColor, (int)wine.Bottles);
				} else {
					colorItems.Increment(wine.WineColor, wine.RackItems.Count);
				}
			}
			return colorItems;
		}

		public StatColorItem GetWinesStatItem() {
			StatColorItem colorItems = new StatColorItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				colorItems.Increment(wine.WineColor, 1);				
			}
			return colorItems;
		}

		/// <summary>
		/// Groups by trimmed country name and skips wines whose name is blank. The area,
		/// appellation, category and bottle type methods follow the same pattern, each with a
		/// bottles variant weighted by stock and a wines variant adding 1.
		/// </summary>
		public StatBaseItem GetBottlesStatCountryItem () {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Country.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetWinesStatCountryItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Country.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				items.Increment(key, 1);				
			}
			return items;
		}

		public StatBaseItem GetWinesStatAreaItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Area.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				items.Increment(key, 1);				
			}
			return items;
		}

		public StatBaseItem GetBottlesStatAreaItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Area.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetBottlesStatAppellationItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Appellation.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetWinesStatAppellationItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Appellation.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				items.Increment(key, 1);				
			}
			return items;
		}

		public StatBaseItem GetBottlesStatCategoryItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Category.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetWinesStatCategoryItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.Category.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				items.Increment(key, 1);								
			}
			return items;
		}

		/// <summary>
		/// Unlike the other groupings, a blank classification is counted under emptyString when one
		/// was given to the constructor.
		/// </summary>
		public StatBaseItem GetBottlesStatClassificationItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine   = (Wine)m_wines[i];
				string key = wine.Classification.Name.Trim();
				if (key == string.Empty) {
					if (emptyString == null) {
						continue;
					} else {
						key = emptyString;
					}
				}				
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetWinesStatClassificationItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine   = (Wine)m_wines[i];
				string key = wine.Classification.Name.Trim();
				if (key == string.Empty) {
					if (emptyString == null) {
						continue;
					} else {
						key = emptyString;
					}
				}
				items.Increment(key, 1);
			}
			return items;
		}

		public StatBaseItem GetBottlesStatBottleTypeItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.BottleType.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				if (wine.ManualManagement) {
					items.Increment(key, (int)wine.Bottles);
				} else {
					items.Increment(key, wine.RackItems.Count);
				}				
			}
			return items;
		}

		public StatBaseItem GetWinesStatBottleTypeItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				string key = wine.BottleType.Name.Trim();
				if (key == string.Empty) {
					continue;
				}
				items.Increment(key, 1);				
			}
			return items;
		}

		public StatBaseItem GetBottlesStatYearItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				if (wine.ManualManagement) {
					// Year keys are zero-padded four-digit strings, for example 987 becomes
					// "0987". Ordinary string ordering therefore matches numeric order for
					// non-negative years below 10000. Year 0 is counted too, under "0000".
					items.Increment(wine.Year.ToString("0000"), (int)wine.Bottles);
				} else {
					items.Increment(wine.Year.ToString("0000"), wine.RackItems.Count);
				}
			}
			return items;
		}

		public StatBaseItem GetWinesStatYearItem() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];				
				items.Increment(wine.Year.ToString("0000"), 1);
			}
			return items;
		}

		/// <summary>
		/// Only purchase entries with bottles bought and a non-blank provider count. Amount is
		/// rounded by Convert.ToInt32, which rounds halves to even, so 12.5 adds 12 and 13.5 adds
		/// 14.
		/// </summary>
		public StatBaseItem GetSumStatProvItemByPAmount() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.PurchaseBottles > 0 && ps.Provider.Name.Trim() != string.Empty) {
						// The test trims the provider name but the key does not, so names that
						// differ only by surrounding spaces form separate entries.
						items.Increment(ps.Provider.Name, Convert.ToInt32(ps.Amount));
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Same filter as above, weighting each provider by PurchaseBottles instead of amount.
		/// </summary>
		public StatBaseItem GetSumStatProvItemByBottles() {
			StatBaseItem items = new StatBaseItem();
			for (int i = 0; i < m_wines.Count; i++) {
				Wine wine = (Wine)m_wines[i];
				for (int j = 0; j < wine.Purchases.Count; j++) {
					PurchaseSales ps = (PurchaseSales)wine.Purchases[j];
					if (ps.PurchaseBottles > 0 && ps.Provider.Name.Trim() != string.Empty) {
						items.Increment(ps.Provider.Name, ps.PurchaseBottles);
					}
				}
			}
			return items;
		}
	}
}
