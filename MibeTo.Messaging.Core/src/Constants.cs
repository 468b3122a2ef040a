/*
 * Holds the user-agent string each engine sets on its HTTP requests.
 */
namespace MibeTo.Messaging.Core
{
	public class Constants
	{
		internal const string USER_AGENT = "MibeTo/0.60";
	}
}
