using System;
using System.Xml;

namespace MibeTo.Application
{
	/// <summary>
	///  classe permettant de lire et parser le fichier XML aide
	/// </summary>
	internal class HelpCenterReader
	{
		// Content const
		private const string NODE_TOPIC = "T";
		private const string NODE_CONTENT = "C";

		private string m_fileName = @"C:\Developpement\perso\Analyse MibeTo\Help.xml";
		private HelpComponent m_root = null;
		
		internal HelpCenterReader( string fileName )
		{
			m_fileName = fileName;
		}

		public bool ParseFile()
		{
			// Sans fichier d'aide, le volet reste vide (la lecture se fait sur un fil de fond)
			if (!System.IO.File.Exists(m_fileName)) return false;

			// Ouverture du fichier
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(m_fileName);
			}
			catch (System.IO.IOException)
			{
				return false;
			}
			catch (XmlException)
			{
				return false;
			}

			// Parse datas files
			XmlNodeList nodes = doc.GetElementsByTagName("HelpCenter");

			// creation du root
			m_root = new HelpTopic("Centre d'aide et de support");

			for(int i=0;i<nodes.Count;i++)
				ParseNode(nodes[i],m_root);
			
			doc = null;
			return true;
		}

		private void ParseNode( XmlNode node, HelpComponent component )
		{
			XmlNodeList nodes = node.ChildNodes;
			for(int i=0;i<nodes.Count;i++)
			{
				HelpComponent current = null;
				if ( nodes[i].NodeType != XmlNodeType.Element )
					continue;

				if ( nodes[i].Attributes["Type"].Value == "T" )
				{
					current = new HelpTopic(nodes[i].Attributes["Name"].Value);
				}
				else
				{
					XmlAttribute keywords = nodes[i].Attributes["keywords"];
					current = new HelpContent(nodes[i].Attributes["Name"].Value,nodes[i].Attributes["Link"].Value, keywords != null ? keywords.Value : string.Empty);
				}

				component.Add(current);
				ParseNode(nodes[i],current);
			}
		}

		#region Properties

		/// <summary>
		/// Get help custom root
		/// </summary>
		internal HelpComponent Root
		{
			get
			{
				return m_root;
			}
		}

		#endregion
	}
}
