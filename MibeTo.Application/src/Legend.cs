using System;
using System.IO;
using System.Xml;
using System.Collections;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	#region CountryLegend
	internal class CountryLegend : DefaultLegend
	{
	
		public CountryLegend(string value)
		{
			// The typed value is kept for Match and GetLegend, while SetValue hands the base class
			// its string form.
			m_value = value;
			SetValue(value);
		}

		#region ILegend Members

		// Surchage de la methode Match de defautLegend.
		// Compare la valeur du pays.
		public override bool Match(Wine w)
		{
			// Both sides are lowered before the base Compare runs, so country matching ignores
			// case; a null country or name throws here.
			return this.Compare(w.Country.Name.ToLower(),m_value.ToLower());
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override  string GetLegend()
		{
			return "Pays " + m_value.ToString();
		}
		#endregion
		private string m_value = string.Empty;
	}
	#endregion

	#region EmptyLegend

	/// <summary>
	/// Legend vide.
	/// </summary>
	internal class EmptyLegend
	{
		public string UserName
		{
			get
			{
				// The quotes are part of the returned text, so the label shows them when
				// displayed.
				return "\"Nouvelle légende\"";
			}
		}
	
		private EmptyLegend()
		{
		}

		/// <summary>
		/// Single shared instance; the private constructor makes this the only EmptyLegend that can
		/// exist.
		/// </summary>
		internal static EmptyLegend Empty = new EmptyLegend();
	}
	#endregion

	#region EvaluatePriceLegend

	/// <summary>
	/// Représente un légende liée au prix d'évaluation des vins.
	/// </summary>
	public class EvaluatePriceLegend : DefaultLegend
	{
	
		public EvaluatePriceLegend(float value)
		{
			m_value = value;
			// The float goes to the base as text using the current culture, so the decimal
			// separator depends on the machine settings.
			SetValue(value.ToString());
		}

		#region ILegend Members

		/// <summary>
		/// Surchage de la methode Match de la classe DefaultLegend.
		/// Compare le prix de la légende et du vin.
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match(Wine w)
		{
			// Compares the float prices directly, without rounding, through the base Compare
			// overload.
			return Compare(w.EvaluatePrice,m_value);
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Prix d'évaluation " + m_value.ToString();
		}
		#endregion
		private float m_value = 0.0f;
	}
	#endregion

	#region LegendReader
	/// <summary>
	/// Lecture des legend.
	/// </summary>
	internal class LegendReader
	{
	
		public LegendReader(string fileName)
		{
			m_fileName = fileName;
		}

		/// <summary>
		/// Always returns false, even when the file was read; callers cannot use the result to tell
		/// success from a missing file.
		/// </summary>
		public bool Read(LegendCollection legends)
		{
			if(File.Exists(m_fileName) == false)
			{
				return false;
			}

			// The collection is cleared only after the file is known to exist, so a missing file
			// leaves the current legends in place.
			legends.Clear();
						
			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader(m_fileName);
				// With no resolver, DTDs and external entities in the file are never fetched.
				reader.XmlResolver = null;

				//Permet de ne pas tenir compte des caractères blancs : espace, tabulation et saut de ligne. 
				reader.WhitespaceHandling = WhitespaceHandling.None;
				while(reader.Read())
				{
					// Only elements named "Legend" are passed to the factory, at any depth; other
					// elements are skipped.
					if((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Legend"))
					{
						//récupère le lecteur approprié.
						ILegend l = LegendFactory.Create(reader);

						// The factory may return null for an entry it does not recognise; such
						// entries are dropped, not reported.
						if(l != null)
						{
							legends.Add(l);
						}
					}
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
				// Sorting runs in finally, so legends added before a parse error are still ordered
				// when the exception leaves.
				legends.Sort();
			}
			return false;
			
		}
		private string m_fileName = string.Empty;
	}
	#endregion

	#region LegendWriter
	/// <summary>
	/// Ecriture du fichier XML.
	/// </summary>
	internal class LegendWriter
	{
		public LegendWriter(string fileName)
		{
			m_fileName = fileName;
		}

		public bool Write(LegendCollection legends)
		{

			// The old file is deleted before the null check, so a null collection still removes
			// the existing file.
			if(File.Exists(m_fileName))
			{
				File.Delete(m_fileName);
			}
			/////////////////////////////////////////////////////////////
			// Si la collection de legend est null impossible d'aller plus loin.
			//
			if(legends == null)
			{
				return false;
			}

			
			XmlTextWriter writer = null;
			try
			{
				//////////////////////////////////////////////////////////////////////
				// encoding est à null
				//
				writer = new XmlTextWriter(m_fileName,null);
				writer.Formatting = Formatting.Indented;
				// en tête du document.
				writer.WriteStartDocument();
				// élement principal.
				writer.WriteStartElement("Legends");

				// Each legend is written by the factory in collection order, all as children of
				// the single Legends root.
				for(int i=0;i<legends.Count;i++)
				{
					////////////////////////////////////////////////////////////
					// Le writer aproprié est récupéré par la factory.
					LegendFactory.Write(legends[i],writer);
				}

				// fin de l'élement principal.
				writer.WriteEndElement();
				// fin du document.
				writer.WriteEndDocument();
			}
			finally
			{
				if(writer != null)
				{
					writer.Close();
				}
			}
			return true;
		}

		private string m_fileName = string.Empty;
	}
	#endregion

	#region MultipleLegend
	/// <summary>
	/// Représente un ensemble de légendes.
	/// </summary>
	internal class MultipleLegend : DefaultLegend
	{
		/// <summary>
		/// Holds ILegend items; entries are cast on use, so adding anything else fails only at
		/// Match time.
		/// </summary>
		private ArrayList m_legends = new ArrayList();

		/// <summary>
		///	Constructeur par défaut
		/// </summary>
		public MultipleLegend() : base()
		{
		}

		/// <summary>
		/// Ajoute une légende dans la liste des légendes courantes.
		/// </summary>
		/// <param name="legend"></param>
		public void Add(ILegend legend)
		{
			m_legends.Add(legend);
		}

		/// <summary>
		///	Accès à la liste de légendes.
		/// </summary>
		internal ArrayList Legends
		{
			get
			{
				return m_legends;
			}
		}

		#region ILegend Members

		// Surcharge de la méthode match de la classe de base.
		// L'operation match est un AND entre toutes les 
		// légendes instances du tableau de légendes.
		public override bool Match(Wine w)
		{
			// An empty list matches every wine, and the loop stops at the first legend that fails.
			bool currentMatching = true;
			for(int i=0;i<m_legends.Count;i++)
			{
				currentMatching = ((ILegend)m_legends[i]).Match(w);
				if(currentMatching == false)
					return false;
			}
		
			return true;
		}
		#endregion
	}
	#endregion

	#region NameLegend

	public class NameLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		public NameLegend(string value)
		{
			m_value = value;
			SetValue(value);
		}

		#region ILegend Members
		public override bool Match(Wine w)
		{
            // Case-insensitive on both sides; a wine with a null name throws.
            return Compare(w.Name.ToLower(), m_value.ToLower());
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override  string GetLegend()
		{
            return "Nom " + m_value.ToString();
		}
		#endregion
	}
	#endregion

	#region NoteLegend
	internal class NoteLegend : DefaultLegend
	{
		public NoteLegend(byte note)
		{
			m_note = note;
			SetValue(note.ToString());
		}

		#region ILegend Members
		public override bool Match(Wine w)
		{
			// The stored byte is compared with the wine's general note through the base Compare
			// overload.
			return this.Compare(w.GeneralNote,m_note);
			
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override  string GetLegend()
		{
			return "Note " + m_note.ToString();

		}
		#endregion
		private byte m_note = 0;
	}
	#endregion

	#region OwnerLegend
	public class OwnerLegend : DefaultLegend
	{
		private string m_value = string.Empty;

		public OwnerLegend(string value)
		{
			m_value = value;
			SetValue(value);
		}

		#region ILegend Members
		public override bool Match(Wine w)
		{
            // Matches on the producer's name without regard to case; a wine without an owner
            // throws.
            return Compare(w.Owner.Name.ToLower(), m_value.ToLower());
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override  string GetLegend()
		{
            return "Producteur " + m_value.ToString();
		}
		#endregion
	}
	#endregion

	#region ReferenceLegend
	/// <summary>
	/// Un légende liée au champs référence.
	/// </summary>
	public class ReferenceLegend : DefaultLegend
	{
		public ReferenceLegend(string value)
		{
			m_value = value;
			SetValue(value);
		}

		#region ILegend Members

		/// <summary>
		/// Surcharge de la méthode Match de la classe de base.
		/// Compare la réference des vins.
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public override bool Match(Wine w)
		{
			// The reference is compared case-insensitively; a null reference on the wine throws.
			return Compare(w.Reference.ToLower(),m_value.ToLower());
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Référence " + m_value.ToString();
		}
		#endregion
		private string m_value = string.Empty;
	}
	#endregion

	#region TypeOfWineLegend
	/// <summary>
	/// Un légende liée au cépage.
	/// </summary>
	internal class TypeOfWineLegend : DefaultLegend
	{
		public TypeOfWineLegend(string value)
		{
			m_value = value;
			SetValue(value);
		}

		#region ILegend Members

		/// <summary>
		/// Surcharge de la méthode Match de l'interface Ilegend.
		/// Permet de verifier si un vin correspond à la légende courante.
		/// </summary>
		/// <param name="w">Le vin devant matcher la légende</param>
		/// <returns></returns>
		public override bool Match(Wine w)
		{
            // The grape-variety name is compared case-insensitively; a wine without a Cepage
            // throws.
            return Compare(w.Cepage.Name.ToLower(), m_value.ToLower());
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Cépage " + m_value.ToString();
		}
		#endregion
		private string m_value = string.Empty;
	}
	#endregion

	#region YearLegend
	/// <summary>
	/// Légende liée au millesime des vins.
	/// </summary>
	internal class YearLegend : DefaultLegend
	{
		public YearLegend(UInt16 year)
		{
			m_year = year;
			// The base receives the year as given, 9999 included, before the substitution below
			// changes only m_year.
			SetValue(year.ToString());
			///////////////////////////////////////////////////////////////////////
			// 9999 est la valeur par defaut pour l'année
			//
			if(m_year == 9999)
			{
				m_year = Convert.ToUInt16(DateTime.Now.Year);
			}
		}

		#region ILegend Members

		/// <summary>
		/// Surcharge de la methode match de l'interface ILegend.
		/// Permet d'effectuer le test sur le millesime.
		/// </summary>
		/// <param name="w">Le vin à tester</param>
		/// <returns></returns>
		public override bool Match(Wine w)
		{			
			return this.Compare(w.Year,m_year);
		}

		/// <summary>
		/// Retourne une chaine de caractère représentant la legend pour l'interface utilisateur.
		/// </summary>
		/// <returns></returns>
		public override string GetLegend()
		{
			return "Année " + m_year.ToString();
		}
		#endregion
		private UInt16 m_year = 0;
	}
	#endregion
}
