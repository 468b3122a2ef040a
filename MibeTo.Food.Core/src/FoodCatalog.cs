using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Text;

namespace MibeTo.Food.Core
{
	/// <summary>
	/// Signature of AsyncLoad, so it can be started with BeginInvoke on a pool thread.
	/// </summary>
	internal delegate void AsyncXmlReader();
	
	/// <summary>
	/// FoodCatalog
	/// </summary>
	public class FoodCatalog
	{
		private const string RESOURCE_FILE_NAME		= "MibeTo.Food.Core.Food.xml";
		
		/// <summary>
		/// A relative path, resolved against the process's current directory.
		/// </summary>
		private const string CUSTOM_FILE_NAME		= "custom.txt";
		
		/// <summary>
		/// A custom line must split into exactly four tab-separated fields: dish, dish type, wine
		/// and wine type.
		/// </summary>
		private const int ARRAY_LENGHT				= 4;
		
		/// <summary>
		/// ReadComplete event
		/// </summary>
		public event EventHandler ReadComplete;

		private object lockObject					= new object();

		private bool m_isLoaded						= false;

		private FoodItemCollection m_wineItems		= new FoodItemCollection();
		private FoodItemCollection m_dishItems		= new FoodItemCollection();
		private FoodRelationCollection m_relations	= new FoodRelationCollection();

		private string m_customFileName				= CUSTOM_FILE_NAME;
		
		public FoodCatalog()
		{
		}


		/// <summary>
		/// Raised from the pool thread that ran the load, so handlers that touch UI must marshal
		/// back themselves.
		/// </summary>
		private void SetLoaded()
		{
			lock(lockObject)
			{
				if (!m_isLoaded)
					m_isLoaded = true;
			}
			// Fires each time this runs, even when the catalog was already marked loaded.
			if (ReadComplete != null)
				ReadComplete(this, EventArgs.Empty);
		}


		/// <summary>
		/// Loaded
		/// </summary>
		public bool Loaded
		{
			get { return m_isLoaded; }
		}


		/// <summary>
		/// Load
		/// </summary>
		public void Load()
		{
			// Only guards against a finished load, so two calls before completion start two loads
			// that fill the same collections.
			if (!m_isLoaded)
			{
				AsyncXmlReader axr = new AsyncXmlReader(AsyncLoad);
				// The delegate is passed as state so Callback can call EndInvoke on it and surface
				// any exception from AsyncLoad.
				axr.BeginInvoke(new AsyncCallback(Callback), axr);
			}
		}


		/// <summary>
		/// AsyncLoad
		/// </summary>
		internal void AsyncLoad()
		{
			// A null stream makes the XmlTextReader constructor throw, so a missing resource fails
			// the whole load.
			Stream stream				= GetXmlStream();

			XmlTextReader xmlTxtRd		= null;
			try
			{
				xmlTxtRd				= new XmlTextReader(stream);
				xmlTxtRd.WhitespaceHandling
										= WhitespaceHandling.None;
					
				while (xmlTxtRd.Read())
				{
					if (xmlTxtRd.NodeType != XmlNodeType.Element)
						continue;

					// Relation elements look up dishes and wines by Uid, so they must come after
					// the Dish and Wine elements they refer to.
					if (xmlTxtRd.Name == "Dish")
					{
						FoodItem fi		= new DishItem(
							xmlTxtRd.GetAttribute("Uid"),
							xmlTxtRd.GetAttribute("Name"),
							(FoodType)Convert .ToUInt16(xmlTxtRd.GetAttribute("Type")));
						m_dishItems.Add(fi);
					}
					else if (xmlTxtRd.Name == "Wine")
					{
						FoodItem fi		= new WineItem(
							xmlTxtRd.GetAttribute("Uid"),
							xmlTxtRd.GetAttribute("Name"),
							(WineColor)Convert.ToByte(xmlTxtRd.GetAttribute("Color")));
						m_wineItems.Add(fi);
					}
					else if (xmlTxtRd.Name == "Relation")
					{
						DishItem di		= (DishItem)m_dishItems.FindOne(xmlTxtRd.GetAttribute("Dish"));
						WineItem wi		= (WineItem)m_wineItems.FindOne(xmlTxtRd.GetAttribute("Wine"));
						// A relation naming an unknown Uid is silently skipped.
						if (di != null && wi != null)
						{
							FoodRelation fr		= new FoodRelation(di, wi);
							m_relations.Add(fr);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Rethrowing this way resets the stack trace; EndInvoke in Callback then rethrows
				// it on the callback thread.
				throw ex;
			}
			finally
			{
				if (xmlTxtRd != null)
					xmlTxtRd.Close();
			}

			stream.Close();
			stream						= null;
			// Runs after the XML, so custom lines can reuse built-in dishes and wines by exact
			// name.
			LoadCustomFile();
		}


		/// <summary>
		/// The user's pairings file: read by Load and LoadCustomFileEx, written by SaveCustomFile.
		/// By default custom.txt in the current folder; set it before Load to read another file.
		/// </summary>
		public string CustomFileName
		{
			get { return m_customFileName; }
			set { m_customFileName = value; }
		}


		private void LoadCustomFile()
		{
			if (File.Exists(m_customFileName))
			{
				// Read in the system's default ANSI code page, so the file must be saved in that
				// encoding.
				using (StreamReader sr = new StreamReader(m_customFileName, Encoding.Default))
				{
					string line  = null;
					while( ( line = sr.ReadLine()) != null )
					{
						Parse(line.Trim(), true);
					}
				}
			} 
		}

		private void Parse(string line, bool userDefined)
		{
			// Lines starting with # or ; are comments; blank lines split into one field and are
			// ignored.
			if (!line.StartsWith("#") &&
				!line.StartsWith(";"))
			{
				string[] tab		= line.Split(new Char []{char.Parse("\t")});
				if (tab.Length == ARRAY_LENGHT)
				{
					// dish
					// dishtype
					// wine
					// winetype
					string dish			= tab[0].Trim();
					// Lowercased so the type matches the lowercase keys in Utils.
					string dishtype		= tab[1].Trim().ToLower();
					string wine			= tab[2].Trim();
					string winetype		= tab[3].Trim().ToLower();

					WineColor type		= Utils.Parse(winetype);
					// Any unknown wine color drops the whole line.
					if (type == WineColor.None) return;

					FoodType ftype		= Utils.ParseFood(dishtype);
					if (ftype == FoodType.None) return;

					FoodItem d			= null;
					// Dishes are matched by exact, case-sensitive name; the dish type in the file
					// is ignored when the dish already exists.
					d					= m_dishItems.FindByName(dish);
					if (d == null)
					{
						// Example: with 40 dishes loaded, the new uid is "DCUS40".
						d				= new DishItem("DCUS"+m_dishItems.Count.ToString(), dish, ftype);
						m_dishItems.Add(d);
					}

					FoodItem w			= null;
					w					= m_wineItems.FindByName(wine);
					// A wine name reused with another color becomes a separate wine under the same
					// name.
					if (w != null && ((WineItem)w).WineColor != type)
						w				= null;
					if (w == null)
					{
						w				= new WineItem("WCUS"+m_wineItems.Count.ToString(), wine, type);
						m_wineItems.Add(w);
					}

					FoodRelation fr		= new FoodRelation((DishItem)d, (WineItem)w);
					// Marks the relation so ClearUserDefined and GetCustomItems can tell it apart
					// from the XML ones.
					fr.userDefined		= userDefined;
					m_relations.Add(fr);
				}
			}
		}


		/// <summary>
		/// Callback
		/// </summary>
		/// <param name="ar">IAsyncResult</param>
		private void Callback(IAsyncResult ar)
		{
			AsyncXmlReader axr			= (AsyncXmlReader)ar.AsyncState;
			// Rethrows any exception from AsyncLoad here, so SetLoaded is then never reached.
			axr.EndInvoke(ar);

			ar							= null;
			axr							= null;

			SetLoaded();
		}


		/// <summary>
		/// GetDishesList
		/// </summary>
		/// <param name="foodType"></param>
		/// <param name="search"></param>
		/// <returns></returns>
		public FoodItemCollection GetDishesList(FoodType foodType, string search)
		{
			// Returns null, not an empty list, until the background load has finished.
			if (m_isLoaded)
			{
				// A non-short-circuit OR; both tests are safe to evaluate on null.
				if (search == null | search == string.Empty)
				{
					FoodItemCollection ret	= new FoodItemCollection();
					for (int i=0 ; i<m_dishItems.Count ; i++)
					{
						// Keeps a dish only if its flags are a subset of foodType, e.g. a mask of
						// 3 (Aperitif|Soup) keeps a dish of 2 but not one of 6.
						if ((foodType & ((DishItem)m_dishItems[i]).FoodType) == ((DishItem)m_dishItems[i]).FoodType)
							ret.Add(m_dishItems[i]);
					}
					ret.Sort(new DishItemComparer());
					return ret;
				}
				else
				{
					FoodItemCollection ret	= new FoodItemCollection();
					for (int i=0 ; i<m_dishItems.Count ; i++)
					{
						if ((foodType & ((DishItem)m_dishItems[i]).FoodType) == ((DishItem)m_dishItems[i]).FoodType &&
							m_dishItems[i].Name.ToLower().IndexOf(search) > -1)
							ret.Add(m_dishItems[i]);
					}
					ret.Sort(new DishItemComparer());
					return ret;
				}
			}
			return null;
		}


		/// <summary>
		/// GetAssociatedWines
		/// </summary>
		/// <param name="colors"></param>
		/// <param name="dish"></param>
		/// <returns></returns>
		public FoodItemCollection GetAssociatedWines(WineColor colors, DishItem dish)
		{
			// The colors argument is never used; every wine paired with the dish is returned.
			if (m_isLoaded)
			{
				FoodItemCollection ret	= new FoodItemCollection();
				for (int i=0 ; i<m_relations.Count ; i++)
				{
					// Reference comparison, so the dish must be an instance taken from this
					// catalog.
					if (m_relations[i].Dish == dish)
						ret.Add(m_relations[i].Wine);
				}
				ret.Sort(new WineItemComparer());
				return ret;
			}
			return null;
		}


		/// <summary>
		/// LoadCustomFileEx
		/// </summary>
		public void LoadCustomFileEx()
		{
			// Only relations are cleared; dishes and wines added from the file stay, so reloading
			// reuses them by name.
			ClearUserDefined();
			LoadCustomFile();
		}


		/// <summary>
		/// ClearUserDefined
		/// </summary>
		private void ClearUserDefined()
		{
			// Collected first so removal does not shift indices during the scan.
			ArrayList al			= new ArrayList();
			for (int i=0 ; i<m_relations.Count ; i++)
			{
				FoodRelation fr		= m_relations[i];
				if (fr.userDefined)
					al.Add(fr);
			}
			while(al.Count > 0)
			{
				m_relations.Remove((FoodRelation)al[0]);
				al.RemoveAt(0);
			}
		}


		/// <summary>
		/// Overwrites the custom file with one line per pairing, in the form Parse reads back:
		/// dish, dish type, wine and wine color separated by tabs, the types by their lowercase
		/// English names. A pairing whose type or color has no single name (None, combined
		/// flags) is written but dropped when read back, as any unknown line is.
		/// </summary>
		public void SaveCustomFile(FoodRelationCollection items)
		{
			using (StreamWriter writer = new StreamWriter(m_customFileName, false, Encoding.Default))
			{
				for (int i=0 ; i<items.Count ; i++)
				{
					FoodRelation r		= items[i];
					writer.WriteLine(r.DishName + "\t" + r.Food.ToString().ToLower() + "\t" + r.Name + "\t" + r.Color.ToString().ToLower());
				}
			}
		}


		/// <summary>
		/// GetCustomItems
		/// </summary>
		/// <returns></returns>
		public FoodRelationCollection GetCustomItems()
		{
			// A fresh collection sharing the same FoodRelation objects, so edits through it change
			// the catalog's items.
			FoodRelationCollection ret		= new FoodRelationCollection();
			for (int i=0 ; i<m_relations.Count ; i++)
			{
				FoodRelation fr				= m_relations[i];
				if (fr.userDefined)
					ret.Add(fr);
			}
			return ret;
		}


		/// <summary>
		/// GetWinesList
		/// </summary>
		/// <param name="color"></param>
		/// <param name="search"></param>
		/// <returns></returns>
		public FoodItemCollection GetWinesList(WineColor color, string search)
		{
			// Returns null, not an empty list, until the background load has finished.
			if (m_isLoaded)
			{
				FoodItemCollection ret	= new FoodItemCollection();
				for (int i=0 ; i<m_wineItems.Count ; i++)
				{
					// Keeps a wine of any of the requested colors whose name holds the search
					// text (lowercase, as GetDishesList expects); no text keeps every name.
					WineItem wi			= (WineItem)m_wineItems[i];
					if ((color & wi.WineColor) != 0 &&
						(search == null || search == string.Empty || wi.Name.ToLower().IndexOf(search) > -1))
						ret.Add(wi);
				}
				ret.Sort(new WineItemComparer());
				return ret;
			}
			return null;
		}


		/// <summary>
		/// GetDishesList
		/// </summary>
		/// <param name="searchWine"></param>
		/// <returns></returns>
		public FoodItemCollection GetDishesList(string searchWine)
		{
			if (m_isLoaded)
			{
				FoodItemCollection ret	= new FoodItemCollection();
				for (int i=0 ; i<m_relations.Count ; i++)
				{
					// searchWine must be lowercase and non-null; a dish paired with several
					// matching wines is added once.
					if (m_relations[i].Wine.Name.ToLower().IndexOf(searchWine) > -1)
						ret.Add(m_relations[i].Dish);
				}

				ret.Sort(new DishItemComparer());
				return ret;
			}
			return null;
		}

		public Stream GetXmlStream()
		{
			// Reads the resource from the assembly that called this method, which matters if this
			// method is inlined or called from another assembly.
			Assembly a					= Assembly.GetCallingAssembly();
			return a.GetManifestResourceStream(RESOURCE_FILE_NAME);
		}

	}
}
