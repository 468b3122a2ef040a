/*
 * Stores messages in arrival order, keeping only the first message for each SystemUid; the indexer
 * returns null for any index outside the list.
 */
using System;
using System.Collections;

namespace MibeTo.Messaging.Core
{
	public class MessageCollection
	{
		private ArrayList m_messages = new ArrayList();

		internal MessageCollection()
		{
		}

		public void Add(Message message)
		{
			if (message == null)
			{
				return;
			}

			bool contains = false;

			// Each Add scans every stored message, so adding n messages costs on the order of n
			// squared comparisons.
			for (int i = 0; i < m_messages.Count; i++)
			{
				if (((Message)m_messages[i]).SystemUid == message.SystemUid)
				{
					contains = true;
				}
			}

			if (!contains)
			{
				m_messages.Add(message);
			}
		}

		public Message this[int index]
		{
			get
			{
				if (index > -1 && index < m_messages.Count)
				{
					return (Message)m_messages[index];
				}
				return null;
			}
		}

		internal void Remove(Message message)
		{
			m_messages.Remove(message);
		}

		public int Count
		{
			get
			{
				return m_messages.Count;
			}
		}
	}
}
