/*
 * Shows a borderless splash window sized to its background image, with a black one-pixel frame.
 * The image comes from a "splash.jpg" file in the current directory when it exists and loads.
 * Otherwise the embedded resource image is used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MibeTo.Application.Layer
{
    /// <summary>
    /// Description résumée de SplashScreen2.
    /// </summary>
    public class SplashScreen2 : System.Windows.Forms.Form
    {
        private const string EXT_SPLASH = "splash.jpg";
        private System.ComponentModel.Container components = null;

        private System.Drawing.Image m_offScreen = null;

        public SplashScreen2()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Form
            //
            InitializeComponent();

            System.Drawing.Image background	= GetImage ();
            // The size comes from the image and replaces the designer's ClientSize of 328x230.
            this.Size = background.Size;
            this.BackgroundImage = background;
        }

		private Image GetImage()
		{
			Image background = null;

			// The relative file name is resolved against the process's current directory, not the
			// executable's folder.
			if (System.IO.File.Exists(EXT_SPLASH))
			{
				try
				{
					background = Image.FromFile(EXT_SPLASH);
				}
				catch
				{
					background = null;
				}
			}

			if (background == null)
				background = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.splash.jpg");

			return background;
		}

        ~SplashScreen2()
        {
            if (this.m_offScreen != null)
            {
                this.m_offScreen.Dispose ();
                this.m_offScreen = null;
            }
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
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

        /// <summary>
        /// Overriding without calling the base method means Paint handlers are never raised, so
        /// only the background drawing shows.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground (pevent);
            using(Pen p = new Pen(Color.Black))
            {
                // Width and height are reduced by one because DrawRectangle with a one-pixel pen
                // covers width+1 pixels. On a 328-pixel-wide form, the frame spans x 0 to 327 and
                // stays visible.
                Rectangle rct = new Rectangle(0, 0, this.Width -1, this.Height -1);
                pevent.Graphics.DrawRectangle(p, rct);
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(10, 25);
            this.ClientSize = new System.Drawing.Size(328, 230);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen2";
        }
        #endregion
    }
}
