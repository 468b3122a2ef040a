/*
 * Control that hosts a swappable preview renderer. Setting WinePreview resizes the control to the
 * renderer's GetSize. Setting Item repaints. OnPaint passes the Graphics and the current item to
 * the renderer's Draw. Background erasing is skipped, so only OnPaint fills the surface.
 */
namespace MibeTo.Application.Component
{
  using System.Drawing;
  using System.Windows.Forms;

  using MibeTo.Framework.Core;

	public class WinePreviewContainer : Control
	{
		private IWinePreview m_preview = null;
		private RackItem m_item = null;

		internal WinePreviewContainer()
		{
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.StandardDoubleClick, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.Selectable, true);
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      
      this.UpdateStyles();
		}

    /// <summary>
    /// Visualiseur en cours
    /// </summary>
    public IWinePreview WinePreview
		{
			get{return m_preview;}
			set
			{
				m_preview = value;

				if (m_preview != null)
				{
					this.Size = m_preview.GetSize();
				}
				else
				{
          // Without a renderer the control shrinks to 1×1, and OnPaint only clears it to
          // BackColor.
          this.Size = new Size(1, 1);
				}
			}
		}

    /// <summary>
    /// Item en cours
    /// </summary>
    public RackItem Item
		{
			get{return m_item;}
			set
			{
        // Assigning the same item again does not repaint.
        if (m_item != value) 
        { 
          m_item = value;
          this.Invalidate();
        }
			}
		}

		#region Paint
		/// <summary>
		/// Dessin du control
		/// </summary>
		/// <param name="e"></param>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
      if (this.WinePreview == null)
			{
        e.Graphics.Clear(this.BackColor);
				return;
			}

      this.WinePreview.Draw(e.Graphics, m_item);
		}

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }
		#endregion
  }
}
