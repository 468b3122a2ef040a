#region * Using *
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using MibeTo.Framework.sharpPDF;
using MibeTo.Framework.sharpPDF.Enumerators;
using Image = System.Drawing.Image;
#endregion

namespace MibeTo.Application.Report
{
	/// <summary>
	/// Base des états PDF. Create valide la source de données (ValidateDatasource), fait dessiner
	/// l'état (RenderReport, qui ouvre le document par BeginRenderReport et l'écrit dans le fichier
	/// par EndRenderReport), puis lève ReportFinish ; une erreur est gardée (GetLastError), levée
	/// par Error puis relancée à l'appelant.
	/// Les états placent leurs éléments en points sur une page A4 portrait : x depuis la gauche,
	/// y depuis le bas comme le PDF ; GetWindowsPosition convertit un y compté depuis le haut.
	/// </summary>
	public abstract class BaseReport : IReport, IReport2
	{
		#region * Const *
		/// <summary>
		/// Hauteur de la page A4 que donne NewPage, en points
		/// </summary>
		private const int PAGE_HEIGHT = 842;
		private const int MARGIN = 30;
		private const int FONT_SIZE = 10;
		private const int HEADER_FONT_SIZE = 12;
		/// <summary>
		/// Avance de y après un titre de groupe (DrawHeaderText)
		/// </summary>
		private const int HEADER_HEIGHT = 25;
		/// <summary>
		/// Bande de fond d'une ligne : de 6 points sous la ligne de base à 14 au-dessus, soit le
		/// pas de 20 points des lignes des états
		/// </summary>
		private const int ROW_BELOW = 6;
		private const int ROW_ABOVE = 14;
		private const int BULLET_SIZE = 6;
		private const string AUTHOR = "MibeTo";
		private const string ELLIPSIS = "...";

		private static pdfColor TextColor = new pdfColor(0x33, 0x33, 0x33);
		private static pdfColor GrayColor = new pdfColor(0xBA, 0xBA, 0xBA);
		private static pdfColor BackgroundColor = new pdfColor(0xEE, 0xF2, 0xF7);
		/// <summary>
		/// Le bleu des titres des états (WineTitleBrush)
		/// </summary>
		private static pdfColor HeaderColor = new pdfColor(16, 106, 175);
		private static pdfColor NoColor = new pdfColor(predefinedColor.csNoColor);
		#endregion

		#region * Events *
		public event EventHandler RequestUILongProcess;
		public event EventHandler ProgressChange;
		public event EventHandler ReportFinish;
		public event EventHandler Error;
		#endregion

		#region * Variables *
		private IApplication m_application = null;
		private IList m_datasource = null;
		private string m_fileName = null;
		private pdfDocument m_document = null;
		private pdfPage m_page = null;
		private int m_pageNumber = 0;
		private int m_percent = 0;
		private Exception m_lastError = null;

		/// <summary>
		/// Contexte de mesure du texte, en points comme la page ; gardé pour la vie de l'état
		/// </summary>
		private Bitmap m_measureImage = null;
		private Graphics m_graphics = null;
		private Font m_textFont = null;
		private Font m_boldFont = null;
		#endregion

		#region * Constructor *
		/// <summary>
		/// La préférence, nulle pour un état construit hors du moteur, ne porte aucun réglage
		/// lu ici : les options d'impression sont dans la section "WineReport" des réglages.
		/// </summary>
		protected BaseReport(IApplication application, ReportPreference preference)
		{
			if (application == null)
				throw new ArgumentNullException("application");

			m_application = application;
		}
		#endregion

		#region * IReport, IReport2 *
		/// <summary>
		/// Écrit l'état de la source de données dans le fichier, qu'il remplace.
		/// </summary>
		public void Create(IList datasource, string destFileName)
		{
			if (destFileName == null || destFileName.Trim() == string.Empty)
				throw new ArgumentNullException("destFileName");

			m_datasource = datasource;
			m_fileName = destFileName;
			m_lastError = null;
			m_percent = 0;
			try
			{
				if (!ValidateDatasource())
					throw new ArgumentException("The data source does not suit the report " + GetType().Name + ".", "datasource");

				RenderReport();
			}
			catch (Exception e)
			{
				m_lastError = e;
				if (Error != null)
					Error(this, EventArgs.Empty);
				throw;
			}
			finally
			{
				m_document = null;
				m_page = null;
				m_datasource = null;
			}

			if (ReportFinish != null)
				ReportFinish(this, EventArgs.Empty);
		}

		public int Percent
		{
			get { return m_percent; }
		}

		/// <summary>
		/// L'erreur du dernier Create, ou null s'il a réussi.
		/// </summary>
		public Exception GetLastError()
		{
			return m_lastError;
		}
		#endregion

		#region * Abstract *
		/// <summary>
		/// Vrai si la source de données convient à l'état ; c'est là qu'un état demande
		/// l'interface d'attente (OnRequestUILongProcess) pour une longue source.
		/// </summary>
		protected abstract bool ValidateDatasource();

		/// <summary>
		/// Dessine l'état entre BeginRenderReport et EndRenderReport.
		/// </summary>
		protected abstract void RenderReport();
		#endregion

		#region * Properties *
		protected IApplication Application
		{
			get { return m_application; }
		}

		protected IList Datasource
		{
			get { return m_datasource; }
		}

		protected pdfDocument Document
		{
			get { return m_document; }
		}

		/// <summary>
		/// La page en cours, la dernière créée par NewPage
		/// </summary>
		protected pdfPage Page
		{
			get { return m_page; }
		}

		/// <summary>
		/// Numéro de la page en cours, à partir de 1
		/// </summary>
		protected int PageNumber
		{
			get { return m_pageNumber; }
		}

		/// <summary>
		/// Contexte de mesure des textes : son unité est le point, celle de la page, si bien
		/// qu'une mesure se compare directement aux largeurs de la page.
		/// </summary>
		protected Graphics Graphics
		{
			get
			{
				if (m_graphics == null)
				{
					m_measureImage = new Bitmap(1, 1);
					m_graphics = Graphics.FromImage(m_measureImage);
					m_graphics.PageUnit = GraphicsUnit.Point;
				}
				return m_graphics;
			}
		}
		#endregion

		#region * Rendering *
		/// <summary>
		/// Ouvre un document vide, titré du nom du fichier.
		/// </summary>
		protected void BeginRenderReport()
		{
			m_document = new pdfDocument(Path.GetFileNameWithoutExtension(m_fileName), AUTHOR);
			m_page = null;
			m_pageNumber = 0;
		}

		/// <summary>
		/// Écrit le document dans le fichier de Create. Un état sans page (source vide) reçoit une
		/// page blanche, pour que le fichier reste lisible.
		/// </summary>
		protected void EndRenderReport()
		{
			if (m_page == null)
				NewPage();

			m_document.createPDF(m_fileName);
			SetPercent(100);
		}

		/// <summary>
		/// Ajoute une page A4 portrait, qui devient la page en cours.
		/// </summary>
		protected void NewPage()
		{
			m_page = m_document.addPage();
			m_pageNumber++;
		}

		/// <summary>
		/// Change l'avancement et le signale (ProgressChange) quand il change.
		/// </summary>
		protected void SetPercent(int percent)
		{
			if (percent != m_percent)
			{
				m_percent = percent;
				if (ProgressChange != null)
					ProgressChange(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Demande l'interface d'attente (le moteur affiche sa fenêtre d'attente).
		/// </summary>
		protected void OnRequestUILongProcess()
		{
			if (RequestUILongProcess != null)
				RequestUILongProcess(this, EventArgs.Empty);
		}

		/// <summary>
		/// Position PDF (depuis le bas de la page) d'un y compté depuis le haut : 15 donne 827.
		/// </summary>
		protected static int GetWindowsPosition(int y)
		{
			return PAGE_HEIGHT - y;
		}
		#endregion

		#region * Drawing *
		/// <summary>
		/// Texte courant, sa ligne de base en (x, y)
		/// </summary>
		protected void DrawText(string text, int x, int y)
		{
			Page.addText(text, x, y, predefinedFont.csHelvetica, FONT_SIZE, TextColor);
		}

		protected void DrawBoldText(string text, int x, int y)
		{
			Page.addText(text, x, y, predefinedFont.csHelveticaBold, FONT_SIZE, TextColor);
		}

		/// <summary>
		/// Texte courant centré dans la largeur qui part de x
		/// </summary>
		protected void DrawTextCenter(string text, int x, int y, int width)
		{
			DrawText(text, x + (width - MeasureText(text, false)) / 2, y);
		}

		/// <summary>
		/// Titre de groupe, souligné jusqu'à la marge droite ; rend l'avance de y jusqu'à la ligne
		/// suivante.
		/// </summary>
		protected int DrawHeaderText(string text, int x, int y)
		{
			Page.addText(text, x, y, predefinedFont.csHelveticaBold, HEADER_FONT_SIZE, HeaderColor);
			Page.drawLine(x, y - 4, Page.width - MARGIN, y - 4, HeaderColor);
			return HEADER_HEIGHT;
		}

		/// <summary>
		/// Puce grise devant le texte d'une propriété, qui commence 10 à 15 points plus loin
		/// </summary>
		protected void DrawGrayRectangle(int x, int y)
		{
			Page.drawRectangle(x, y, x + BULLET_SIZE, y + BULLET_SIZE, NoColor, GrayColor);
		}

		/// <summary>
		/// Bande de fond d'une ligne, de x à la marge droite
		/// </summary>
		protected void DrawBackgroundRectangle(int x, int y)
		{
			DrawBackgroundRectangle2(x, y, Page.width - MARGIN - x);
		}

		/// <summary>
		/// Bande de fond d'une ligne, sur la largeur donnée
		/// </summary>
		protected void DrawBackgroundRectangle2(int x, int y, int width)
		{
			Page.drawRectangle(x, y - ROW_BELOW, x + width, y + ROW_ABOVE, NoColor, BackgroundColor);
		}

		/// <summary>
		/// Image mise à la taille donnée, son coin bas gauche en (x, y)
		/// </summary>
		protected void AddImage(Image image, int x, int y, int width, int height)
		{
			Page.addImage(image, x, y, height, width);
		}

		/// <summary>
		/// Le texte, coupé et terminé par "..." s'il dépasse la largeur en points une fois écrit
		/// par DrawText (ou DrawBoldText).
		/// </summary>
		protected string FitText(string text, int width, bool bold)
		{
			string result = text.Replace("\r", string.Empty).Replace("\n", " ");
			if (MeasureText(result, bold) <= width)
				return result;

			while (result.Length > 0 && MeasureText(result + ELLIPSIS, bold) > width)
				result = result.Substring(0, result.Length - 1);
			return result + ELLIPSIS;
		}

		/// <summary>
		/// Largeur en points du texte écrit par DrawText, ou DrawBoldText ; Arial a les chasses de
		/// l'Helvetica du PDF.
		/// </summary>
		private int MeasureText(string text, bool bold)
		{
			if (m_textFont == null)
			{
				m_textFont = new Font("Arial", FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
				m_boldFont = new Font("Arial", FONT_SIZE, FontStyle.Bold, GraphicsUnit.Point);
			}
			SizeF size = Graphics.MeasureString(text, bold ? m_boldFont : m_textFont, PointF.Empty, StringFormat.GenericTypographic);
			return (int)Math.Ceiling(size.Width);
		}
		#endregion
	}
}
