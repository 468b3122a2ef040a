/*
 * Borderless About window whose size and background come from a splash image. A file named
 * splash.jpg in the current working directory is preferred. The embedded splash resource is used
 * when that file is missing or fails to load. OnPaint adds a one-pixel black border, and a click
 * anywhere on the form closes it.
 */
using System;
using System.Drawing;
using Image = System.Drawing.Image;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.IO;

using MibeTo.Framework;
using MibeTo.Framework.Core;

using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
    public class AboutPage : System.Windows.Forms.Form
    {	
        private const string EXT_SPLASH = "splash.jpg";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private IApplication m_application = null;
        public AboutPage(IApplication application)
        {
            InitializeComponent();
            m_application = application;
            Image image = GetImage();

            // Runs after InitializeComponent, so the image size replaces the designer's 328x230
            // client size. With no border style, the form is exactly the size of the image.
            this.Size = image.Size;        
            this.BackgroundImage = image;
            ApplicationHelper.SetIcon(this);
            this.Text = application.GetResourceString("ABOUT_BOX");
        } 

        private Image GetImage()
        {
            Image image = null;
            // The name is relative, so the check looks in the current working directory, not
            // necessarily the application folder.
            if (File.Exists(EXT_SPLASH)){
                try{
                    image = Image.FromFile(EXT_SPLASH);
                }catch{
                    image = null;
                }                    
            }
            if (image == null)            
                image = RessourceHelper.GetImage("MibeTo.Application.Resources.splash.jpg");            

            return image;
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

        /// <summary>
        /// Dessine la bordure
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
			using (Pen penBarre = new Pen(Color.Black)){							
                // Width - 1 and Height - 1 are used because DrawRectangle draws one pixel beyond
                // the given size. On a 328-pixel-wide form, the right edge lands at x = 327,
                // inside the form.
                Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                e.Graphics.DrawRectangle(penBarre, rect);
			}
        }

        
        private void SetDlls()
        {
            string[] files = Directory.GetFiles(m_application.Path, "*.dll");

            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    string file = files[i];

                    if (Path.GetFileName(file).ToLower().IndexOf("cellar") > 0)
                    {
                        Version version = new Version();
                        System.Diagnostics.FileVersionInfo fv = System.Diagnostics.FileVersionInfo.GetVersionInfo(file);
                    }
                }
            }
        }               

        #region Designer

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(328, 230);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "A propos d'MibeTo...";
			this.Click += new System.EventHandler(this.lblTopic2_Click);
		}

        #endregion

		private void lblTopic2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}       
    }   
}
