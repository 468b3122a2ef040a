namespace MibeTo.Application.Component
{
	using System.Windows.Forms;
	using System.ComponentModel;

	using Asm = MibeTo.Framework.Core.Assembly;

	///<summary>
	/// Contient les informations d'assemblage
	/// </summary>
	public class AssemblyComponent : Panel 
	{
		///<summary>
		/// Constructeur.
		/// </summary>
		public AssemblyComponent(MibeTo.Framework.Core.Wine wine)
		{
		}

		/// <summary>
		/// Empty bodies: the panel draws nothing and ignores the wine passed to the constructor.
		/// </summary>
		private void CreateChildControls()
		{}

		private void AddAssembly(Asm asm)
		{}
	}
}
