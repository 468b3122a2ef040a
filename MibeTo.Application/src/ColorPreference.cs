/*
 * Holds one display color for each of six wine kinds, and each setter swaps Color.Empty for that
 * kind's built-in default. Every set raises Changed. Update writes the six colors into the
 * "winecolors" settings section as ARGB integers in decimal text. Load reads them back through
 * Utility.TryParse and skips any value that comes back as 0. A shared Instance exists, but the
 * constructor is public, so separate instances can also be made.
 */
using System;
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// The display colors for each kind of wine.
	/// </summary>
	public sealed class ColorPreference
	{
        public static ColorPreference Instance
        {
            get { return instance; }
        }

		private Color white = WhiteColor;
		private Color red = RedColor;
		private Color rosy = RosyColor;
		private Color yellow = YellowColor;
		private Color liqueur = LiqueurColor;
        private Color misc = MiscColor;

		private static readonly System.Drawing.Color WhiteColor   = Color.FromArgb(233, 239, 121);
		private static readonly System.Drawing.Color RedColor     = Color.FromArgb(182, 39, 39);
		private static readonly System.Drawing.Color RosyColor    = Color.FromArgb(247, 151, 151);
		private static readonly System.Drawing.Color YellowColor  = Color.Orange;
		private static readonly System.Drawing.Color LiqueurColor = Color.FromArgb(193, 128, 233);
        private static readonly System.Drawing.Color MiscColor = Color.FromArgb(0x01, 0xdf, 0x00);

        /// <summary>
        /// Static fields are set in textual order, so this must stay below the default colors. If
        /// it were declared earlier, the instance fields would copy still-unset statics and start
        /// as Color.Empty.
        /// </summary>
        private static ColorPreference instance = new ColorPreference();

		/// <summary>
		/// Default constructor
		/// </summary>
		public ColorPreference()
		{
		}

        public event EventHandler Changed;

        /// <summary>
        /// Each Empty assignment goes through a setter that restores the default, so Changed fires
        /// six times here.
        /// </summary>
        public void Reset()
        {
            this.Liqueur = Color.Empty;
            this.Misc = Color.Empty;
            this.Rosy = Color.Empty;
            this.Red = Color.Empty;
            this.Yellow = Color.Empty;
            this.White = Color.Empty;
        }

		/// <summary>
		/// Stores the current color scheme in the settings.
		/// </summary>
		/// <param name="app"></param>
		public void Update(IApplication app)
		{
            if( app == null )
            {
                throw new ArgumentNullException("app");
            }

            // Only the section values are set here; nothing in this method writes them to disk.
            // For example, the default red 182, 39, 39 has ARGB 0xFFB62727 and is stored as
            // "-4839641".
            Section sect = app.AppSettings["winecolors"];
            sect["white"] = this.White.ToArgb().ToString();
            sect["red"] = this.Red.ToArgb().ToString();
            sect["misc"] = this.Misc.ToArgb().ToString();
            sect["yellow"] = this.Yellow.ToArgb().ToString();
            sect["liqueur"] = this.Liqueur.ToArgb().ToString();
            sect["rosy"] = this.Rosy.ToArgb().ToString();
		}

        /// <summary>
        /// Loads current color scheme from the settings file.
        /// </summary>
        /// <param name="app"></param>
        public void Load(IApplication app)
        {
            if( app == null )
            {
                throw new ArgumentNullException("app");
            }

            int temp;
            // An empty "white" entry is taken to mean nothing was saved, and the other five keys
            // are not read at all.
            if(app.AppSettings["winecolors"]["white"] == String.Empty )
            {
                return;
            }

            // A parsed value of 0 leaves the current color in place. As a result, a saved fully
            // transparent black (ARGB 0) can never be loaded.
            temp = Utility.TryParse(app.AppSettings["winecolors"]["white"],0);
            if( temp != 0 )
            {
               this.White= Color.FromArgb(temp);
            }
            temp = Utility.TryParse(app.AppSettings["winecolors"]["red"],0);
            if( temp != 0 )
            {
                this.Red = Color.FromArgb(temp);
            }

            temp = Utility.TryParse(app.AppSettings["winecolors"]["rosy"],0);
            if( temp != 0 )
            {
                this.Rosy = Color.FromArgb(temp);
            }

            temp = Utility.TryParse(app.AppSettings["winecolors"]["yellow"],0);
            if( temp != 0 )
            {
                this.Yellow = Color.FromArgb(temp);
            }

            temp = Utility.TryParse(app.AppSettings["winecolors"]["liqueur"],0);
            if( temp != 0 )
            {
                this.Liqueur =Color.FromArgb(temp);
            }

            temp = Utility.TryParse(app.AppSettings["winecolors"]["misc"],0);
            if( temp != 0 )
            {
                this.Misc = Color.FromArgb(temp);
            }
        }

		public Color White
		{
			get 
			{
				return white;
			}
			set 
			{
				// Color equality also compares name and state, so only Color.Empty itself brings
				// back the default. Color.FromArgb(0) is kept as given.
				if(value == Color.Empty)
				{
					white = WhiteColor;
				}
				else
				{
					white = value;
				}
                OnChanged();
			}
		}

		public Color Red
		{
			get 
			{
				return red;
			}
			set 
			{
				if(value == Color.Empty)
				{
					red = RedColor;
				}
				else
				{
					red = value;
				}

                OnChanged();
			}
		}

        /// <summary>
        /// Raised on every set, even when the new value equals the old one.
        /// </summary>
        void OnChanged()
        {
           if(Changed != null)
           {
              Changed(this,EventArgs.Empty);
           }
        }

		public Color Rosy
		{
			get 
			{
				return rosy;
			}
			set 
			{
				if(value == Color.Empty)
				{
					rosy = RosyColor;
				}
				else
				{
					rosy = value;
				}
                OnChanged();
			}
		}

		public Color Yellow
		{
			get 
			{
				return yellow;
			}
			set 
			{
				if(value == Color.Empty)
				{
					yellow = YellowColor;
				}
				else
				{
					yellow = value;
				}
                OnChanged();
			}
		}

		public Color Liqueur
		{
			get 
			{
				return liqueur;
			}
			set 
			{
				if(value == Color.Empty)
				{
					liqueur = LiqueurColor;
				}
				else
				{
					liqueur = value;
				}
                OnChanged();
			}
		}

        public Color Misc
        {
            get
            {
                return misc;
            }
            set
            {
                if( value == Color.Empty)
                {
                    misc = MiscColor;
                }
                else
                {
                    misc = value;
                }
                OnChanged();
            }
        }
	}
}
