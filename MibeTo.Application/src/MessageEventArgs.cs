using System;

namespace MibeTo.Application
{
	/// <summary>
	/// A message an editor sends to its host, with its kind.
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		private string m_message = null;
		private MessageEventType m_messageType = MessageEventType.Information;

		public MessageEventArgs(string message, MessageEventType messageType)
		{
			m_message = message;
			m_messageType = messageType;
		}

		public string Message
		{
			get {	return m_message; }
		}

		public MessageEventType MessageType
		{
			get {	return m_messageType; }
		}
	}
}
