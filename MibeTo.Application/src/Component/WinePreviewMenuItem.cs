namespace MibeTo.Application.Component
{
	using System.Windows.Forms;

	/// <summary>
	/// Menu entry for one preview mode, labelled with the preview's name.
	/// </summary>
	public class WinePreviewMenuItem : MenuItem
	{
		private IWinePreview m_preview = null;

		internal WinePreviewMenuItem(IWinePreview preview) : base(preview.GetName())
		{
			m_preview = preview;
			// Radio-style check marks the active preview mode.
			this.RadioCheck = true;
		}

    /// <summary>
    /// Moteur de preview qui contient les informations
    /// </summary>
    public IWinePreview WinePreview{
			get{return m_preview;}
		}
	}
}
