/*
 * Reads the fields of one wine element from a service reply and copies them into the cellar's own
 * Wine model. Each property runs a vino-prefixed XPath relative to the wrapped node through
 * GetNodeValue, and returns null when the element is absent. ToMibeTo maps those values onto a
 * Wine. It looks up or creates the country, area, appellation and owner items in the wine's cellar
 * by exact name. DownloadComplete is raised through OnDownloadComplete, which code in this
 * assembly or a subclass can call; GWSWineControl listens for it and then loads the file at
 * LocalPath.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Runtime.CompilerServices;
using MibeTo.Live.Framework;
using MibeTo.Messaging;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de GWSWine.
	/// </summary>
	public class GWSWine
	{
		private const ObjectType CountryType = ObjectType.Country;
		private const ObjectType AppellationType = ObjectType.Appellation;
		private const ObjectType AreaType = ObjectType.Area;
		private const ObjectType OwnerType = ObjectType.Owner;

		private string localPath;
		private EventHandler downloadComplete;
		private XmlNamespaceManager nsmgr = null;
		private XmlNode node = null;

		/// <summary>
		/// The namespace manager is not checked; it must map the vino prefix, as the one from
		/// GWSSimpleQuery does, or every XPath query here throws.
		/// </summary>
		public GWSWine(XmlNode node, XmlNamespaceManager nsmgr)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			this.node = node;
			this.nsmgr = nsmgr;
		}

		public string Name
		{
			get
			{
				return GetNodeValue("vino:name");
			}
		}
		public string Id
		{
			get
			{
				return GetNodeValue("vino:vintage/vino:bottle/vino:refcode");
			}
		}
		public string Region
		{
			get
			{
				return GetNodeValue("vino:origin/vino:geographicregion");
			}
		}
		public string Appellation
		{
			get
			{
				return GetNodeValue("vino:origin/vino:wineregion");
			}
		}
		/// <summary>
		/// Type and Color read the same element.
		/// </summary>
		public string Type
		{
			get
			{
				return GetNodeValue("vino:winetype/vino:winetype");
			}
		}
		public string Country
		{
			get
			{
				return GetNodeValue("vino:origin/vino:country/vino:name");
			}
		}
		public ushort Year
		{
			get
			{
				// A missing or empty year gives 0; text that is not a whole number from 0 to 65535
				// makes ToUInt16 throw.
				string value = GetNodeValue("vino:vintage/vino:year");
				if (value == null || value == string.Empty)
					return 0;

				return System.Convert.ToUInt16(value);
			}
		}
		public string LocalPath
		{
			get { return this.localPath; }
			set { this.localPath = value; }
		}
		/// <summary>
		/// Looks for the label in the temp folder under the file name of the image URL. A URL
		/// ending in /labels/x.jpg maps to the temp path plus x.jpg, and the path is returned only
		/// if that file exists.
		/// </summary>
		public string LocalPathEx
		{
			get
			{
				string imgUrl = this.ImageUrl;
				if (imgUrl == null)
					return null;
			
				imgUrl = Path.GetFileName(imgUrl);
				string fullImgPath = Path.Combine(Path.GetTempPath(), imgUrl);
				if (!File.Exists(fullImgPath))
					return null;

				return fullImgPath;
			}
		}
		public string ImageUrl
		{
			get
			{
				string url = GetNodeValue("vino:vintage/vino:bottlelabel/vino:imageurl");
				if (url != null)
				{
					// Removes a host prefix that was glued in front of an already absolute http
					// URL, leaving only the inner URL.
					url = url.Replace("http://www.globalwinestocks.comhttp","http");
				}
				return url;
			}
		}
		public bool HasImage
		{
			get
			{
				// True whenever the imageurl element exists, even if its text is empty.
				return (this.ImageUrl != null);
			}
		}

		public event EventHandler DownloadComplete
		{
			// Add and remove lock on the instance, so handlers can be attached and detached from
			// several threads.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				downloadComplete += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				downloadComplete -= value;
			}
		}

		/// <summary>
		/// Handlers run on the calling thread; GWSWineControl moves to its UI thread by itself.
		/// </summary>
		protected internal virtual void OnDownloadComplete()
		{
			if (downloadComplete != null)
				downloadComplete(this, EventArgs.Empty);
		}

		public float Price
		{
			get
			{
				string price = GetNodeValue("vino:vintage/vino:bottle/vino:price/vino:pricevalue");
				if (price == null || price == string.Empty)
					return 0f;

				// Parsed with the invariant culture, so 12.50 reads as 12.5 whatever the user's
				// locale; a missing price gives 0.
				return System.Convert.ToSingle(price, CultureInfo.InvariantCulture);
			}
		}

		public string PriceType
		{
			get
			{
				return GetNodeValue("vino:vintage/vino:bottle/vino:price/vino:pricetype");
			}
		}

		public string Color
		{
			get
			{
				return GetNodeValue("vino:winetype/vino:winetype");
			}
		}

		public string Producer
		{
			get
			{
				return GetNodeValue("vino:producer/vino:name");
			}
		}

		public string ProducerAddress1
		{
			get
			{
				return GetNodeValue("vino:producer/vino:address/vino:street1");
			}
		}

		public string ProducerPostalCode
		{
			get
			{
				return GetNodeValue("vino:producer/vino:address/vino:postalcode");
			}
		}

		public string ProducerCity
		{
			get
			{
				return GetNodeValue("vino:producer/vino:address/vino:city");
			}
		}
		public string ProducerPhone
		{
			get
			{
				return GetNodeValue("vino:producer/vino:communication/vino:telephone");
			}
		}
		public string ProducerFax
		{
			get
			{
				return GetNodeValue("vino:producer/vino:communication/vino:faxsimile");
			}
		}
		public string ProducerEmail
		{
			get
			{
				return GetNodeValue("vino:producer/vino:communication/vino:email");
			}
		}
		public string ProducerWebSite
		{
			get
			{
				return GetNodeValue("vino:producer/vino:communication/vino:website");
			}
		}

		private string GetNodeValue(string path)
		{
			// InnerText joins the text of all descendants; an element that exists but is empty
			// returns an empty string, not null.
			XmlNode tmp = this.node.SelectSingleNode(path,this.nsmgr);
			if (tmp == null)
				return null;

			return tmp.InnerText;
		}

		// Apply Wine properties to specified Wine instance
		public void ToMibeTo(Wine wine)
		{
			if (wine == null)
				throw new ArgumentNullException("wine");

			// Name
			wine.Name = this.Name;

			// Year
			ushort year = this.Year;
			// A year of 0 means missing and leaves the wine's year unchanged, and 9999 and above
			// are skipped as well.
			if (year != 0 && year < 9999)
				wine.Year = year;
               
			// Reference
			wine.Reference = this.Id;

			// Price
			wine.EvaluatePrice = this.Price;

			// Country
			// Search for the appropriate country, create it if not exists
			Country country = (Country)this.GetBaseObject(CountryType, this.Country, wine);
			// A missing or blank name makes GetBaseObject return null, and that null is assigned
			// to the wine's field.
			wine.Country = country;

			// Region
			// Search for the appropriate region, create it if not exists
			Area region = (Area)this.GetBaseObject(AreaType, this.Region, wine);
			wine.Area = region;

			// Appellation
			// Search for the appropriate appellation, create it if not exists
			Name app = (Name)this.GetBaseObject(AppellationType, this.Appellation, wine);
			wine.Appellation = app;

			// Color
			string color = this.Color;
			// Matching is exact and case-sensitive. The five Champagne and sparkling labels all
			// map to Vinsparkling, and any other text, including null, gives Others.
			if (color == "Red wine")
				wine.WineColor = ColorType.Red;
            else if (color == "Rosé wine")
				wine.WineColor = ColorType.Rose;
            else if (color == "White wine")
				wine.WineColor = ColorType.White;
            else if (color == "Champagne Brut")
				wine.WineColor = ColorType.Vinsparkling;
            else if (color == "Champagne Sec")
				wine.WineColor = ColorType.Vinsparkling;
            else if (color == "Champagne Demi-Sec")
				wine.WineColor = ColorType.Vinsparkling;
            else if (color == "Sparkling")
				wine.WineColor = ColorType.Vinsparkling;
            else if (color == "Champagne Rosé")
				wine.WineColor = ColorType.Vinsparkling;
            else if (color == "Moelleux")
				wine.WineColor = ColorType.LiquorousWine;
			else
				wine.WineColor = ColorType.Others;

			// Producer
            Owner owner = this.GetOwner(this.Producer, wine);
            // Contact fields are overwritten on existing owners too, and a field absent from the
            // reply becomes null; Save then stores new and existing owners alike.
            if (owner != null)
            {
                owner.Address1 = this.ProducerAddress1;
                owner.ZipCode = this.ProducerPostalCode;
                owner.City = this.ProducerCity;
                owner.Email = this.ProducerEmail;
                owner.Web = this.ProducerWebSite;
                owner.Fax = this.ProducerFax;
                owner.Phone = this.ProducerPhone;
                owner.Save();

                wine.Owner = owner;
            }
        }

        /// <summary>
        /// Returns null for a null or blank name, reuses the first owner whose name equals
        /// searchName exactly, and otherwise creates one with the trimmed name.
        /// </summary>
        private Owner GetOwner(string searchName, Wine target)
        {
            if (searchName == null)
                return null;

            if (searchName.Trim() == string.Empty)
                return null;

            // lookup for Item
            ObjectCollection col = target.Cellar.GetCollection(OwnerType);
            if (col != null)
            {
                // Search for an existing item
                for (int i = 0; i < col.Count; i++)
                {
                    Owner owner = (Owner)col[i];
                    if (owner.Name == searchName)
                        return (Owner)col[i]; // found
                }
            }

            // Create a new item
            Owner newOwner = (Owner)target.Cellar.CreateItem(OwnerType);
            newOwner.Name = searchName.Trim();

            // The new owner is not saved here; ToMibeTo saves it after filling the contact
            // fields.
            return newOwner;
        }

		/// <summary>
		/// Scans the cellar's collection of the given type in order and returns the first item
		/// whose name equals searchName exactly. If none matches, it creates an item with the
		/// trimmed name and saves it at once, so each call with an unknown name adds an item to the
		/// cellar.
		/// </summary>
		private BaseItem GetBaseObject(ObjectType type, string searchName, Wine target)
        {
			if (searchName == null)
				return null;

			if (searchName.Trim() == string.Empty)
				return null;

			// lookup for Item
			ObjectCollection col = target.Cellar.GetCollection(type);
			if (col != null)
			{
				// Search for an existing item
				for (int i=0;i<col.Count;i++)
				{
					BaseItem item  = (BaseItem)col[i];
					if(item.Name == searchName)
						return (BaseItem)col[i]; // found
				}
			}
			
			// Create a new item
			BaseItem newItem = (BaseItem)target.Cellar.CreateItem(type);
			newItem.Name = searchName.Trim();
			newItem.Save();
			
			return newItem;
		}
	}
}
