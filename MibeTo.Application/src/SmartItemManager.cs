using System;
using System.IO;

namespace MibeTo.Application
{
	/// <summary>
	/// Gère les éléments du Bureau (les graphiques des statistiques), kept in
	/// Options\SmartItems.xml. The built-in items (SystemId starting with "SI") are always present:
	/// those the file lacks are added with their default state, and their names follow the current
	/// language. Items of other ids come from the file only; the statistics hand them on as
	/// external events.
	/// </summary>
	public class SmartItemManager
	{
		#region Members

		private const string FILE_NAME = "SmartItems.xml";

		private IApplication m_application = null;
		private SmartItemCollection m_smartItems = null;

		#endregion

		#region Constructor

		internal SmartItemManager(IApplication application)
		{
			m_application = application;
			m_smartItems = new SmartItemCollection();

			// Fill leaves the list empty when the file is missing or unreadable; the defaults then
			// make the whole list. Merge keeps the Enabled state read from the file.
			new SmartItemIO(FilePath).Fill(m_smartItems);
			m_smartItems.Merge(CreateDefaultItems());
		}

		#endregion

		#region Properties

		private string FilePath
		{
			get { return m_application.Path + @"Options\" + FILE_NAME; }
		}

		/// <summary>
		/// Eléments du Bureau, dans l'ordre d'affichage
		/// </summary>
		public SmartItemCollection SmartItems
		{
			get { return m_smartItems; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Enregistre les éléments (after the user turned some on or off).
		/// </summary>
		public void Save()
		{
			string folder = System.IO.Path.GetDirectoryName(FilePath);
			if (folder.Length > 0 && Directory.Exists(folder) == false)
			{
				Directory.CreateDirectory(folder);
			}
			new SmartItemIO(FilePath).Save(m_smartItems);
		}

		/// <summary>
		/// The built-in items, named after the chart each one draws (the same resource keys as
		/// CellarStat, RackStat, MapStat, NotesCenterStat and SecurityCenterStat). Of the period
		/// families only the dynamic one (_D, period taken from the data) is on at first, so a new
		/// user does not get four charts of the same figures.
		/// </summary>
		private SmartItemCollection CreateDefaultItems()
		{
			SmartItemCollection items = new SmartItemCollection();

			items.Add(CreateItem("SI_TRACKER", "CHART_SECURE_TITLE", null, true));
			items.Add(CreateItem("SI_RACK_SPACE", "CHART_RACK_SPACEUSED", null, true));
			items.Add(CreateItem("SI_RACK_COLOR_W", "CHART_RACK_WINES", "SH_RACK", true));
			items.Add(CreateItem("SI_RACK_COLOR_B", "CHART_RACK_BOTTLES", "SH_RACK", true));
			items.Add(CreateItem("SI_LIST_COLOR_W", "CHART_RACK_WINES", "SH_LIST", true));
			items.Add(CreateItem("SI_LIST_COLOR_B", "CHART_RACK_BOTTLES", "SH_LIST", true));
			items.Add(CreateItem("SI_LIST_COUNTRY_W", "CHART_LIST_COUNTRY_WINES", null, true));
			items.Add(CreateItem("SI_LIST_COUNTRY_B", "CHART_LIST_COUNTRY_BOTTLES", null, true));
			items.Add(CreateItem("SI_LIST_AREA_W", "CHART_LIST_AREA_WINES", null, true));
			items.Add(CreateItem("SI_LIST_AREA_B", "CHART_LIST_AREA_BOTTLES", null, true));

			AddPeriodItems(items, "SI_LIST_NOTES", "CHART_LIST_NOTE");
			AddPeriodItems(items, "SI_LIST_IO", "CHART_WINE_IO");
			AddPeriodItems(items, "SI_LIST_PA", "CHART_WINE_PSSUMMARY");

			return items;
		}

		/// <summary>
		/// _D (dynamic, named "by period"), then _M, _Q and _Y; the period is named as the charts
		/// name it.
		/// </summary>
		private void AddPeriodItems(SmartItemCollection items, string systemId, string key)
		{
			items.Add(CreateItem(systemId + "_D", key, "Period", true));
			items.Add(CreateItem(systemId + "_M", key, PeriodType.Month.ToString(), false));
			items.Add(CreateItem(systemId + "_Q", key, PeriodType.Quarter.ToString(), false));
			items.Add(CreateItem(systemId + "_Y", key, PeriodType.Year.ToString(), false));
		}

		/// <summary>
		/// The rack's and the list's colour charts share their titles; the chooser tells them
		/// apart by the window they follow (an SH_ key, in brackets).
		/// </summary>
		private SmartItem CreateItem(string systemId, string key, string suffixKey, bool enabled)
		{
			string name = m_application.GetResourceString(key);
			if (suffixKey != null && suffixKey.StartsWith("SH_"))
			{
				name += " (" + m_application.GetResourceString(suffixKey) + ")";
			}
			else if (suffixKey != null)
			{
				name += " " + m_application.GetResourceString(suffixKey);
			}

			SmartItem item = new SmartItem(systemId, name);
			item.Enabled = enabled;
			return item;
		}

		#endregion
	}
}
