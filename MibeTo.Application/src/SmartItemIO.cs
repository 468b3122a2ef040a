/*
 * Loads and saves smart items as an XML file of SmartItem elements, each with SystemId, Name and
 * Enabled attributes. Fill appends the items it reads to a given collection. Save rewrites the
 * whole file from a collection, writing Enabled as 1 or 0 so that Fill can read it back.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace MibeTo.Application
{
	/// <summary>
	/// Définit une classe permettant la gestion des éléments du Bureau enregistrés.
	/// </summary>
	internal class SmartItemIO
	{
		#region Members

		private string m_filePath = null;

		#endregion

		#region Constructors
 
		public SmartItemIO( string filePath )
		{
			if( filePath == null )
			{
				throw( new ArgumentNullException( "filePath" ) );
			}

			m_filePath = filePath;
		}

		#endregion

		#region Properties

		public string FilePath
		{
			get
			{
				return m_filePath;
			}
		}

		#endregion

		#region Methods

		#region Internal methods

		internal void Fill( SmartItemCollection smartItems )
		{
			// A missing file is not an error; the collection is left unchanged.
			if( File.Exists( FilePath ) == false )
			{
				return;
			}

			XmlTextReader xtr = null;

			try
			{
				xtr = new XmlTextReader( FilePath );
				// With no resolver, external resources such as DTDs are not fetched while reading.
				xtr.XmlResolver = null;
				xtr.WhitespaceHandling = WhitespaceHandling.None;
			
				while( xtr.Read() ) 
				{
					if( xtr.NodeType == XmlNodeType.Element && xtr.Name == "SmartItem" )
					{
						SmartItem item = new SmartItem( xtr.GetAttribute( "SystemId" ), xtr.GetAttribute( "Name" ) );

						// Only the exact value 0 disables an item; a missing or different value
						// keeps the default, enabled.
						if( xtr.GetAttribute("Enabled") == "0" )
						{
							item.Enabled = false;
						}

						smartItems.Add( item );
					}
				}
			}
			catch
			{
				// Any failure empties the whole collection, including items it held before the
				// call. One such failure is a missing SystemId or Name attribute, which makes the
				// SmartItem constructor throw.
				smartItems.Clear();

				EventLog.Write("SmartItemsIO :: Error LoadXML");
			}
			finally
			{
				if( xtr != null ) 
				{
					xtr.Close(); 
				}
			}
		}


		internal void Save( SmartItemCollection smartItems )
		{
			bool fileExist = false;

			try
			{
				File.Delete( FilePath );
			}
			catch
			{
				fileExist = true;
			}

			// If the old file could not be deleted, nothing is written and the method returns
			// quietly.
			if( fileExist == false )
			{
				XmlTextWriter xtw = null;

				try 
				{
					xtw = new XmlTextWriter( FilePath, Encoding.UTF8 ); 
					xtw.Formatting = Formatting.Indented;
					xtw.WriteStartDocument();
					xtw.WriteStartElement( "SmartItems" );

					for( int i = 0; i < smartItems.Count; i++ )
					{
						xtw.WriteStartElement( "SmartItem" );
						xtw.WriteAttributeString( "SystemId", smartItems[i].SystemId );
						xtw.WriteAttributeString( "Name", smartItems[i].Name );
						xtw.WriteAttributeString( "Enabled", smartItems[i].Enabled == true ? "1" : "0" );
						xtw.WriteEndElement();
					}

					xtw.WriteEndElement();
					xtw.WriteEndDocument();
				}
				finally
				{
					if( xtw != null ) 
					{
						xtw.Close(); 
					}
				}
			}
		}

		#endregion


		#endregion
	}
}
