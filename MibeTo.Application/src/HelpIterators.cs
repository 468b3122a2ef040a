/*
 * Iterators over the help tree: a shared empty one for leaf content, and a positional one that
 * steps through a topic's children.
 */
namespace MibeTo.Application
{
	#region EmptyHelpIterator

	public class EmptyHelpIterator : IHelpIterator
	{
		internal static EmptyHelpIterator Empty = new EmptyHelpIterator();

		internal EmptyHelpIterator( )
		{
		}
		public bool MoveNext()
		{
			return false;
		}
		public HelpComponent Current
		{
			get
			{
				return null;
			}
		}
		public void Reset(){}

	}

	#endregion

	#region HelpTopicIterator

	public class HelpTopicIterator : IHelpIterator
	{
		// les membres pour les topic.
		private int m_position = -1;
		private HelpTopic m_topic = null;
		private HelpComponent m_current = null;

		internal HelpTopicIterator( HelpTopic topic) : base()
		{
			m_topic = topic;
		}

		public bool MoveNext()
		{
			bool next = false;
			// Advances only while a child remains. With two children, calls return true, true,
			// then false, and Current keeps the last child until Reset.
			if( m_topic.Childs.Count > m_position+1 )
			{
				next = true;
				m_position ++;
				m_current = (HelpComponent)(m_topic.Childs[m_position]);
			}

			return next;
		}

		public HelpComponent Current{get{return m_current;}}

		public void Reset()
		{
			m_current = null;
			m_position = -1;
		}
	}

	#endregion
}
