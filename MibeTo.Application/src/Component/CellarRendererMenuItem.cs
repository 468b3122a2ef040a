namespace MibeTo.Application.Component
{
	using System.Windows.Forms;

	///<summary>
	/// Contient un menu item avec des informations de rendu.
	/// </summary>
	public class CellarRendererMenuItem : MenuItem
	{
		///<summary>Le renderer.</summary>
		private ICellarRenderer m_renderer = null;

		///<summary>Constructeur.</summary>
		///<param name="renderer">Le renderer.</param>
		internal CellarRendererMenuItem(ICellarRenderer renderer) : base(renderer.GetName())
		{
			// The renderer must be non-null, as its name is read in the base constructor call.
			m_renderer = renderer;
			// Radio-check style shows the selected renderer as one exclusive choice; setting
			// Checked is left to the owner.
			RadioCheck = true;
		}

		///<summary>
		/// Le renderer.
		/// </summary>
		public ICellarRenderer Renderer { get{return m_renderer;} }
	}
}
