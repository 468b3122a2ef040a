using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Xml;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Modèle de vin : les valeurs d'un vin enregistrées dans un fichier du dossier Template, pour
	/// créer d'autres vins avec. The values are those Wine.Clone copies. Linked items (owner,
	/// country, area, grape, appellation, category, classification, bottle) are kept by name,
	/// because a template serves every cellar and uids only mean something in their own cellar.
	/// File:
	/// &lt;WineTemplate Name="..." Filter1="..."&gt;
	///   &lt;Value Key="Year" Value="2005"/&gt; ...
	///   &lt;Assembly Cepage="Merlot" Percent="60"/&gt; ...
	/// &lt;/WineTemplate&gt;
	/// </summary>
	public class WineTemplate
	{
		#region Constants

		private const string ROOT = "WineTemplate";
		private const string VALUE = "Value";
		private const string ASSEMBLY = "Assembly";

		// Keys are the Wine property names.
		private const string NAME = "Name";
		private const string REFERENCE = "Reference";
		private const string COMMENT = "Comment";
		private const string CUVEE = "Cuvee";
		private const string YEAR = "Year";
		private const string GENERAL_NOTE = "GeneralNote";
		private const string NOTATION = "Notation";
		private const string WINE_COLOR = "WineColor";
		private const string BEST_MIN = "BestMin";
		private const string BEST_MAX = "BestMax";
		private const string CONSUME_MIN = "ConsumeMin";
		private const string CONSUME_MAX = "ConsumeMax";
		private const string BUY_PRICE = "BuyPrice";
		private const string EVALUATE_PRICE = "EvaluatePrice";
		private const string DEGREE = "Degree";
		private const string TEMPERATURE = "Temperature";
		private const string TEMPERATURE_MAX = "TemperatureMax";
		private const string FOOD = "Food";
		private const string OWNER = "Owner";
		private const string COUNTRY = "Country";
		private const string AREA = "Area";
		private const string CEPAGE = "Cepage";
		private const string APPELLATION = "Appellation";
		private const string CATEGORY = "Category";
		private const string CLASSIFICATION = "Classification";
		private const string BOTTLE_TYPE = "BottleType";

		#endregion

		#region Members

		private string m_fileName = null;
		private string m_name = string.Empty;
		private string m_filter1 = string.Empty;
		private Hashtable m_values = new Hashtable();

		/// <summary>
		/// Blend: one entry per grape, { grape name, percent }.
		/// </summary>
		private ArrayList m_assemblies = new ArrayList();

		#endregion

		#region Constructors

		private WineTemplate(string fileName)
		{
			m_fileName = fileName;
		}

		/// <summary>
		/// Takes the values of the wine; the file is written by Write.
		/// </summary>
		internal WineTemplate(Wine wine, string fileName) : this(fileName)
		{
			m_name = wine.Name.Trim();
			if (wine.Year > 0)
			{
				// Same text as the wine lists (Utility.FillWineCheckedItems), so two vintages of
				// one wine stay apart in the tree.
				m_name += " (" + wine.Year.ToString() + ")";
			}

			// Templates are grouped by region, else by country.
			m_filter1 = wine.Area.Name;
			if (m_filter1.Length == 0)
			{
				m_filter1 = wine.Country.Name;
			}
			if (m_filter1.Length == 0)
			{
				m_filter1 = AppConstants.EMPTY_ITEM_TEXT;
			}

			m_values[NAME] = wine.Name;
			m_values[REFERENCE] = wine.Reference;
			m_values[COMMENT] = wine.Comment;
			m_values[CUVEE] = wine.Cuvee;
			m_values[YEAR] = wine.Year.ToString(CultureInfo.InvariantCulture);
			m_values[GENERAL_NOTE] = wine.GeneralNote.ToString(CultureInfo.InvariantCulture);
			// Enumerations are kept as numbers: ColorType and WineNotationType have several names
			// for one value.
			m_values[NOTATION] = ((byte)wine.Notation).ToString(CultureInfo.InvariantCulture);
			m_values[WINE_COLOR] = ((byte)wine.WineColor).ToString(CultureInfo.InvariantCulture);
			m_values[BEST_MIN] = wine.BestMin.ToString(CultureInfo.InvariantCulture);
			m_values[BEST_MAX] = wine.BestMax.ToString(CultureInfo.InvariantCulture);
			m_values[CONSUME_MIN] = wine.ConsumeMin.ToString(CultureInfo.InvariantCulture);
			m_values[CONSUME_MAX] = wine.ConsumeMax.ToString(CultureInfo.InvariantCulture);
			m_values[BUY_PRICE] = wine.BuyPrice.ToString("R", CultureInfo.InvariantCulture);
			m_values[EVALUATE_PRICE] = wine.EvaluatePrice.ToString("R", CultureInfo.InvariantCulture);
			m_values[DEGREE] = wine.Degree.ToString("R", CultureInfo.InvariantCulture);
			m_values[TEMPERATURE] = wine.Temperature.ToString(CultureInfo.InvariantCulture);
			m_values[TEMPERATURE_MAX] = wine.TemperatureMax.ToString(CultureInfo.InvariantCulture);
			m_values[FOOD] = ((byte)wine.Food).ToString(CultureInfo.InvariantCulture);

			// The getters give an Empty item, whose name is blank, when nothing is linked.
			m_values[OWNER] = wine.Owner.Name;
			m_values[COUNTRY] = wine.Country.Name;
			m_values[AREA] = wine.Area.Name;
			m_values[CEPAGE] = wine.Cepage.Name;
			m_values[APPELLATION] = wine.Appellation.Name;
			m_values[CATEGORY] = wine.Category.Name;
			m_values[CLASSIFICATION] = wine.Classification.Name;
			m_values[BOTTLE_TYPE] = wine.BottleType.Name;

			for (int i = 0; i < wine.Assemblies.Count; i++)
			{
				Assembly assembly = (Assembly)wine.Assemblies[i];
				if (assembly.Cepage.Name.Length > 0)
				{
					m_assemblies.Add(new object[] { assembly.Cepage.Name, assembly.Percent });
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Nom du modèle : le nom du vin et son millésime
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Groupe du modèle dans la bibliothèque : la région du vin, à défaut son pays
		/// </summary>
		public string Filter1
		{
			get { return m_filter1; }
		}

		/// <summary>
		/// Fichier du modèle
		/// </summary>
		internal string FileName
		{
			get { return m_fileName; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Remplit le vin avec les valeurs du modèle. Linked items are looked up by name in the
		/// wine's cellar and created there when missing, as the wine import does. The note is
		/// copied only when the template was made with the wine's notation, since the same number
		/// means another mark on another scale. Values missing from the file leave the wine as it
		/// is.
		/// </summary>
		public void CreateWine(Wine target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			string value = null;

			if ((value = Get(NAME)) != null) target.Name = value;
			if ((value = Get(REFERENCE)) != null) target.Reference = value;
			if ((value = Get(COMMENT)) != null) target.Comment = value;
			if ((value = Get(CUVEE)) != null) target.Cuvee = value;

			target.Year = Utility.TryParse(Get(YEAR), target.Year);
			target.BestMin = Utility.TryParse(Get(BEST_MIN), target.BestMin);
			target.BestMax = Utility.TryParse(Get(BEST_MAX), target.BestMax);
			target.ConsumeMin = Utility.TryParse(Get(CONSUME_MIN), target.ConsumeMin);
			target.ConsumeMax = Utility.TryParse(Get(CONSUME_MAX), target.ConsumeMax);
			target.BuyPrice = Utility.TryParse(Get(BUY_PRICE), target.BuyPrice);
			target.EvaluatePrice = Utility.TryParse(Get(EVALUATE_PRICE), target.EvaluatePrice);
			target.Degree = Utility.TryParse(Get(DEGREE), target.Degree);
			target.Temperature = Utility.TryParse(Get(TEMPERATURE), target.Temperature);
			target.TemperatureMax = Utility.TryParse(Get(TEMPERATURE_MAX), target.TemperatureMax);
			target.WineColor = (ColorType)Utility.TryParse(Get(WINE_COLOR), (byte)target.WineColor);
			target.Food = (FoodType)Utility.TryParse(Get(FOOD), (byte)target.Food);

			if ((value = Get(NOTATION)) != null && Utility.TryParse(value, (byte)0xFF) == (byte)target.Notation)
			{
				target.GeneralNote = Utility.TryParse(Get(GENERAL_NOTE), target.GeneralNote);
			}

			Cellar cellar = target.Cellar;
			if (cellar == null)
			{
				return;
			}

			BaseItem item = null;
			if ((item = GetItem(cellar, ObjectType.Owner, Get(OWNER))) != null) target.Owner = (Owner)item;
			if ((item = GetItem(cellar, ObjectType.Country, Get(COUNTRY))) != null) target.Country = (Country)item;
			if ((item = GetItem(cellar, ObjectType.Area, Get(AREA))) != null) target.Area = (Area)item;
			if ((item = GetItem(cellar, ObjectType.TypeOfWine, Get(CEPAGE))) != null) target.Cepage = (TypeOfWine)item;
			if ((item = GetItem(cellar, ObjectType.Name, Get(APPELLATION))) != null) target.Appellation = (Name)item;
			if ((item = GetItem(cellar, ObjectType.Category, Get(CATEGORY))) != null) target.Category = (Category)item;
			if ((item = GetItem(cellar, ObjectType.Classification, Get(CLASSIFICATION))) != null) target.Classification = (Classification)item;
			if ((item = GetItem(cellar, ObjectType.BottleType, Get(BOTTLE_TYPE))) != null) target.BottleType = (BottleType)item;

			// The blend is queued on the wine, as Wine.Clone does; it is stored when the wine is.
			for (int i = 0; i < m_assemblies.Count; i++)
			{
				object[] entry = (object[])m_assemblies[i];
				TypeOfWine cepage = (TypeOfWine)GetItem(cellar, ObjectType.TypeOfWine, (string)entry[0]);
				if (cepage != null)
				{
					Assembly assembly = (Assembly)cellar.CreateItem(ObjectType.Assembly);
					assembly.Cepage = cepage;
					assembly.Percent = (byte)entry[1];
					target.AssemblyWorkqueue.Set(WorkqueueItemType.Add, assembly);
				}
			}
		}

		private string Get(string key)
		{
			return (string)m_values[key];
		}

		/// <summary>
		/// Item of that type whose name matches without regard to case, or a new saved one; null
		/// for a blank name.
		/// </summary>
		private static BaseItem GetItem(Cellar cellar, ObjectType type, string name)
		{
			if (name == null || name.Trim().Length == 0)
			{
				return null;
			}

			ObjectCollection items = cellar.GetCollection(type);
			if (items != null)
			{
				for (int i = 0; i < items.Count; i++)
				{
					BaseItem item = (BaseItem)items[i];
					if (string.Compare(item.Name, name.Trim(), true) == 0)
					{
						return item;
					}
				}
			}

			BaseItem created = (BaseItem)cellar.CreateItem(type);
			created.Name = name.Trim();
			created.Save();
			return created;
		}

		#endregion

		#region File

		/// <summary>
		/// Ecrit le modèle dans son fichier (remplacé s'il existe)
		/// </summary>
		internal void Write()
		{
			XmlTextWriter writer = null;
			try
			{
				writer = new XmlTextWriter(m_fileName, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement(ROOT);
				writer.WriteAttributeString("Name", m_name);
				writer.WriteAttributeString("Filter1", m_filter1);

				foreach (DictionaryEntry entry in m_values)
				{
					writer.WriteStartElement(VALUE);
					writer.WriteAttributeString("Key", (string)entry.Key);
					writer.WriteAttributeString("Value", entry.Value == null ? string.Empty : (string)entry.Value);
					writer.WriteEndElement();
				}

				for (int i = 0; i < m_assemblies.Count; i++)
				{
					object[] entry = (object[])m_assemblies[i];
					writer.WriteStartElement(ASSEMBLY);
					writer.WriteAttributeString("Cepage", (string)entry[0]);
					writer.WriteAttributeString("Percent", ((byte)entry[1]).ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Lit un modèle; null when the file is not a template (no WineTemplate root element).
		/// Read errors are left to the caller.
		/// </summary>
		internal static WineTemplate Read(string fileName)
		{
			WineTemplate template = null;
			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader(fileName);
				reader.XmlResolver = null;
				reader.WhitespaceHandling = WhitespaceHandling.None;

				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					if (reader.Name == ROOT && template == null)
					{
						template = new WineTemplate(fileName);
						template.m_name = ValueOf(reader.GetAttribute("Name"));
						template.m_filter1 = ValueOf(reader.GetAttribute("Filter1"));
					}
					else if (template != null && reader.Name == VALUE && reader.GetAttribute("Key") != null)
					{
						template.m_values[reader.GetAttribute("Key")] = ValueOf(reader.GetAttribute("Value"));
					}
					else if (template != null && reader.Name == ASSEMBLY)
					{
						string cepage = reader.GetAttribute("Cepage");
						byte percent = Utility.TryParse(reader.GetAttribute("Percent"), (byte)0);
						if (cepage != null && cepage.Length > 0)
						{
							template.m_assemblies.Add(new object[] { cepage, percent });
						}
					}
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
			return template;
		}

		private static string ValueOf(string attribute)
		{
			return attribute == null ? string.Empty : attribute;
		}

		#endregion
	}
}
