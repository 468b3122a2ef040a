using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Application.Charting;
using MibeTo.Application.Layer;

namespace MibeTo.Application
{
	/// <summary>
	/// Détail d'un graphique : wraps a StatWindowPage form, owned by the main window, that shows
	/// one chart large and saves it as a picture.
	/// </summary>
	public class StatWindow : DefaultWindow, IStatWindow
	{
		#region Private Members
		private StatWindowPage		m_form		= null;
		private Chart				m_chart		= null;
		private CommandBarManager	m_commands	= null;
		private bool				m_autoClose	= true;
		#endregion

		#region Constructor
		/// <summary>
		/// GetWindow(WindowType.ChartDetail, chart, name): the chart and the caption.
		/// </summary>
		internal StatWindow(IApplication application, Chart chart, string name) : base(application, true)
		{
			if (chart == null)
			{
				throw new ArgumentNullException("chart");
			}

			m_chart = chart;
			EnsureFormCreated();
			m_form.Text = name != null ? name : chart.Name;

			application.CloseCellar += new EventHandler(application_CloseCellar);
		}
		#endregion

		#region Private Helpers
		private void EnsureFormCreated()
		{
			if (m_form == null)
			{
				m_form = new StatWindowPage(this.Application, m_chart);
				OCApplication program = Application as OCApplication;
				if (program != null)
				{
					m_form.Owner = program.Parent;
				}

				m_form.Load += new EventHandler(m_form_Load);
				m_form.Closed += new EventHandler(m_form_Closed);
				m_form.Activated += new EventHandler(m_form_Activated);

				// The form's own bar: save as picture.
				m_commands = new CommandBarManager(m_form.panCommandBars);
				m_commands.IsInit = true;
				CommandBar bar = new CommandBar("CHART");
				m_commands.AddCommandBar(bar);
				ButtonBarItem save = new ButtonBarItem("SAVE");
				save.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.save.gif");
				save.ToolTipText = this.Application.GetResourceString("GWS_MENU_SAVE");
				save.Click += new EventHandler(save_Click);
				bar.AddItem(save);
				m_commands.IsInit = false;
				m_commands.PerformLayout();
			}
		}

		/// <summary>
		/// The picture is the chart as shown, laid on white so that formats without transparency
		/// keep a plain background; before the first paint it is drawn at the form's size.
		/// </summary>
		private Bitmap CreatePicture()
		{
			Bitmap shown = m_form.GetBitmap();
			Size size = shown != null ? shown.Size : new Size(m_form.ClientSize.Width - 10, m_form.ClientSize.Height - m_form.panCommandBars.Height - 10);

			Bitmap picture = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.Clear(Color.White);
				if (shown != null)
				{
					g.DrawImageUnscaled(shown, 0, 0);
				}
				else
				{
					new ChartRenderer().Draw(g, new Rectangle(0, 0, picture.Width - 1, picture.Height - 1), m_chart);
				}
			}
			return picture;
		}

		private static ImageFormat GetImageFormat(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLower();
			if (extension == ".bmp")
			{
				return ImageFormat.Bmp;
			}
			if (extension == ".jpg" || extension == ".jpeg")
			{
				return ImageFormat.Jpeg;
			}
			return ImageFormat.Png;
		}
		#endregion

		#region Properties
		public override WindowType Type
		{
			get { return WindowType.ChartDetail; }
		}

		public override string Caption
		{
			get { return m_form.Text; }
			set
			{
				m_form.Text = value;
				FireCaptionChange();
			}
		}

		public override CommandBarManager CommandBars
		{
			get { return m_commands; }
		}

		public override Point Location
		{
			get { return m_form.Location; }
			set
			{
				m_form.StartPosition = FormStartPosition.Manual;
				m_form.Location = value;
			}
		}

		public override Size Size
		{
			get { return m_form.Size; }
			set { m_form.Size = value; }
		}
		#endregion

		#region IStatWindow Members
		public Chart Chart
		{
			get { return m_chart; }
		}

		/// <summary>
		/// True (the default) closes the window with the cellar its chart was read from.
		/// </summary>
		public bool AutoClose
		{
			get { return m_autoClose; }
			set { m_autoClose = value; }
		}

		/// <summary>
		/// Asks for a file and saves the chart in it as a PNG, BMP or JPEG picture, after the
		/// file's extension.
		/// </summary>
		public void SaveAs()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Title = this.Application.GetResourceString("GWS_MENU_SAVE");
				dialog.Filter = "PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg";
				dialog.DefaultExt = "png";
				dialog.AddExtension = true;
				dialog.FileName = Utility.GetValidFileName(m_form.Text);
				if (dialog.ShowDialog(m_form) != DialogResult.OK)
				{
					return;
				}

				SaveAs(dialog.FileName);
			}
		}

		/// <summary>
		/// Saves the chart as a picture in the given file; an error is shown, not thrown.
		/// </summary>
		internal bool SaveAs(string fileName)
		{
			try
			{
				using (Bitmap picture = CreatePicture())
				{
					picture.Save(fileName, GetImageFormat(fileName));
				}
				return true;
			}
			catch (Exception e)
			{
				EventLog.Write(e);
				this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), e.Message, MessageBoxIcon.Warning, MessageBoxButtons.OK);
				return false;
			}
		}
		#endregion

		#region Methods
		public override void Show()
		{
			m_form.Show();
			if (m_form.Focused == false)
			{
				m_form.Focus();
			}
		}

		public override void Close()
		{
			if (m_form != null && m_form.IsDisposed == false)
			{
				m_form.Close();
				m_form.Dispose();
			}
		}
		#endregion

		#region Event Delegates
		private void application_CloseCellar(object sender, EventArgs e)
		{
			if (m_autoClose)
			{
				Close();
			}
		}

		private void save_Click(object sender, EventArgs e)
		{
			SaveAs();
		}

		private void m_form_Load(object sender, EventArgs e)
		{
			FireLoad();
		}

		private void m_form_Closed(object sender, EventArgs e)
		{
			// A closed window no longer follows the cellar.
			this.Application.CloseCellar -= new EventHandler(application_CloseCellar);
			Fire_Close();
		}

		private void m_form_Activated(object sender, EventArgs e)
		{
			FireActivate();
		}
		#endregion
	}
}
