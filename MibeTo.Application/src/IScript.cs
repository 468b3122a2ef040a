/*
 * Script contract whose Run receives the IApplication, in the parameter named App.
 */
using MibeTo.Application;

namespace MibeTo.Application
{
	public interface IScript
	{



		#region methods..


		void Run(IApplication App);

		#endregion

	}
}
