/*
 * Wraps one LiveMessageType value that the internal constructor sets once and that is then only
 * read.
 */
namespace MibeTo.Application 
{
	//Defines the LiveMessageEventArgs
	public sealed class LiveMessageEventArgs
	{
		private LiveMessageType m_type = LiveMessageType.BeginEnumUserService;

		//Constructor
		internal LiveMessageEventArgs(LiveMessageType type)
		{
			m_type = type;
		}

		public LiveMessageType LiveMessageType
		{
			get{return m_type;}
		}
	}
}
