using System;
using MibeTo.Framework.Core;
using MibeTo.Framework.Filter;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Search
{
	/// <summary>
	/// Abstraction of <see cref="IPreProcessFilter" />
	/// </summary>
	public abstract class BasePreProcessFilter : IPreProcessFilter
	{
		private const string SEPARATOR_CHAR = "=";
		private string keyword;

		public abstract IFilter Handle(string search);

		/// <summary>
		/// Instanciate <see cref="BasePreProcessFilter" />
		/// </summary>
		/// <param name="keyword">A not null or <see cref="String.Empty" /> <see cref="String" /> parameter</param>
		/// <exception cref="ArgumentNullException">
		/// throw if <paramref name="keyword" /> is null reference or <see cref="String.Empty" />
		/// </exception>
		public BasePreProcessFilter(string keyword)
		{
			#region Assertion
			// A missing keyword and a blank one raise the same ArgumentNullException.
			if (keyword == null)
			{
				throw new ArgumentNullException("keyword");
			}

			// A keyword made only of spaces is rejected here, but a valid keyword is stored with
			// its spaces untouched.
			if (keyword.Trim() == string.Empty)
			{
				throw new ArgumentNullException("keyword");
			}
			#endregion
			
			// IndexOf with no options compares culture-sensitively and is case-sensitive, so
			// "vintage=2005" does not match the keyword "VINTAGE".
			this.keyword = keyword;
		}

		/// <summary>
		/// Utility function that parse a given string to stop its elements
		/// His not final function
		/// </summary>
		/// <param name="search">Search String</param>
		/// <param name="value">Value of the keyword</param>
		/// <returns>
		/// if <see langword="true"/> then <paramref name="search" /> was correctly splitted if not <see langword="false" />.
		/// If <see langword="false" />, the value of <paramref name="value" /> has no sense
		/// </returns>
		protected bool Parse(string search, ref string value)
		{
			// The keyword may appear anywhere in the text, not only at the start, and its position
			// is never used afterwards.
			int keywordIndex = search.IndexOf(keyword);
			if (keywordIndex == -1)
			{
				return false;
			}

			// This finds the first "=" in the whole string, even one before the keyword; for
			// "YEAR=1990" the value is "1990".
			int separatorIndex = search.IndexOf(BasePreProcessFilter.SEPARATOR_CHAR);
			if (separatorIndex == -1)
			{
				return false;
			}

			// A trailing "=" with nothing after it is rejected here, so the value is never empty;
			// it is still not trimmed, so "X= 5" yields " 5".
			separatorIndex = separatorIndex + 1;
			if (separatorIndex == search.Length)
			{
				return false;
			}

			value = search.Substring(separatorIndex);
			return true;
		}

		/// <summary>
		/// Keeper of the keyword.
		/// </summary>
		protected string Keyword
		{
			get {return this.keyword;}
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'APOGEE'
	/// </summary>
	public class ApogeeSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ApogeeSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ApogeeSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ApogeeFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ApogeeFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			// Handles "keyword=year"; text that does not parse or does not fit 0 to 65535 makes
			// the catch swallow the exception and yields null.
			if (this.Parse(search, ref role))
			{
				ushort year = 0;

				try
				{
					year = Convert.ToUInt16(role);
					return new ApogeeFilter(year);
				}
				catch
				{
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'APPELLATION'
	/// </summary>
	public class AppellationSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate a <see cref="AppellationSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword string</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public AppellationSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="AppellationFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="AppellationFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			// The value goes to the filter exactly as typed, with case and surrounding spaces
			// kept.
			if (this.Parse(search, ref role))
			{
				return new AppellationFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'AREA'
	/// </summary>
	public class AreaSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="AreaSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public AreaSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="AreaFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="AreaFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new AreaFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'BOTTLETYPE'
	/// </summary>
	public class BottleTypeSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="BottleTypeSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public BottleTypeSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="BottleFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="BottleFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new BottleFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'CATEGORY'
	/// </summary>
	public class CategorySearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="CategorySearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public CategorySearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="CategoryFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="CategoryFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new CategoryFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'CEPAGE'
	/// </summary>
	public class CepageSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="CepageSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public CepageSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="CepageFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="CepageFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new CepageFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'CLASSIFICATION'
	/// </summary>
	public class ClassificationSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ClassificationSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ClassificationSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ClassificationFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ClassificationFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new ClassificationFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'COMMENT'
	/// </summary>
	public class CommentSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="CommentSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public CommentSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="CommentFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="CommentFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new CommentFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'CONSUME'
	/// </summary>
	public class ConsumeSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ConsumeSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ConsumeSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ConsumeFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ConsumeFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			// Same rules as the apogee handler: a non-numeric value or one outside 0 to 65535
			// yields null.
			if (this.Parse(search, ref role))
			{
				ushort year = 0;
				try
				{
					year = Convert.ToUInt16(role);
					return new ConsumeFilter(year);
				}
				catch
				{
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'COUNTRY'
	/// </summary>
	public class CountrySearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="CountrySearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public CountrySearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="CountryFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="CountryFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new CountryFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'CUVEE'
	/// </summary>
	public class CuveeSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="CuveeSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public CuveeSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="CuveeFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="CuveeFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new CuveeFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Fallback for free text with no keyword; it builds one filter from the shape of the whole
	/// string.
	/// </summary>
	public class DefaultSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Handle never calls Parse, so this keyword is only there to pass the base constructor's
		/// check.
		/// </summary>
		public DefaultSearchFilter() : base("__")
		{}

		static DefaultSearchFilter()
		{
			// The keys are lower case with accented and unaccented spellings, because Handle
			// lowercases the search text before the lookup.
			foodKeys = new System.Collections.Hashtable();
			foodKeys.Add("aperitifs", FoodType.Aperitifs);
			foodKeys.Add("apéritifs", FoodType.Aperitifs);
			foodKeys.Add("apéritif", FoodType.Aperitifs);
			foodKeys.Add("aperitif", FoodType.Aperitifs);
			foodKeys.Add("fromage", FoodType.Cheese);
			foodKeys.Add("fromages", FoodType.Cheese);
			foodKeys.Add("desserts", FoodType.Dessert);
			foodKeys.Add("dessert", FoodType.Dessert);
			foodKeys.Add("poissons", FoodType.Fish);
			foodKeys.Add("poisson", FoodType.Fish);
			foodKeys.Add("viande rouge", FoodType.RedMeat);
			foodKeys.Add("viandes rouges", FoodType.RedMeat);
			foodKeys.Add("viande rouges", FoodType.RedMeat);
			foodKeys.Add("viandes rouge", FoodType.RedMeat);
			foodKeys.Add("viande blanche", FoodType.WhiteMeat);
			foodKeys.Add("viandes blanches", FoodType.WhiteMeat);
			foodKeys.Add("viande blanches", FoodType.WhiteMeat);
			foodKeys.Add("viandes blanche", FoodType.WhiteMeat);
			foodKeys.Add("crustacés", FoodType.ShellFish);
			foodKeys.Add("crustacé", FoodType.ShellFish);
			foodKeys.Add("crustace", FoodType.ShellFish);
			foodKeys.Add("crustaces", FoodType.ShellFish);
		}

		/// <summary>
		/// Shared by all instances; the static constructor fills it once before first use.
		/// </summary>
		static private System.Collections.Hashtable foodKeys;
		
		/// <summary>
		/// The checks below are independent ifs, so when several match, the last one wins; for
		/// example "2005" becomes a YearFilter, but a four-letter food word replaces it.
		/// </summary>
		public override IFilter Handle(string value)
		{
			IFilter search = null;

			#region Vintage
			// Any four-character number is taken as a vintage year; "0042" gives year 42.
			if (value.Length == 4)
			{
				ushort year = 0;
				try
				{
					year = Convert.ToUInt16(value);
					search = new YearFilter(year);
				}
				catch
				{}
			}
			#endregion

			#region Person
			// The prefix is kept in the value handed to PersonFilter.
			if (value.StartsWith("P:") | value.StartsWith("p:"))
			{
				search = new PersonFilter(value);
			}
			#endregion

			#region Note
			// "0" selects bottles with zero stock, "1" to "5" select a rating, and "6" to "9"
			// match nothing here and fall back to a StringFilter.
			if (value.Length == 1)
			{
				byte note = 0;
				try
				{
					note = Convert.ToByte(value);
					// Non-short-circuit & is harmless here because both operands are plain
					// comparisons.
					if (note > 0 & note < 6)
					{
						search = new NoteFilter(note);
					}
					else if (note == 0)
					{
						search = new ZeroBottleFilter();
					}
				}
				catch
				{}
			}
			#endregion

			#region Color
			// ToLower uses the current culture, so matching of the accented forms can depend on
			// it.
			if (value.ToLower() == "rouge")
			{
				search = new ColorFilter(ColorType.Red);
			}
			else if (value.ToLower() == "rose")
			{
				search = new ColorFilter(ColorType.Rosy);
			}
			else if (value.ToLower() == "rosé")
			{
				search = new ColorFilter(ColorType.Rosy);
			}
			else if (value.ToLower() == "blanc")
			{
				search = new ColorFilter(ColorType.White);
			}
			else if (value.ToLower() == "champagne")
			{
				// "champagne" maps to the Yellow colour value.
				search = new ColorFilter(ColorType.Yellow);
			}
			else if (value.ToLower() == "liquoreux")
			{
				search = new ColorFilter(ColorType.LiqueurLike);
			}
			#endregion

			#region Temperature
			// A value like "t12" becomes a temperature; a word starting with T that is not a
			// number makes the parse fail and leaves earlier results untouched.
			if (value.StartsWith("T") | value.StartsWith("t"))
			{
				try
				{
					byte x = Convert.ToByte(value.Substring(1));
					search = new TemperatureFilter(x);
				}
				catch
				{}
			}
			#endregion

			#region Degree
			if (value.StartsWith("D") | value.StartsWith("d"))
			{
				try
				{
					// Convert.ToSingle reads the number with the current culture, so the decimal
					// separator ("D12,5" or "D12.5") depends on that setting.
					float x = Convert.ToSingle(value.Substring(1));
					search = new DegreeFilter(x);
				}
				catch
				{}
			}
			#endregion

			#region Consume
			// The B, A and T prefix rules also catch words such as "blanc" or "ambre" only when
			// the rest parses as a number, so ordinary words fall through.
			if (value.StartsWith("B") | value.StartsWith("b"))
			{
				try
				{
					UInt16 x = Convert.ToUInt16(value.Substring(1));
					search = new ConsumeFilter(x);
				}
				catch
				{}
			}
			#endregion

			#region Apogee
			if (value.StartsWith("A") | value.StartsWith("a"))
			{
				try
				{
					UInt16 x = Convert.ToUInt16(value.Substring(1));
					search = new ApogeeFilter(x);
				}
				catch
				{}
			}
			#endregion

			#region Food
			// The lookup key is lowercased to match the table's lower-case keys.
			if (DefaultSearchFilter.foodKeys.ContainsKey(value.ToLower()))
			{
				search = new FoodFilter((FoodType)DefaultSearchFilter.foodKeys[value.ToLower()]);
			}
			#endregion
			
			#region string
			// Free text that no rule recognised becomes a plain string search, so this method
			// never returns null.
			if (search == null)
			{
				search = new StringFilter(value);
			}
			#endregion
			
			return search;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'STAR'
	/// </summary>
	public class GeneralNoteFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="GeneralNoteFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public GeneralNoteFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="NoteFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="NoteFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			// Unlike the default handler, this takes any value from 0 to 255 and applies no 1 to 5
			// range.
			if (this.Parse(search, ref role))
			{
				byte year = 0;

				try
				{
					year = Convert.ToByte(role);
					return new NoteFilter(year);
				}
				catch
				{
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'IMAGE'
	/// </summary>
	public class ImageSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ImageSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ImageSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ImageFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ImageFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			// Exact, case-sensitive equality with the keyword alone; there is no "=value" part.
			if (search == this.Keyword)
			{
				return new ImageFilter();
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'NAME'
	/// </summary>
	public class NameFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="NameFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public NameFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="NameFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="NameFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				// Fully qualified because this class has the same simple name as the filter it
				// builds.
				return new Framework.Filter.NameFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'OWNER'
	/// </summary>
	public class OwnerSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="OwnerSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public OwnerSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="OwnerFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="OwnerFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new OwnerFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'PEOPLE'
	/// </summary>
	public class PeopleSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="PeopleSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public PeopleSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="PeopleFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="PeopleFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new PeopleFilter(role);
			}

			return null;
		}
	}
	
	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'PROVIDER'
	/// </summary>
	public class ProviderSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ProviderSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ProviderSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ProviderFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ProviderFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				return new ProviderFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'REFERENCE'
	/// </summary>
	public class ReferenceFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="ReferenceFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public ReferenceFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="ReferenceFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="ReferenceFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				// Fully qualified because this class has the same simple name as the filter it
				// builds.
				return new Framework.Filter.ReferenceFilter(role);
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'STOCK'
	/// </summary>
	public class StockSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="StockSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public StockSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="StockFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="StockFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				int stock = 0;
				try
				{
					// Accepts negative and zero counts; only text that is not numeric or falls
					// outside Int32 yields null.
					stock = Convert.ToInt32(role);
					return new StockFilter(stock);
				}
				catch
				{
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'TEMPERATURE'
	/// </summary>
	public class TemperatureSearchFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="TemperatureSearchFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public TemperatureSearchFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="TemperatureFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="TemperatureFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				byte temperature = 0;

				try
				{
					// Values above 255 or negative values fail the conversion and yield null.
					temperature = Convert.ToByte(role);
					return new TemperatureFilter(temperature);
				}
				catch
				{
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Implementation of <see cref="IPreProcessFilter" /> that manage the research's keyword 'VINTAGE'
	/// </summary>
	public class VintageFilter : BasePreProcessFilter
	{
		/// <summary>
		/// Instanciate <see cref="VintageFilter" />
		/// </summary>
		/// <param name="keyword">Keyword</param>
		/// <exception cref="ArgumentNullException">
		/// Call super class' constructor <see cref="BasePreProcessFilter" /> that throw the exception
		/// </exception>
		public VintageFilter(string keyword) : base(keyword)
		{}

		/// <summary>
		/// Function that analyze the <paramref name="search" /> parameter to determine if it's a <see cref="YearFilter" />
		/// </summary>
		/// <param name="search">Search String</param>
		/// <returns>
		/// A <see cref="YearFilter" /> if managed or <see langword="null" /> otherwise or if occur error.
		/// </returns>
		public override IFilter Handle(string search)
		{
			string role = null;

			if (this.Parse(search, ref role))
			{
				ushort year = 0;

				try
				{
					year = Convert.ToUInt16(role);
					return new YearFilter(year);
				}
				catch
				{
				}
			}

			return null;
		}
	}
}
