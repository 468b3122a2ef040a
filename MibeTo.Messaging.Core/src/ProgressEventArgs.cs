namespace MibeTo.Messaging.Core
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs pea);

	/// <summary>
	/// Error is kept apart from the sequential stages; Connected is never raised by FinderEngine.
	/// Retrieve and Ok are the names the application gives Retrieving and Finish.
	/// </summary>
	public enum ProgressStatusType : int
	{
		Connecting = 0, 
		Connected  = 1, 
		Retrieving = 2, 
		Retrieve   = Retrieving,
		Finish     = 4,
		Ok         = Finish,
		Error      = 0x0100
	}

	/// <summary>
	/// Carries a stage and its display text to Progress handlers.
	/// </summary>
	public class ProgressEventArgs
	{
		private string m_message = string.Empty;
		private ProgressStatusType m_status = ProgressStatusType.Connecting;

		public ProgressEventArgs(ProgressStatusType status, string message)
		{
			m_status = status;
			m_message = message;
		}

		public string Message
		{
			get
			{
				return m_message;
			}
		}

		public ProgressStatusType Status
		{
			get
			{
				return m_status;
			}
		}
	}
}
