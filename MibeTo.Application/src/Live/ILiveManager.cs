using System;

namespace MibeTo.Live.Framework
{
	/// <summary>
	/// The application's connection to the live service.
	/// </summary>
	public interface ILiveManager
	{
		ConnectionState State { get; }

		event EventHandler ConnectionStateChanged;

		void Disconnect();

		/// <summary>
		/// May return null.
		/// </summary>
		IServiceInstaller GetInstaller();
	}
}
