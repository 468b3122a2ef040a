using System.Collections;

namespace MibeTo.Application
{
	#region HelpComponent
	/// <summary>
	/// Composant de base du Design Pattern Composite pour l'architecture de l'aide
	/// </summary>
	public abstract class HelpComponent
	{
		// Composant
		private string m_name = null;
		private string m_link = null;
		private string m_keywords = null;
		internal HelpComponent( string name, string link, string keywords )
		{
			m_name = name;
			m_link = link;
			m_keywords = keywords;
		}

		/// <summary>
		/// Entries built this way have null keywords.
		/// </summary>
		internal HelpComponent( string name, string link ) : this( name, link, null)
		{
		}

		public string Link{get{return m_link;}}
		public string Name{get{return m_name;}}

		// Opérations par défaut qui ne peuvent qu'être redéfinie dans Composite
		public abstract void Add(HelpComponent c);


		// Opérations
		public abstract IHelpIterator GetIterator();

		#region Recherche

		/// <summary>
		/// Match text
		/// </summary>
		/// <param name="search"></param>
		/// <returns></returns>
		public bool Match( string search )
		{
			return false;
		}

		#endregion
	}

	#endregion

	#region HelpContent

	/// <summary>
	/// Feuille du Design Pattern Composite pour l'architecture de l'aide
	/// </summary>
	public class HelpContent : HelpComponent
	{
		internal HelpContent( string name, string link, string keywords)
			: base(name, link, keywords)
		{}

		/// <summary>
		/// A leaf has no children, so anything added to a HelpContent is dropped without error.
		/// </summary>
		public override void Add(HelpComponent c){}
		/// <summary>
		/// Every leaf returns the same shared empty iterator.
		/// </summary>
		public override IHelpIterator GetIterator(){ return EmptyHelpIterator.Empty; }
	}

	#endregion

	#region HelpTopic

	/// <summary>
	/// Composite du Design Pattern Composite pour l'architecture de l'aide
	/// </summary>
	public class HelpTopic : HelpComponent	
	{
		// Les opérations pour les fils
		private ArrayList m_childs = null;
		private HelpTopicIterator m_iterator = null;

		/// <summary>
		/// A topic has no link of its own; Link stays null.
		/// </summary>
		internal HelpTopic( string name) : base( name, null)
		{
			m_childs = new ArrayList();
			// One iterator is built per topic and GetIterator always returns that same instance,
			// so callers share any state it keeps.
			m_iterator = new HelpTopicIterator(this);
		}

		/// <summary>
		/// Returns the live list, not a copy; changes made through it change the topic's children.
		/// </summary>
		internal ArrayList Childs
		{
			get
			{
				return m_childs;
			}
		}
		
		public override void Add(HelpComponent c)
		{
			m_childs.Add(c);
		}

		public override IHelpIterator GetIterator()
		{
			return m_iterator;
		}

	}

	#endregion
}
