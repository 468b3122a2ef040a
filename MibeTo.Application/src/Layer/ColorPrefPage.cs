/*
 * Edits the six wine-type colours held in a ColorPreference. The constructor checks its arguments,
 * builds the controls, wires the buttons and keys, replaces the placeholder texts, and then copies
 * the current colours into six clickable swatches. Clicking a swatch runs OnShowColorPage, which
 * opens a ColorDialog through GetWindowColor and writes the result to both the swatch and the
 * matching preference property. Closing with the close button, Enter or Ctrl+O refreshes the open
 * rack windows and returns OK. Escape or Ctrl+N also refreshes but returns Cancel, and reset calls
 * Reset on the preference and returns OK with no refresh.
 */
namespace MibeTo.Application.Layer
{
	using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using MibeTo.Messaging;
  using MibeTo.Controls;

	/// <summary>
	/// Dialog for the colour of each wine type. A colour is written into the shared ColorPreference
	/// as soon as its picker closes.
	/// </summary>
	public class ColorPrefPage : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Label yellow;
    private System.Windows.Forms.Label rosy;
    private System.Windows.Forms.Label red;
    private System.Windows.Forms.Label misc;
    private MibeTo.Controls.OCButton reset;
    private System.Windows.Forms.Label liqueur;
    private System.Windows.Forms.PictureBox redPicture;
    private System.Windows.Forms.PictureBox rosyPicture;
    private System.Windows.Forms.PictureBox yellowPicture;
    private System.Windows.Forms.PictureBox miscPicture;
    private System.Windows.Forms.PictureBox liqueurPicture;
    private System.Windows.Forms.Label white;
    private System.Windows.Forms.PictureBox whitePicture;
    private MibeTo.Controls.OCButton close;
    private System.ComponentModel.Container components = null;
    private IApplication m_app = null;
    /// <summary>
    /// The shared preference object that the swatches write into; it is the same instance the
    /// caller passed in, so every pick changes it directly.
    /// </summary>
    private ColorPreference m_colorPref = null;
    	
    /// <summary>
    /// Both arguments are required. m_app must be set before PerformTranslation, and the controls
    /// must exist before their handlers are attached.
    /// </summary>
    public ColorPrefPage(IApplication app, ColorPreference colorPref)
    {
      // Both checks run before the icon, fields or controls are touched, so a null argument fails
      // before any form state is built.
      if (app==null)
        throw new ArgumentNullException("app");
      if (colorPref==null)
        throw new ArgumentNullException("colorPref");
      // init form
      ApplicationHelper.SetIcon (this);
      m_app = app;
      m_colorPref = colorPref;

      // events
      InitializeComponent();
      this.reset.Click+=new EventHandler(this.OnReset);
      // The close button saves: it refreshes the rack windows and returns OK.
      this.close.Click+=new EventHandler(this.OnSave);
      // Lets the form see Enter, Escape, Ctrl+O and Ctrl+N whichever control has focus.
      this.KeyPreview =true;
      this.KeyDown+=new KeyEventHandler(this.OnKeyDownEx);
      PerformTranslation();
      // Bind runs only here, so the swatches show the preference as it was when the dialog opened;
      // the reset path closes the form instead of rebinding.
      Bind();
    }

    private void Bind ()
    {
      // The swatch colours are the starting colours shown in each picker.
      this.redPicture.BackColor = m_colorPref.Red;
      this.rosyPicture.BackColor = m_colorPref.Rosy;
      this.whitePicture.BackColor = m_colorPref.White;
      this.yellowPicture.BackColor = m_colorPref.Yellow;
      this.miscPicture.BackColor = m_colorPref.Misc;
      this.liqueurPicture.BackColor = m_colorPref.Liqueur;
    }

    private void PerformTranslation ()
    {
      // Replaces the "$"-prefixed placeholder texts set by the designer.
      this.close.Text=m_app.GetResourceString("BTN_CLOSE");
      this.reset.Text = m_app.GetResourceString("BTN_RESET");
      this.Text = m_app.GetResourceString("COLOR_PREF");
      // Only the close button gets an image; reset keeps the null image set by the designer.
      this.close.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");

	  // Each of the six labels takes its text from its own resource key; the yellow label uses
	  // WINE_COLOR_CHAMP.
	  this.red.Text = m_app.GetResourceString("WINE_COLOR_RED");
	  this.white.Text = m_app.GetResourceString("WINE_COLOR_WHITE");
	  this.yellow.Text= m_app.GetResourceString("WINE_COLOR_CHAMP");
	  this.misc.Text = m_app.GetResourceString("WINE_COLOR_MISC");
	  this.liqueur.Text = m_app.GetResourceString("WINE_COLOR_LIQUEUR");
	  this.rosy.Text = m_app.GetResourceString("WINE_COLOR_ROSY");
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.close = new MibeTo.Controls.OCButton();
      this.reset = new MibeTo.Controls.OCButton();
      this.red = new System.Windows.Forms.Label();
      this.rosy = new System.Windows.Forms.Label();
      this.yellow = new System.Windows.Forms.Label();
      this.misc = new System.Windows.Forms.Label();
      this.liqueur = new System.Windows.Forms.Label();
      this.redPicture = new System.Windows.Forms.PictureBox();
      this.rosyPicture = new System.Windows.Forms.PictureBox();
      this.yellowPicture = new System.Windows.Forms.PictureBox();
      this.miscPicture = new System.Windows.Forms.PictureBox();
      this.liqueurPicture = new System.Windows.Forms.PictureBox();
      this.whitePicture = new System.Windows.Forms.PictureBox();
      this.white = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // close
      // 
      this.close.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.close.BackColor = System.Drawing.Color.Transparent;
      this.close.Cursor = System.Windows.Forms.Cursors.Hand;
      this.close.DialogResult = System.Windows.Forms.DialogResult.None;
      this.close.Image = null;
      this.close.Location = new System.Drawing.Point(184, 216);
      this.close.Name = "close";
      this.close.Size = new System.Drawing.Size(96, 24);
      this.close.TabIndex = 9;
      this.close.Text = "$close";
      // 
      // reset
      // 
      this.reset.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.reset.BackColor = System.Drawing.Color.Transparent;
      this.reset.Cursor = System.Windows.Forms.Cursors.Hand;
      this.reset.DialogResult = System.Windows.Forms.DialogResult.None;
      this.reset.Image = null;
      this.reset.Location = new System.Drawing.Point(16, 216);
      this.reset.Name = "reset";
      this.reset.Size = new System.Drawing.Size(120, 24);
      this.reset.TabIndex = 11;
      this.reset.Text = "$reset";
      // 
      // red
      // 
      this.red.Location = new System.Drawing.Point(16, 16);
      this.red.Name = "red";
      this.red.TabIndex = 12;
      this.red.Text = "$red";
      this.red.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // rosy
      // 
      this.rosy.Location = new System.Drawing.Point(16, 48);
      this.rosy.Name = "rosy";
      this.rosy.TabIndex = 13;
      this.rosy.Text = "$rosy";
      this.rosy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // yellow
      // 
      this.yellow.Location = new System.Drawing.Point(16, 80);
      this.yellow.Name = "yellow";
      this.yellow.TabIndex = 14;
      this.yellow.Text = "$yellow";
      this.yellow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // misc
      // 
      this.misc.Location = new System.Drawing.Point(16, 144);
      this.misc.Name = "misc";
      this.misc.TabIndex = 15;
      this.misc.Text = "$misc";
      this.misc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // liqueur
      // 
      this.liqueur.Location = new System.Drawing.Point(16, 176);
      this.liqueur.Name = "liqueur";
      this.liqueur.TabIndex = 16;
      this.liqueur.Text = "$liqueur";
      this.liqueur.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // redPicture
      // 
      this.redPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.redPicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.redPicture.Location = new System.Drawing.Point(128, 16);
      this.redPicture.Name = "redPicture";
      this.redPicture.Size = new System.Drawing.Size(152, 23);
      this.redPicture.TabIndex = 17;
      this.redPicture.TabStop = false;
      this.redPicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // rosyPicture
      // 
      this.rosyPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.rosyPicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rosyPicture.Location = new System.Drawing.Point(128, 48);
      this.rosyPicture.Name = "rosyPicture";
      this.rosyPicture.Size = new System.Drawing.Size(152, 23);
      this.rosyPicture.TabIndex = 18;
      this.rosyPicture.TabStop = false;
      this.rosyPicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // yellowPicture
      // 
      this.yellowPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.yellowPicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.yellowPicture.Location = new System.Drawing.Point(128, 80);
      this.yellowPicture.Name = "yellowPicture";
      this.yellowPicture.Size = new System.Drawing.Size(152, 23);
      this.yellowPicture.TabIndex = 19;
      this.yellowPicture.TabStop = false;
      this.yellowPicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // miscPicture
      // 
      this.miscPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.miscPicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.miscPicture.Location = new System.Drawing.Point(128, 144);
      this.miscPicture.Name = "miscPicture";
      this.miscPicture.Size = new System.Drawing.Size(152, 23);
      this.miscPicture.TabIndex = 20;
      this.miscPicture.TabStop = false;
      this.miscPicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // liqueurPicture
      // 
      this.liqueurPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.liqueurPicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.liqueurPicture.Location = new System.Drawing.Point(128, 176);
      this.liqueurPicture.Name = "liqueurPicture";
      this.liqueurPicture.Size = new System.Drawing.Size(152, 23);
      this.liqueurPicture.TabIndex = 21;
      this.liqueurPicture.TabStop = false;
      this.liqueurPicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // whitePicture
      // 
      this.whitePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.whitePicture.Cursor = System.Windows.Forms.Cursors.Hand;
      this.whitePicture.Location = new System.Drawing.Point(128, 112);
      this.whitePicture.Name = "whitePicture";
      this.whitePicture.Size = new System.Drawing.Size(152, 23);
      this.whitePicture.TabIndex = 23;
      this.whitePicture.TabStop = false;
      this.whitePicture.Click += new System.EventHandler(this.OnShowColorPage);
      // 
      // white
      // 
      this.white.Location = new System.Drawing.Point(16, 112);
      this.white.Name = "white";
      this.white.TabIndex = 22;
      this.white.Text = "$white";
      this.white.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ColorPrefPage
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ClientSize = new System.Drawing.Size(290, 247);
      this.Controls.Add(this.whitePicture);
      this.Controls.Add(this.white);
      this.Controls.Add(this.liqueurPicture);
      this.Controls.Add(this.miscPicture);
      this.Controls.Add(this.yellowPicture);
      this.Controls.Add(this.rosyPicture);
      this.Controls.Add(this.redPicture);
      this.Controls.Add(this.liqueur);
      this.Controls.Add(this.misc);
      this.Controls.Add(this.yellow);
      this.Controls.Add(this.rosy);
      this.Controls.Add(this.red);
      this.Controls.Add(this.reset);
      this.Controls.Add(this.close);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ColorPrefPage";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "$colorpref";
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Reset values
    /// </summary>
    private void OnReset(object sender, System.EventArgs e)
    {
      // Closes with OK like OnSave but sends no refresh message to the rack windows.
      m_colorPref.Reset();
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// On Cancel Page
    /// </summary>
    private void OnCancel(object sender, System.EventArgs e)
    {
      // The refresh runs before DialogResult is set, so the rack windows redraw while this modal
      // dialog is still open and setting the result then closes it.
      SendRefreshMessage();

      this.DialogResult = DialogResult.Cancel;
    }
    
    /// <summary>
    /// On Save page
    /// </summary>
    private void OnSave(object sender, System.EventArgs e)
    {
      // Reached from the close button, Enter and Ctrl+O. The colours are already in m_colorPref,
      // so this only refreshes the rack windows and returns OK.
      SendRefreshMessage();
      
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Keypressed event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnKeyDownEx(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Handle close and cancel event
      if ((e.Control == true && e.KeyCode == System.Windows.Forms.Keys.O))
      {
        // Save and close
        OnSave(this, System.EventArgs.Empty);
      }
      else if ((e.Control == true && e.KeyCode == System.Windows.Forms.Keys.N))
      {
        // cancel an close
        SendRefreshMessage();
        // Cancel leaves in place any colours already written to m_colorPref; it only refreshes the
        // rack windows and sets the result.
        this.DialogResult = DialogResult.Cancel;
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.Enter)
      {
        // save
        OnSave(this, System.EventArgs.Empty);
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
      {
        // cancel
        SendRefreshMessage();
        // The same steps as OnCancel, done inline: refresh, then close with Cancel.
        this.DialogResult = DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Show windows color
    /// </summary>
    private void OnShowColorPage(object sender, System.EventArgs e)
    {
      // All six swatches share this handler; a sender that is none of them is ignored.
      if (sender.Equals(this.redPicture))
      {
        // Each branch casts sender back to its PictureBox, so the picker opens on that swatch's
        // colour and the swatch is recoloured along with the preference property.
        m_colorPref.Red = GetWindowColor((PictureBox)sender);
      }
      else if (sender.Equals(this.whitePicture))
      {
        m_colorPref.White = GetWindowColor((PictureBox)sender);
      }
      else if (sender.Equals(this.rosyPicture))
      {
        m_colorPref.Rosy = GetWindowColor((PictureBox)sender);
      }
      else if (sender.Equals(this.miscPicture))
      {
        m_colorPref.Misc = GetWindowColor((PictureBox)sender);
      }
      else if (sender.Equals(this.yellowPicture))
      {
        m_colorPref.Yellow = GetWindowColor((PictureBox)sender);
      }
      else if (sender.Equals(this.liqueurPicture))
      {
        m_colorPref.Liqueur = GetWindowColor((PictureBox)sender);
      }
    }

    /// <summary>
    /// If the picker is cancelled, the swatch's current colour is returned, so the preference gets
    /// back the same value.
    /// </summary>
    private Color GetWindowColor(PictureBox sender)
    {
      // The start colour comes from the swatch, not from m_colorPref; the two agree because Bind
      // copies each colour once and every later pick updates both.
      Color currentColor = sender.BackColor;
      
      // The using block disposes the dialog once it has been shown and closed, whether or not a
      // colour was chosen.
      using (ColorDialog colorDlg = new ColorDialog())
      {
        colorDlg.Color = currentColor;
        // Only OK replaces the colour. For example, a red swatch whose picker is cancelled keeps
        // red, and red is returned to the caller.
        if (colorDlg.ShowDialog() == DialogResult.OK)
        {
          currentColor = colorDlg.Color;
        }
      }
      // The swatch is assigned even when the colour is unchanged, so it always shows the returned
      // value.
      sender.BackColor = currentColor;
      return currentColor;
    }

    /// <summary>
    /// Send refresh message
    /// </summary>
    private void SendRefreshMessage()
    {
      // ActiveWine(null) on each open rack window is the refresh. With no rack windows open the
      // loop does nothing. The cast throws if a listed window is not an IRackWindow.
      WindowsCollection racks = m_app.Windows.GetWindows(WindowType.Rack);
      IRackWindow rack = null;

      for (int i = 0; i < racks.Count; i++)
      {
        // The count is read again on each pass, and windows are refreshed in the order the
        // collection returns them.
        rack = (IRackWindow)racks[i];
        rack.ActiveWine(null);
      }
    }
	}
}
