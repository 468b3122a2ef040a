namespace MibeTo.Application
{
	/// <summary>
	/// Action prête à lancer, renvoyée par Macros
	/// </summary>
	public interface IMacro
	{
		void Execute();
	}
}
