/*
 * Carries one message from the messages list: a SystemUid used as its identity, a MessageType, a
 * title, a body and a creation time, all set internally by the reader after construction.
 */
using System;

namespace MibeTo.Messaging.Core
{
	public class Message
	{
		private string m_systemUid = string.Empty;
		private MessageType m_type = MessageType.Unknow;

		private string m_title = string.Empty;
		private string m_body = string.Empty;
		/// <summary>
		/// Stays DateTime.MinValue until SetCreation is called.
		/// </summary>
		private DateTime m_date = DateTime.MinValue;

		internal Message(string systemUid, MessageType type)
		{
			m_systemUid = systemUid;
			m_type = type;
		}

		public string SystemUid
		{
			get
			{
				return m_systemUid;
			}
		}

		public MessageType MessageType
		{
			get
			{
				return m_type;
			}
		}

		public string Title
		{
			get
			{
				return m_title;
			}
		}

		public string Body
		{
			get
			{
				return m_body;
			}
		}

		public DateTime CreationTime
		{
			get
			{
				return m_date;
			}
		}

		internal void SetStringValues(string title, string body)
		{
			m_title = title;
			m_body = body;
		}

		internal void SetCreation(DateTime date)
		{
			m_date = date;
		} 
	}
}
