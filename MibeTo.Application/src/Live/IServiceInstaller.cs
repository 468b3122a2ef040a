namespace MibeTo.Live.Framework
{
	/// <summary>
	/// Installs and removes a live service by its system id.
	/// </summary>
	public interface IServiceInstaller
	{
		void Install(string systemId);

		void Uninstall(string systemId);
	}
}
