using System;
using System.IO;
using System.Windows.Forms;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Page du centre d'aide : affiche une page du dossier HelpCenter, dans la fenêtre d'aide ou
	/// en boîte modale depuis les pages d'administration.
	/// </summary>
	public class HelpCenterPage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Marque du dossier des pages d'aide dans les liens, "%help%Lists.rtf".
		/// </summary>
		private const string HELP_FOLDER_TAG = "%help%";
		private const string HELP_FOLDER = "HelpCenter";

		private IApplication m_application;
		private System.Windows.Forms.RichTextBox txtPage;
		private System.ComponentModel.Container components = null;

		internal HelpCenterPage(IApplication application)
		{
			InitializeComponent();
			m_application = application;
			ApplicationHelper.SetIcon(this);
			this.Text = m_application.GetResourceString("MNU_HELP_CENTER");
		}

		/// <summary>
		/// Affiche une page : un lien "%help%nom" ou relatif désigne le dossier HelpCenter du
		/// programme ; une page .rtf garde sa mise en forme, toute autre est lue comme du texte.
		/// </summary>
		public void Navigate(string topic)
		{
			string fileName = topic.Replace(HELP_FOLDER_TAG, string.Empty);
			if (!Path.IsPathRooted(fileName))
				fileName = Path.Combine(m_application.Path + HELP_FOLDER, fileName);

			try
			{
				if (fileName.ToLower().EndsWith(".rtf"))
					this.txtPage.LoadFile(fileName, RichTextBoxStreamType.RichText);
				else
					this.txtPage.LoadFile(fileName, RichTextBoxStreamType.PlainText);
				this.Text = m_application.GetResourceString("MNU_HELP_CENTER") + " - " + Path.GetFileNameWithoutExtension(fileName);
			}
			catch (Exception e)
			{
				// A missing page shows why in the page itself, naming the file.
				m_application.WriteDebug("HelpCenterPage : Erreur " + e.ToString());
				this.txtPage.Text = e.Message;
			}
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
			this.txtPage = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// txtPage
			// 
			this.txtPage.BackColor = System.Drawing.Color.White;
			this.txtPage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtPage.Name = "txtPage";
			this.txtPage.ReadOnly = true;
			this.txtPage.TabIndex = 0;
			this.txtPage.Text = "";
			// 
			// HelpCenterPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(520, 400);
			this.Controls.Add(this.txtPage);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeBox = false;
			this.Name = "HelpCenterPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
