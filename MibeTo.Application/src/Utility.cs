using System;
using System.Net;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;
using MibeTo.Application.Component;
using MibeTo.Live.Framework;

namespace MibeTo.Application
{
	/// <summary>
	/// Static helpers for parsing text, mapping wine colours, filling pick lists, building file
	/// names and working out chart periods.
	/// </summary>
	public class Utility
    {
        private static string m_currencySymbol = null;
        private static readonly char[] __invalidChars;
        private static readonly char[] __replaceChars;

		/// <summary>
		/// Adds proxy credentials only when the request already has a proxy and a non-empty user
		/// name is configured; a failure to read the settings leaves the request unchanged.
		/// </summary>
		public static void SetHttpRequestProxy(HttpWebRequest request)
		{
			if(request == null)
			{
				return;
			}
			if(request.Proxy == null)
			{
				return;
			}

			string username = null;
			string password = null;

			try
			{
				username = ConfigurationSettings.AppSettings["ProxyUserName"];
				password = ConfigurationSettings.AppSettings["ProxyPassword"];
			}
			catch
			{
			}

			if(username != null && username != string.Empty)
			{
				request.Proxy.Credentials = new NetworkCredential(username, password);
			}
		}

        static Utility()
        {
            // Each character here is replaced by the character at the same index in
            // __replaceChars, so both arrays must keep the same length and order.
            __invalidChars = new char[]{'à','ä','â','ã','ç','é','è','ê','ë','ì','ï','î','ô','ö','ò','û','ü','ù','ÿ',
                                           'Á','À','Ä','Â','Ã','É','È','Ê','Ë','Í','Î','Ì','Ô','Ö','Ò','Ó','Õ','Ü','Û','Ù','Ú','Ý','°'};
            __replaceChars = new char[]{'a','a','a','a','c','e','e','e','e','i','i','i','o','o','o','u','u','u','y',
                                           'A','A','A','A','A','E','E','E','E','I','I','I','O','O','O','O','O','U','U','U','U','Y','_'};

            // The symbol is read once, when the type is first used; a later change of the thread
            // culture is not picked up.
            m_currencySymbol = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }

        public static string CurrencySymbol
        {
            get { return m_currencySymbol; }
        }

        // util method for convert string to bool, with a default bool if the string value can't be converted
		public static bool GetBool(string value, bool defaultResult)
		{
			// Only the exact strings "1", "T", "0" and "F" are recognised; lower case, "true" or
			// padded text fall back to the default.
			if(value == null || value == string.Empty)
			{
				return defaultResult;
			}
			if(value == "1")
			{
				return true;
			}
			if(value == "0")
			{
				return false;
			}
			if(value == "T")
			{
				return true;
			}
			if(value == "F")
			{
				return false;
			}
			return defaultResult;
		}

        // util method for convert string to int, with a default int if the string value can't be converted
		public static int GetInt(string value, int defaultResult)
		{
			int retval = 0;
			try
			{
				// Uses the current culture, unlike the TryParse overloads, which use the invariant
				// culture.
				retval = int.Parse(value);
			}
			catch
			{
				retval = defaultResult;
			}
			return retval;
		}

		internal static DirectionType GetDirection(string value)
		{
			DirectionType retval = DirectionType.Default;
			// Any value that starts with a minus sign means the opposite direction; everything
			// else, including null, keeps the default.
			if(value != null && value.Length > 0 && value.StartsWith("-"))
			{
				retval = DirectionType.Opposite;
			}
			return retval;
		}

        internal static void PushBaseItemsWithoutSort(Cellar cellar, ComboBox cb, ObjectType type, BaseObject selected)
        {
            Utility.PushBaseItems(cellar, cb, type, selected, false, false);
        }

        internal static void PushBaseItems(Cellar cellar, ComboBox cb, ObjectType type, BaseObject selected)
        {
            Utility.PushBaseItems(cellar, cb, type, selected, false, true);
        }

        internal static void SelectBaseObject(ComboBox cb, BaseObject selected)
        {
            // Compares by reference, so only the same instance that was added to the list is
            // selected.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i] == selected)
                {
                    cb.SelectedIndex = i;
                    return;
                }
            }
        }

        internal static void PushBaseItems(ComboBox cb, ObjectCollection oc, BaseObject selected, bool addNullItem, bool sort)
        {
            // Sorting works on the shared collection in place, so callers see the new order as
            // well.
            if (sort == true)
            {
                oc.Sort();
            }

            // BeginUpdate stops the control redrawing for every item added, until EndUpdate is
            // called.
            cb.BeginUpdate();
            cb.Items.Clear();

            if (addNullItem == true)
            {
                // The empty item sits at index 0, and it is chosen below when the selected object
                // is not in the list.
                cb.Items.Insert(0, NullItem.Empty);
            }

            for (int k = 0; k < oc.Count; k++)
            {
                cb.Items.Add(oc[k]);
            }

            cb.SelectedItem = selected;

            // Without a null item and no match, nothing is selected.
            if (cb.SelectedIndex == -1)
            {
                if (addNullItem)
                {
                    cb.SelectedIndex = 0;
                }
            }
            cb.EndUpdate();
        }

        internal static void PushBaseItems(Cellar cellar, ComboBox cb, ObjectType type, BaseObject selected, bool addNullItem, bool sort)
        {
            PushBaseItems(cb, cellar.GetCollection((ushort)type), selected, addNullItem, sort);
        }

        // util method for format a multiple string with place holder "{n}, n start at 0", with n params
        public static string Format(string text, params string[] args)
        {
            // Placeholders are replaced in index order by plain text replacement; if an argument
            // itself contains "{n}" for a higher n, that text is replaced in a later pass.
            // Example: Format("{0} of {1}", "3", "12") gives "3 of 12".
            string retval = text;
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    retval = retval.Replace("{" + i.ToString() + "}", args[i]);
                }
            }
            return retval;
        }

		/// <summary>
		/// Return the color representation of the Wine, Color.Empty if Wine parameter is null
		/// </summary>
		public static Color GetWineColor(Wine w)
		{
			if(w == null)
			{
				return Color.Empty;
			}
			// Colour types not listed below give Color.Empty.
			Color c = Color.Empty;
			if(w.WineColor == ColorType.B5)
			{
				c = ColorPreference.Instance.Misc;
			}
			else if(w.WineColor == ColorType.Red)
			{
				c = ColorPreference.Instance.Red;
			}
			else if(w.WineColor == ColorType.White)
			{
				c = ColorPreference.Instance.White;
			}
			else if(w.WineColor == ColorType.Rosy)
			{
				c = ColorPreference.Instance.Rosy;
			}
			else if(w.WineColor == ColorType.Champagne)
			{
				c = ColorPreference.Instance.Yellow;
			}
			else if(w.WineColor == ColorType.Liqueur)	// edition liqueur
			{
				c = ColorPreference.Instance.Liqueur;
			}
			return c;
		}

        public static byte TryParse(string source, byte defaultValue)
        {
            byte retval = defaultValue;
            try
            {
                retval = byte.Parse(source, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
            }
            return retval;
        }

		// added 1.0.1161, replace ',' char with '.' char in the string before converting
		public static float TryParse(string source, float defaultValue)
		{
			float retval = defaultValue;
			try
			{
				// Spaces are removed and commas become points, so "1 234,5" parses as 1234.5
				// whatever the user's culture. A null source throws inside the try, so the default
				// is returned.
				source = source.Replace(" ", "");
				source = source.Replace(",", ".");
				retval = float.Parse(source, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch
			{
			}
			return retval;
		}

        public static int TryParse(string source, int defaultValue)
        {
            int retval = defaultValue;
            try
            {
                retval = int.Parse(source, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
            }
            return retval;
        }

		public static ushort TryParse(string source, ushort defaultValue)
		{
			ushort retval = defaultValue;
			try
			{
				retval = ushort.Parse(source, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch
			{
			}
			return retval;
		}

        // util method for convert string to DateTime, with a defaut DateTime if string can't be converted
		public static DateTime TryParse(string source, DateTime defaultValue)
		{
			DateTime retval = defaultValue;
			try
			{
				// Uses the current culture's date format; parsing fails on text written in another
				// culture's format.
				retval = DateTime.Parse(source);
			}
			catch
			{
			}
			return retval;
		}

		/// <summary>
		/// Parse the string passed as argument and return the equivalent DateTime. 
		/// If the source string can't be parsed, the default value will be returned.
		/// </summary>
		/// <param name="source">The string to parse to DateTime</param>
		/// <param name="defaultValue">The default DateTime to return if parsing exception</param>
		/// <returns>A DateTime equivalent to the source string, defaultValue if parsing fails</returns>
		public static DateTime TryParseEx(string source, DateTime defaultValue)
		{
			DateTime retval = defaultValue;
			try
			{
				retval = DateTime.Parse(source);
			}
			catch
			{
			}
			return retval;
		}

		/// <summary>
		/// Only the listed characters become underscores; other characters that Windows rejects in
		/// file names pass through.
		/// </summary>
		public static string GetValidFileName(string value)
		{
			// ":", "/", "\", "!", "*", "?", ";", "<", ">", "|", """
			string valid = value;
			valid = valid.Replace(":", "_");
			valid = valid.Replace("/", "_");
			valid = valid.Replace(@"\", "_");
			valid = valid.Replace("!", "_");
			valid = valid.Replace("*", "_");
			valid = valid.Replace("?", "_");
			valid = valid.Replace(";", "_");
			valid = valid.Replace("<", "_");
			valid = valid.Replace(">", "_");
			valid = valid.Replace("|", "_");
			valid = valid.Replace("\"", "_");

			return valid;
		}

		/// <summary>
		/// The path is joined by simple concatenation, so it must end with a separator.
		/// </summary>
		public static string GetUniqueFileName(string path, string filename, string extension)
		{
			// default for extension param
			if(extension == null)
			{
				extension = ".pdf";
			}

			// first clean up filename
			string valid = filename;
			valid = valid.Replace(":", "_");
			valid = valid.Replace("/", "_");
			valid = valid.Replace(@"\", "_");
			valid = valid.Replace("!", "_");
			valid = valid.Replace("*", "_");
			valid = valid.Replace("?", "_");
			valid = valid.Replace(";", "_");
			valid = valid.Replace("<", "_");
			valid = valid.Replace(">", "_");
			valid = valid.Replace("|", "_");
			valid = valid.Replace("\"", "_");

			// then search for a unique name
			string temp = path + valid + extension;
			int i = 1;
			while(File.Exists(temp))
			{
				temp = path + valid + i.ToString() + extension;
				i++;
			}
			return temp;
		}

        public static string ToAscii(string value)
        {
            // Null or empty input gives an empty string, never null.
            if (value != null && value != string.Empty)
            {
                StringBuilder sb = new StringBuilder(value.Length);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    bool found = false;
                    // Linear search over the table for every character; characters not in the
                    // table are copied as they are.
                    for (int j = 0; j < __invalidChars.Length; j++)
                    {
                        if (chars[i] == __invalidChars[j])
                        {
                            sb.Append(__replaceChars[j]);
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        sb.Append(chars[i]);
                    }
                }
                return sb.ToString();
            }
            return string.Empty;
        }

		/// <summary>
		/// Only "Y" and "N" are recognised; any other value, including null, gives None.
		/// </summary>
		internal static AlwaysActionType Convert(string value)
		{
			if(value == "Y")
			{
				return AlwaysActionType.Yes;
			}
			else if(value == "N")
			{
				return AlwaysActionType.No;
			}
			return AlwaysActionType.None;
		}

		internal static string Convert(AlwaysActionType action)
		{
			if(action == AlwaysActionType.No)
			{
				return "N";
			}
			else if(action == AlwaysActionType.Yes)
			{
				return "Y";
			}
			// "_" stands for every value other than Yes and No, and the reverse conversion reads
			// it back as None.
			return "_";
		}

        /// <summary>
        /// Fixed display colours that do not follow the user's colour preferences, unlike
        /// GetWineColor.
        /// </summary>
        public static Color TranslateColorType(ColorType color)
        {
            Color c = Color.Empty;
            if (color == ColorType.B5)
            {
                c = Color.FromArgb(1, 223, 0);
            }
            else if (color == ColorType.Red)
            {
                c = Color.FromArgb(182, 39, 39);
            }
            else if (color == ColorType.White)
            {
                c = Color.FromArgb(233, 239, 121);
            }
            else if (color == ColorType.Rosy)
            {
                c = Color.FromArgb(247, 151, 151);
            }
            else if (color == ColorType.Champagne)
            {
                c = Color.Orange;
            }
            else if (color == ColorType.Liqueur) // edition liqueur
            {
                c = Color.FromArgb(193, 128, 233);
            }
            return c;
        }

        public static OperatorType TryParse(string value, OperatorType defaultValue)
        {
            if (value == null || value == string.Empty)
            {
                return defaultValue;
            }
            // Zero, which is also what unparseable text gives, always returns the default.
            int r = Utility.TryParse(value, 0);
            if (r == 0)
            {
                return defaultValue;
            }
            OperatorType o = defaultValue;
            try
            {
                // Casting an int to an enum never throws, so numbers with no matching member come
                // back unchanged and the catch is never reached.
                o = (OperatorType)r;
            }
            catch
            {
                o = defaultValue;
            }
            return o;
        }

        public static OperatorType TryParse(int value, OperatorType defaultValue)
        {
            OperatorType o = defaultValue;
            try
            {
                o = (OperatorType)value;
            }
            catch
            {
                o = defaultValue;
            }
            return o;

        }

		internal static void SetInfoButton(Control parent, string imagePath, string caption, string text)
		{
			// Places an 11×11 info icon just left of the control and shifts the control right so
			// they do not overlap; check boxes need one pixel more vertical offset and three more
			// pixels of shift.
			AdminButton ab = new AdminButton(null, RessourceHelper.GetImage("MibeTo.Application.Resources.info.gif"), ObjectType.Unknow);
			ab.Size = new Size(11,11);
			
			// a little bit ugly, but it does the job...
			if(parent is CheckBox)
			{
				ab.Location = new Point(parent.Location.X - 3, parent.Location.Y + 6);
				parent.Left += 11;
			}
			else
			{
				ab.Location = new Point(parent.Location.X - 3, parent.Location.Y + 5);
				parent.Left += 8;
			}

			// The control must already have a parent, or this throws.
			parent.Parent.Controls.Add(ab);
			OCToolTip ot = null;
			if(imagePath != null)
			{
				ot = new OCToolTip(caption, text, RessourceHelper.GetImage(imagePath));
			}
			else
			{
				ot = new OCToolTip(caption, text, null);
			}

			ToolTipHelper.Set(ab, ot);

			ab.BringToFront();
		}

		// substring to 3 char
		public static string GetMonthFormat(string month)
		{
			// Names of three characters or fewer, null and empty are returned unchanged.
			if(month != null && month != string.Empty && month.Length > 3)
			{
				return month.Substring(0, 3);
			}
			return month;
		}

		// format a date in term of the selected period
		public static string GetDateFormat(DateTime date, PeriodType period)
		{
			if(period == PeriodType.Month)
			{
				string month =  date.ToString("MMM");
				if(month.Length > 3)
				{
					month = month.Substring(0, 3);
				}
				return month;
			}
			else if(period == PeriodType.Quarter)
			{
				// Months 1–3 give quarter 1, 4–6 give 2, and so on. Example: 15 August 2023 gives
				// "23t3".
				int mounth = System.Convert.ToInt32(Math.Ceiling((double)date.Month / 3));
				string result =  (date.ToString("yy") + "t" + mounth.ToString());
				return result;
			}
			else if(period == PeriodType.Year)
			{
				return date.ToString("yyyy");
			}

			return string.Empty;
		}

		public static DateTime GetStartDateFromPeriod(PeriodType period)
		{
			// The start is based on today's date, so the result changes with the clock.
			DateTime date = DateTime.Now;
			// force the day to one
			date = new DateTime(date.Year, date.Month, 1);

			if(period == PeriodType.Month)
			{
				// Eleven months back from the first of the current month covers twelve monthly
				// points, this month included.
				date = date.AddMonths(-11);
			}
			else if(period == PeriodType.Quarter)
			{
				int quarterMounth = date.Month;

				// The month is rounded up to the next start of a block of three months (January,
				// April, July, October); the first of January stays. Example: in June the date
				// moves to 1 July, then 24 months back.
				if(quarterMounth > 10)
				{
					// November, December, on commence a janvier
					date = new DateTime(date.Year+1, 1, 1);
				}
				else if(quarterMounth > 7)
				{
					// August to October
					date = new DateTime(date.Year, 10, 1);
				}
				else if(quarterMounth > 4)
				{
					// May to July
					date = new DateTime(date.Year, 7, 1);
				}
				else if(quarterMounth > 1)
				{
					// February to April
					date = new DateTime(date.Year, 4, 1);
				}

				date = date.AddMonths(-24);
			}
			else if(period == PeriodType.Year)
			{
				date = new DateTime(date.Year, 1, 1);
				// 96 months is eight years back from the first of January of this year.
				date = date.AddMonths(-96);
			}
			return date;
		}

		public static PeriodType GetPeriodFromDate(DateTime date)
		{
			// Dates inside the monthly window are charted by month, older ones inside the
			// quarterly window by quarter, and the rest by year.
			DateTime d = Utility.GetStartDateFromPeriod(PeriodType.Month);
			if(date >= d)
			{
				return PeriodType.Month;
			}

			d = Utility.GetStartDateFromPeriod(PeriodType.Quarter);
			if(date >= d)
			{
				return PeriodType.Quarter;
			}

			return PeriodType.Year;
		}

		// set the time of the date passed as param depending on the passed PeriodType
		public static void SetDateIncrement(ref DateTime date, PeriodType period)
		{
			if(period == PeriodType.Month)
			{
				date = date.AddMonths(1);
			}
			else if(period == PeriodType.Quarter)
			{
				date = date.AddMonths(3);
			}
			else if(period == PeriodType.Year)
			{
				date = date.AddMonths(12);
			}
		}

		// retrieve the notation setting
		public static NotationType GetNotation(IApplication app)
		{
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}
			// value cannot be NullOrEmpty, because it is set in the configuration file
			string value = app.AppSettings["Env"]["Notation"];
			// Anything other than "100" or "10", including null, means the 20-point scale.
			if(value == "100")
			{
				// 100 points notation
				return NotationType.H100;
			}
			else if(value == "10")
			{
				// 10 points notation + 2 decimal
				return NotationType.H10;
			}
			return NotationType.H20;
		}

		// retrieve the notation setting
		public static WineNotationType GetWineNotation(IApplication app)
		{
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}
			// value cannot be NullOrEmpty, because it is set in the configuration file
			string value = app.AppSettings["Env"]["Notation"];
			if(value == "100")
			{
				// 100 points notation
				return WineNotationType.H100;
			}
			else if(value == "10")
			{
				// 10 points notation + 2 decimal
				return WineNotationType.H10;
			}
			return WineNotationType.H20;
		}

		/// <summary>
		/// Colour types without their own resource, including B5, use the misc label.
		/// </summary>
		public static string GetColorString(IApplication app, ColorType c)
		{
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}
			// first handle all standard types
			if(c == ColorType.Red)
			{
				return app.GetResourceString("WINE_COLOR_RED");
			}
			else if(c == ColorType.Rosy)
			{
				return app.GetResourceString("WINE_COLOR_ROSY");
			}
			else if(c == ColorType.White)
			{
				return app.GetResourceString("WINE_COLOR_WHITE");
			}
			else if(c == ColorType.Champagne)
			{
				return app.GetResourceString("WINE_COLOR_CHAMP");
			}
			else if(c == ColorType.Liqueur)
			{
				return app.GetResourceString("WINE_COLOR_LIQUEUR");
			}
			// else -> misc and other color specification ?
			return app.GetResourceString("WINE_COLOR_MISC");
		}

		// delete a file and return the success status is successfull, false id file not found or can't be deleted
		public static bool TryDelete(string fileName)
		{
			if(fileName == null || fileName == string.Empty)
			{
				return false;
			}
			// A missing file counts as failure, not as already deleted.
			if(!File.Exists(fileName))
			{
				return false;
			}
			bool retval = true;
			try
			{
				File.Delete(fileName);
			}
			catch
			{
				retval = false;
			}
			return retval;
		}

		/// <summary>
		/// Returns true only when a warning was shown to the user; responses that callers handle
		/// themselves, or that have no message, return false.
		/// </summary>
		public static bool HandleGWSResponse(IApplication app, GWSResponseType response)
		{
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}
			
			// some response are for handling just in the code, because we need specific behavior
			// for those response
			if(response == GWSResponseType.ArgumentError ||
				response == GWSResponseType.AvailableWineBatchResult ||
				response == GWSResponseType.AvailableWineBatchResult || 
				response == GWSResponseType.EmptyResult )
			{
				return false;
			}

			// here we should translate all ResourceStringType enum value to string for message box message to the user.
			// the string ressources should be under the name "GWSRESPONSE_" + enumvalue
			string message = null;
			switch(response)
			{
				case GWSResponseType.ServiceUnavailable:
				case GWSResponseType.AccessDenied:
				case GWSResponseType.ActivationNeeded:
				case GWSResponseType.ActivationNeededEx:
				case GWSResponseType.InvalidGWSKey:
				case GWSResponseType.GWSKeyNotFound:
				case GWSResponseType.AccountLocked:
					// The resource key is the enum member name, so renaming a member needs a
					// matching resource.
					message = app.GetResourceString(response.ToString());
					break;
			}

			// if not null -> found a message for the passed enum value, so show the message
			if(message != null)
			{
				app.ShowMessage("MibeTo", message, MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Any value other than "USD" or "CAD" falls back to euros. Unlike the other helpers, app
		/// is not checked for null.
		/// </summary>
		public static GWSCurrencyType GetGWSCurrency(IApplication app)
		{
			// value cannot be NullOrEmpty, because it is set in the configuration file
			string val = app.AppSettings["gws"]["currency"];
			if(val == "USD")
			{
				return GWSCurrencyType.USD;
			}
			else if(val == "CAD")
			{
				return GWSCurrencyType.CAD;
			}
			return GWSCurrencyType.EUR;
		}

		public static void FillWineCheckedItems(CheckedItemCollection items, IApplication app)
		{
			if(items == null)
			{
				throw new ArgumentNullException("items");
			}
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}

			if(app.ActiveCellar == null)
			{
				return;
			}

			ObjectCollection col = app.ActiveCellar.GetCollection((ushort)ObjectType.Wine);
			for(int i=0; i<col.Count; i++)
			{
				// Every item in the wine collection is assumed to be a Wine, or the cast throws. A
				// year of zero or less is not shown.
				Wine w = (Wine)col[i];
				if(w.Year > 0)
				{
					items.Add(new CheckedItem(w, w.Name.Trim() + " (" + w.Year.ToString() + ")"));
				}
				else
				{
					items.Add(new CheckedItem(w, w.Name.Trim()));
				}
			}
		}

		public static void FillRackCheckedItems(CheckedItemCollection items, IApplication app)
		{
			if(items == null)
			{
				throw new ArgumentNullException("items");
			}
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}

			if(app.ActiveCellar == null)
			{
				return;
			}

			ObjectCollection col = app.ActiveCellar.GetCollection((ushort)ObjectType.Rack);
			for(int i=0; i<col.Count; i++)
			{
				Rack r = (Rack)col[i];
				items.Add(new CheckedItem(r, r.Name.Trim()));
			}
		}

		public static void FillNoteCheckedItems(CheckedItemCollection items, IApplication app)
		{
			if(items == null)
			{
				throw new ArgumentNullException("items");
			}
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}

			if(app.ActiveCellar == null)
			{
				return;
			}

			ObjectCollection col = app.ActiveCellar.GetCollection((ushort)ObjectType.Wine);
			for(int i=0; i<col.Count; i++)
			{
				// first get the wine note
				Wine w = (Wine)col[i];
				for(int j=0; j<w.Notes.Count; j++)
				{
					Note n = (Note)w.Notes[j];
					if(w.Year == 0)
					{
						items.Add(new CheckedItem(n, n.CreationTime.ToShortDateString() + " " + n.Name.Trim() + " (" + w.Name.Trim() + ")"));
					}
					else
					{
						items.Add(new CheckedItem(n, n.CreationTime.ToShortDateString() + " " + n.Name.Trim() + " (" + w.Name.Trim() + ", "+ w.Year.ToString() +")"));
					}
				}
			}
		}

		public static void FillTrackerCheckedItems(CheckedItemCollection items, IApplication app)
		{
			if(items == null)
			{
				throw new ArgumentNullException("items");
			}
			if(app == null)
			{
				throw new ArgumentNullException("app");
			}

			if(app.ActiveCellar == null)
			{
				return;
			}

			// the checked entry in the wine list, will display:
			// "x bouteilles de Chateau des places du roi 1900"
			// "bestmin Chateau des places du roi 1900 en 2008"
			// "consommer pour 2008 Chateau des places du roi 1900"
			// "derniere note pour Chateau des places du roi 1900 en 2008"
			// "ajouter a 2007 Chateau des places du roi 1900"
			ObjectCollection col = app.ActiveCellar.GetCollection((ushort)ObjectType.Tracker);
			for(int i=0; i<col.Count; i++)
			{
				Tracker track = (Tracker)col[i];
				// "_" is only a placeholder. Trackers without a wine, or of a type not handled
				// below, are not added.
				CheckedItem ci = new CheckedItem(track, "_");

				if(track.Wine != null)
				{
					string wine = track.Wine.Name.Trim();
					if(track.Wine.Year != 0)
					{
						wine += " (" + track.Wine.Year + ")";
					}

					if(track.TrackerType == TrackerType.Bottle)
					{
						// Count is the number of rack slots unless the wine is managed by hand, in
						// which case it is the stored bottle count.
						ci.Text = Format(app.GetResourceString("TRACK_ANS_Bottle"), track.Wine.ManualManagement == false ? track.Wine.RackItems.Count.ToString() : track.Wine.Bottles.ToString(), track.CompareValue.ToString(), wine);
					}
					else if(track.TrackerType == TrackerType.BestMin)
					{
						string year = track.CompareValue.ToString();
						// A compare value of 9999 is shown as the resource text for the current
						// year instead of a number.
						if(year == "9999")
						{
							// if the year is 9999, it mean curent year from the first if the list
							year = app.GetResourceString("TRACK_CurrentYear");
						}
						ci.Text = Format(app.GetResourceString("TRACK_ANS_Best"), track.Wine.BestMin.ToString(), year, wine);
					}
					else if(track.TrackerType == TrackerType.ConsumeMin)
					{
						string year = track.CompareValue.ToString();
						if(year == "9999")
						{
							// if the year is 9999, it mean curent year from the first if the list
							year = app.GetResourceString("TRACK_CurrentYear");
						}
						ci.Text = Format(app.GetResourceString("TRACK_ANS_Consume"), track.Wine.ConsumeMin.ToString(), year, wine);
					}
					else if(track.TrackerType == TrackerType.LastNote || track.TrackerType == TrackerType.Date)
					{
						string year = track.CompareValue.ToString();
						if(year == "9999")
						{
							// if the year is 9999, it mean curent year from the first if the list
							year = app.GetResourceString("TRACK_CurrentYear");
						}
						ci.Text = Format(app.GetResourceString("TRACK_ANS_Date"), System.DateTime.Now.Year.ToString(), year, wine);
					}
					items.Add(ci);
				}
			}
		}



    }
}
