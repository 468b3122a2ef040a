/*
 * Holds one request to the wine service and the raw reply, and turns that reply into wine objects.
 * The builder sets Query to the URL-encoded XML request. Once the reply arrives, ResponseText is
 * set, and every read of Document parses that text again into a new XmlDocument. Wines reads
 * Document and wraps each wine element it finds in a GWSWine. Each GWSWine shares this query's
 * namespace manager, so its XPath queries can use the vino prefix.
 */
using System;
using System.Web;
using System.Xml;
using System.Collections;
using System.Windows;
using System.Windows.Forms;
using MibeTo.Live.Framework;
using MibeTo.Framework.Core;
using MibeTo.Messaging;

namespace MibeTo.Application 
{
	/// <summary>
	/// Description résumée de GWSSimpleQuery.
	/// </summary>
	public sealed class GWSSimpleQuery : IGWSQuery
	{
		/// <summary>
		/// Created on the first Document read and reused after that; it maps the vino prefix used
		/// by every XPath here and in GWSWine.
		/// </summary>
		private XmlNamespaceManager nsmgr;
		private GWSWrapper parent;
		private string query;
		private string responseText = null;
		private GWSContinent continent = GWSContinent.All;

		public GWSSimpleQuery(GWSWrapper parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
		}

		public GWSWrapper Parent
		{
			get
			{
				return this.parent;
			}
		}
		public XmlDocument Document
		{
			get
			{
				// Null only before a reply is set, because the setter rejects null and empty text;
				// malformed text makes LoadXml throw.
				if (this.responseText == null || this.responseText == string.Empty)
					return null;

				XmlDocument document = new XmlDocument();
				if (this.nsmgr == null)
				{
					this.nsmgr = new XmlNamespaceManager(document.NameTable);
					this.nsmgr.AddNamespace("vino", "http://www.vinoxml.org/XMLschema");
				}
                
				document.LoadXml(this.responseText);
				return document;
			}
		}
		public string Query
		{
			get
			{
				return this.query;
			}
			set
			{
				if (value == null || value == string.Empty)
					throw new ArgumentNullException("Query");

				this.query = value;
			}
		}
		public ArrayList Wines
		{
			get
			{
				ArrayList wines = new ArrayList();

				XmlDocument doc = this.Document;
				if (doc == null)
					return wines;

				// Test if the response is a single wine
				XmlNode singleNode = doc.SelectSingleNode("/vino:wine",this.nsmgr); 
				// A reply whose root is a single wine gives a one-item list.
				if (singleNode != null)
				{
					GWSWine wine = new GWSWine(singleNode, this.nsmgr);
					wines.Add(wine);
				}
				else // Else check if the responses are a bunch of wines
				{
               
					// Otherwise each batchitem under a wineBatch root becomes one entry, and any
					// other root gives an empty list.
					XmlNodeList list = doc.SelectNodes("/vino:wineBatch/vino:batchitem",this.nsmgr); 
					if (list != null)
					{for (int i=0; i<list.Count; i++)
						{
							GWSWine wine = new GWSWine(list[i], this.nsmgr);
							wines.Add(wine);
						}
					}
				}

				return wines;
			}
		}
		public string ResponseText
		{
			get
			{
				return this.responseText;
			}
			set
			{
				if (value == null || value == string.Empty)
					throw new ArgumentNullException("ResponseText");

				this.responseText = value;
			}
		}

		public GWSContinent Continent
		{
			get 
			{
				return this.continent;
			}
			set
			{
				this.continent = value;
			}
		}
	}
}
