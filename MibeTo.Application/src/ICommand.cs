/*
 * Command contract with one Execute method taking no arguments and returning nothing.
 */
namespace MibeTo.Application
{
	public interface ICommand
	{
		#region methods..

		void Execute();

		#endregion

	
	}
}
