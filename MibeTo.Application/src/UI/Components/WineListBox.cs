/*
 * Owner-drawn list box whose items must be IResult objects. OnDrawItem clears each 60-pixel row to
 * white. For a selected row it then draws a rounded gradient panel with a gray border. On top go
 * three text lines and a rating at the right edge. The rounded panel comes from two path routines
 * that build the same outline, one filling it and one stroking it.
 */
namespace MibeTo.Application.UI.Components
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using Image = System.Drawing.Image;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms.Design;

  using MibeTo.Controls;
	using MibeTo.Controls.Helper;
	using MibeTo.Framework.Core;
	using MibeTo.Framework.Interface;

	public class WineListBox : System.Windows.Forms.ListBox
  {
		/// <summary>
		/// The rating starts this many pixels left of the row's right edge. Stars step 15 px, so
		/// five stars sit at offsets 96, 81, 66, 51 and 36 from that edge.
		/// </summary>
		private const int STAR_X = 96;

		#region Constructors
		internal WineListBox()
		{
      this.DrawMode = DrawMode.OwnerDrawFixed;
      // The list can take any height, with a partly shown last row.
      this.IntegralHeight = false;
      // Sixty pixels fit the three text lines drawn at Y offsets 5, 23 and 41.
      this.ItemHeight = 60;
      this.BorderStyle = BorderStyle.None;
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Dessine l'élément
		/// </summary>
		/// <param name="e"></param>
    protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			base.OnDrawItem (e);

      // An index of -1 means there is no item to draw.
      if (e.Index < 0)
      {
        return;
      }

      Color clrGlobalForeColor = Color.Black;
      Color clrGlobalBackColor = Color.White;

      // Filling the whole row first erases what was drawn before, such as an old selection panel.
      using (SolidBrush backBrush = new SolidBrush(clrGlobalBackColor))
      {
        e.Graphics.FillRectangle(backBrush, e.Bounds);    
      }

      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        // The panel is inset inside the row. Bounds 0,0,200,60 become 1,1,197,58.
        Rectangle bounds = e.Bounds;
        bounds.X++;
        bounds.Width -= 3;
        bounds.Height -= 2;
        bounds.Y++;
        DrawSelectedItem(e.Graphics, bounds);

      }

      // Any item that is not an IResult makes this cast throw.
      IResult result = (IResult)this.Items[e.Index];

      using (SolidBrush foreBrush = new SolidBrush(clrGlobalForeColor))
      {
        // The star image is loaded on every item draw and disposed at the end of the block.
        Image star = RessourceHelper.GetImage("MibeTo.Application.Resources.smallstar.gif");
        string year = result.Wine.Year.ToString(); 
        // A year of 0 is left blank, so the first line reads "-" followed by the reference.
        if (year == "0")
          year = "";

        e.Graphics.DrawString(year + "-" + result.Wine.Reference, e.Font, foreBrush, e.Bounds.X + 4, e.Bounds.Y + 5);
        e.Graphics.DrawString(result.Wine.Name, e.Font, foreBrush, e.Bounds.X + 4, e.Bounds.Y + 23);

        string appellation = string.Empty;

        // Each empty level gets a placeholder, for example France > (Région) > Chablis.
        string data = result.Wine.Country.Name;
        if (data == String.Empty)
        {
          data = "(Pays)";
        }
        appellation += data + " > ";

        data = result.Wine.Area.Name;
        if (data == String.Empty)
        {
          data = "(Région)";

        }
        appellation += data + " > ";

        data = result.Wine.Appellation.Name;
        if (data == String.Empty)
        {
          data = "(Appellation)";
        }
        appellation += data;


        e.Graphics.DrawString(appellation, e.Font, foreBrush, e.Bounds.X + 4, e.Bounds.Y + 41);

        // Stars draws GeneralNote star images. Note20 and Note100 draw the note as text. Any other
        // notation draws no rating.
        if (result.Wine.Notation == WineNotationType.Stars)
        {
          for (byte i = 0; i < result.Wine.GeneralNote; i++)
          {
            e.Graphics.DrawImageUnscaled(star, e.Bounds.X + e.Bounds.Width - STAR_X + (i * 15), e.Bounds.Y + 5);
          }
        }
        else if (result.Wine.Notation == WineNotationType.Note20)
        {
          // The Note20 mode shows the note over 20.
          e.Graphics.DrawString(result.Wine.GeneralNote.ToString() + "/20", e.Font, foreBrush, e.Bounds.X + e.Bounds.Width - STAR_X, e.Bounds.Y + 5);
        }
        else if (result.Wine.Notation == WineNotationType.Note100)
        {
          e.Graphics.DrawString(result.Wine.GeneralNote.ToString() + "/100", e.Font, foreBrush, e.Bounds.X + e.Bounds.Width - STAR_X, e.Bounds.Y + 5);
        }

        star.Dispose();
      }
		}

    /// <summary>
    /// Dessin de l'item sélectionné
    /// </summary>
    /// <param name="g"></param>
    /// <param name="outerRect"></param>
    private void DrawSelectedItem(Graphics g, Rectangle outerRect)
    {
      // The smoothing mode is saved and restored so that only the panel is antialiased, not the
      // text drawn after it.
      SmoothingMode mode = g.SmoothingMode;
      g.SmoothingMode = SmoothingMode.HighQuality;
      Color startColor = AppConstants.START_COLOR;
      Color endColor = AppConstants.END_COLOR;
      FillRoundRectangle(g, outerRect, startColor, endColor);
      this.DrawRoundRectangle(g, outerRect, Color.Gray);
      g.SmoothingMode = mode;
    }

    /// <summary>
    /// Remplissage de l'item sélectionné
    /// </summary>
    /// <param name="g"></param>
    /// <param name="bounds"></param>
    /// <param name="startColor"></param>
    /// <param name="endColor"></param>
    private void FillRoundRectangle(Graphics g, Rectangle bounds, Color startColor, Color endColor)
    {
      // An angle of 90 runs the gradient from START_COLOR at the top to END_COLOR at the bottom.
      using (LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, 90, false))
      {
        this.FillRoundRect(g, brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);
      }
    }

    /// <summary>
    /// Dessin du cadre de l'item sélectionné
    /// </summary>
    /// <param name="g"></param>
    /// <param name="bounds"></param>
    /// <param name="borderColor"></param>
    private void DrawRoundRectangle(Graphics g, Rectangle bounds, Color borderColor)
    {
      using (Pen pen = new Pen(borderColor))
      {
        this.DrawRoundRect(g, pen, bounds.X, bounds.Y, bounds.Width, bounds.Height, 5);
      }
    }

    #region Round rectangles
    /// <summary>
    /// Each corner arc sits in a square of twice the radius, flush with that corner. Straight lines
    /// join the arcs, and CloseFigure closes the outline. With x=1, y=1, width 197 and radius 5,
    /// the top-right arc fills the square from x 188 to 198, y 1 to 11.
    /// </summary>
    private void FillRoundRect(Graphics g, Brush b, float x, float y, float width, float height, float radius)
    {
      GraphicsPath gp = new GraphicsPath();
      gp.AddLine(x + radius, y, x + width - (radius * 2), y);
      gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
      gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
      gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
      gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
      gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
      gp.AddLine(x, y + height - (radius * 2), x, y + radius);
      gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
      gp.CloseFigure();
      g.FillPath(b, gp);
      gp.Dispose();
    }
    
    /// <summary>
    /// This outline must stay the same as in FillRoundRect so that the border traces the filled
    /// panel.
    /// </summary>
    private void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
    {
      GraphicsPath gp = new GraphicsPath();
      gp.AddLine(x + radius, y, x + width - (radius * 2), y);
      gp.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
      gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
      gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
      gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
      gp.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
      gp.AddLine(x, y + height - (radius * 2), x, y + radius);
      gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
      gp.CloseFigure();
      g.DrawPath(p, gp);
      gp.Dispose();
    }
    #endregion
		#endregion
  }
}
