/*
 * Delegate taking no arguments and returning a bool, visible only inside this assembly.
 */
namespace MibeTo.Application
{
	internal delegate bool AsyncHelpTopics();
}
