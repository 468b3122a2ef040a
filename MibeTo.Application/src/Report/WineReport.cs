/*
 * Builds a PDF report from a Datasource of Wine objects, giving each wine its own first page plus
 * continuation pages as needed. ValidateDatasource checks the input and turns progress reporting
 * on for large lists. RenderReport then calls RenderWine for each wine whose name is not DELETE.
 * RenderWine starts a page with the date and page-number line, and on the first page of a wine it
 * calls RenderName (title, rating, attribute rows, rack locations, comment, picture), RenderHeader
 * and adds a bookmark. Whenever a running y offset passes the bottom margin, EnsureNewPage calls
 * RenderWine(wine,false), so the footer is redrawn and layout continues at y 100 on a new page.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using MibeTo.Framework.Core;
using MibeTo.Framework.sharpPDF;
using MibeTo.Framework.sharpPDF.Enumerators;
using MibeTo.Controls.Helper;
using Image = System.Drawing.Image;

namespace MibeTo.Application.Report
{
	/// <summary>
	/// Report to print wines
	/// </summary>
	public class WineReport : BaseReport, IWineReportParameters
	{
		/// <summary>
		/// Holds the wine picture between loading it in RenderName, replacing it with the 150x150
		/// canvas in ResizeImage, and disposing it.
		/// </summary>
		Image m_image = null;
		/// <summary>
		/// RenderReport assigns a fresh instance of this font at the start of each render.
		/// </summary>
		protected Font wineFont = new Font("Arial", 11,FontStyle.Bold);
		/// <summary>
		/// Used only to measure text in FormatText, which decides where a value is cut before it
		/// reaches the PDF drawing calls.
		/// </summary>
		private Font wineMeasureFont = new Font("Arial", 12);
		/// <summary>
		/// Measures the wine name against the page width in RenderWine.
		/// </summary>
		private Font wineMeasureFont2 = new Font("Arial", 18);
		/// <summary>
		/// Gray brush shared by the report instance.
		/// </summary>
		private SolidBrush wineBrush = new SolidBrush(Color.Gray);
		/// <summary>
		/// Centered horizontally and vertically; the constructors build it, and the finalizer
		/// disposes it.
		/// </summary>
		private StringFormat format = null;

		// Options		
		private bool m_printLocation = true;
		/// <summary>
		/// Read by RenderWineAttributes to include or skip the owner block; defaults to printing.
		/// </summary>
		private bool m_printProvider = true;
		/// <summary>
		/// Read only by RenderImage; defaults to true.
		/// </summary>
		private bool m_printImage = true;
		/// <summary>
		/// Holds the wine count when the list has at least MIN_ELEMENT_SHOW_PAGE items, otherwise
		/// 0, and 0 turns off the percent updates in RenderReport.
		/// </summary>
		protected int m_count=0;

		// Used for drawing : To be setable
		private const int LEFT_MARGIN = 30;
		/// <summary>
		/// Right-hand column x for RenderWineAttributes; the boxed layout in RenderName uses the
		/// literal 290 for the same column.
		/// </summary>
		private const int LEFT_MARGIN2 = 290;
		/// <summary>
		/// FormatText width limit for left-column values, so long names end in "..." before
		/// reaching the right column.
		/// </summary>
		private const int PROPERTY_WIDTH = 270;
		/// <summary>
		/// Wider limit used for owner and bottle-count lines that span the row.
		/// </summary>
		private const int PROPERTY_WIDTH2 = 470;
		private const int PROPERTY_HEIGHT = 30;		
		private const int PROP_WIDTH = 250;
		/// <summary>
		/// FormatText width limit for right-column values in RenderName.
		/// </summary>
		private const int PROP_WIDTH_Z = 290;
		/// <summary>
		/// Compared with the upper-cased, trimmed wine name, so " delete " also matches and that
		/// wine is not rendered.
		/// </summary>
		internal const string DELETED = "DELETE";
		/// <summary>
		/// Rack cells per row; 14 cells of ITEM_WIDTH 35 starting at x 30 reach x 520.
		/// </summary>
		private const int ITEMS_BY_ROW = 14;
		private const int ITEM_WIDTH = 35;
		/// <summary>
		/// At 20 or more wines the report asks for the long-process UI and reports percent
		/// progress.
		/// </summary>
		private const int MIN_ELEMENT_SHOW_PAGE = 20;
		private const int START_X = 30;
		private const int PROP_HEIGHT = 20;
		/// <summary>
		/// A food icon name is this prefix plus the food's numeric value plus ".gif"; a value of 4,
		/// for example, gives "...Food.4.gif".
		/// </summary>
		private const string FOOD_NAMESPACE = "MibeTo.Application.Resources.Food."; 

		/// <summary>
		/// Font, format and brush used together to draw the wine title into the title bitmap.
		/// </summary>
		protected Font WineTitleFont = new Font("Georgia", 18);
		protected StringFormat WineTitleFormat = null;
		protected SolidBrush WineTitleBrush = new SolidBrush(Color.FromArgb(16,106,175));
		/// <summary>
		/// Size of the square canvas built by ResizeImage; its centering offsets of 75 are half of
		/// 150.
		/// </summary>
		private static Size wineImageSize = new Size(150,150);
		/// <summary>
		/// Area of the title bitmap, 480x60; the text is drawn centered in it with a 2-unit top
		/// offset.
		/// </summary>
		private static Rectangle Bounds = new Rectangle(0,2,480,60);
		/// <summary>
		/// Records the size the picture has inside the 150x150 canvas after scaling.
		/// </summary>
		private Size m_realImageSize = Size.Empty;
		/// <summary>
		/// Light gray shared by the separator line and the reference text.
		/// </summary>
		private static pdfColor color = new pdfColor(200,200,200);		
			
		/// <summary>
		/// Constructor
		/// </summary>
		public WineReport(IApplication application):base(application,null)
		{	
			// Works on a separate StringFormat object, so the alignment set here applies only to
			// this report's instance, which the finalizer later disposes.
			format = (StringFormat)StringFormat.GenericDefault.Clone();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;	
			
			WineTitleFormat = (StringFormat)StringFormat.GenericDefault.Clone();
			WineTitleFormat.LineAlignment = StringAlignment.Center;
			WineTitleFormat.Alignment = StringAlignment.Center;
		}
		/// <summary>
		/// Same setup as the first constructor, but it passes the report preferences on to the base
		/// class.
		/// </summary>
		public WineReport(IApplication application,ReportPreference reportPref):base(application,reportPref)
		{	
			format = (StringFormat)StringFormat.GenericDefault.Clone();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;		
			
			WineTitleFormat = (StringFormat)StringFormat.GenericDefault.Clone();
			WineTitleFormat.LineAlignment = StringAlignment.Center;
			WineTitleFormat.Alignment = StringAlignment.Center;
		}
		/// <summary>
		/// finalizer
		/// </summary>
		~WineReport()
		{
			// Releases the GDI+ fonts, brush and string formats held by the instance; the title
			// objects are also set to null after disposal.
			if(wineFont!=null) 
			{
				wineFont.Dispose();
			}		
			if(wineMeasureFont2!=null) 
			{
				wineMeasureFont2.Dispose();
			}		
			if(wineBrush!=null) 
			{
				wineBrush.Dispose();
			}	
			if(format!=null)
			{
				format.Dispose();
			}
			if(WineTitleFont!=null)
			{
				WineTitleFont.Dispose();
				WineTitleFont=null;
			}
			if(WineTitleFormat!=null)
			{
				WineTitleFormat.Dispose();
				WineTitleFormat=null;
			}
			if(WineTitleBrush!=null)
			{
				WineTitleBrush.Dispose();
				WineTitleBrush=null;
			}
		}
		/// <summary>
		/// Check all items are of type Wine!
		/// </summary>
		/// <returns>Valid Input?</returns>
		protected override bool ValidateDatasource()
		{
			// Input is invalid when it is null or when any element is not a Wine; the scan stops
			// at the first mismatch. An empty list passes, and m_count is set to 0.
			bool result=true;
			if(Datasource==null)
			{
				result=false;
			}
			else
			{
				for(int index=0;index<Datasource.Count;index++)
				{
					if(!(Datasource[index] is Wine))
					{
						result=false;
						break;
					}
				}
				if(result)
				{
					// Example: 25 wines set m_count to 25 and raise the long-process request; 19
					// wines leave m_count at 0.
					if(Datasource.Count>=MIN_ELEMENT_SHOW_PAGE)
					{
						m_count=Datasource.Count;
						OnRequestUILongProcess();
					}	
					else
					{
						m_count=0;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Render the report on dataset
		/// </summary>
		protected override void RenderReport()
		{
			// A new title-row font is made for each render, before the base class begins the
			// document.
			wineFont = new Font("Arial", 11,FontStyle.Bold);
			BeginRenderReport();
			for(int index=0;index<Datasource.Count;index++)
			{
				// Get a new wine
				Wine wine= (Wine)Datasource[index];
				// A wine marked DELETE is skipped, but its index still counts toward the progress
				// percentage.
				if(wine.Name.ToUpper().Trim()!=DELETED)
				{
					RenderWine(wine,true);
				}
				if(m_count>=MIN_ELEMENT_SHOW_PAGE)
				{
					// Percent is index/m_count*100; for 25 wines index 12 gives 48, and the last
					// index 24 gives 96, so this loop reports up to 96.
					int percent=Convert.ToInt32(((float)index)/((float)m_count)*100);
					SetPercent(percent);
				}
			}
			EndRenderReport();
			// The picture field may still hold the last wine's image after the loop.
			if(m_image!=null)
			{
				m_image.Dispose();
			}
		}

		/// <summary>
		/// Render a specialized wine
		/// </summary>
		/// <param name="wine">Wine to render</param>
		/// <param name="first">First specialized render</param>
		protected virtual void RenderWine(Wine wine,bool first)
		{						
			// Draw header
			NewPage();						
			
			// Both strings go 15 units above the page bottom, below the Page.height-50 limit used
			// by EnsureNewPage: the print date at x 12 and "- n - " near the center.
			DrawText(Application.GetResourceString("RPT_EDIT")+" "+DateTime.Now.ToShortDateString(),12,GetWindowsPosition(Page.height-15));
			DrawText("- "+PageNumber.ToString()+" - ",Page.width/2-20,GetWindowsPosition(Page.height-15));

			// first is true only when called from RenderReport; continuation pages created through
			// EnsureNewPage get only the footer line.
			if(first)
			{
				RenderName(wine);
				RenderHeader(wine);
				// Estime the wine name length
				int maxWidth = Page.width - 120;
				string sWineName = wine.Name.Trim();
				SizeF measure = Graphics.MeasureString(sWineName , wineMeasureFont2);
				while(measure.Width > maxWidth)
				{
					sWineName = sWineName.Substring(0,sWineName.Length - 1);
					measure = Graphics.MeasureString(sWineName , wineMeasureFont2);
				}	
				// add the bookmark
				Document.addBookmark(new pdfBookmarkNode(Utility.ToAscii(wine.Name) ,Page,false,pdfDestinationFactory.createPdfDestinationFit()));					
			}
		}
		/// <summary>
		/// Render the name of the wine
		/// </summary>
		/// <param name="wine">Wine to render</param>
		protected virtual void RenderName(Wine wine)
		{
			// The title is drawn with anti-aliasing into an off-screen 480x60 white bitmap, then
			// placed on the page as an image at x 140.
			using(Bitmap image = new Bitmap(Bounds.Width,Bounds.Height))
			{
				using(Graphics graph = Graphics.FromImage(image))
				{
					graph.Clear(Color.White);
					graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
					graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
					graph.SmoothingMode =System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					graph.DrawString(wine.Name ,WineTitleFont , WineTitleBrush , Bounds , WineTitleFormat);
			
				}
				Page.addImage(image ,140, GetWindowsPosition(125));
			}
			// Kept because EnsureNewPage may switch Page to a later page; the wine picture is
			// still placed on this first page at the end.
			pdfPage firstPage = Page;
			Page.drawLine(0 , GetWindowsPosition(132), Page.width, GetWindowsPosition(132),color);
			// The reference is printed at x 475 unless the WineReport setting NoRef equals "1".
			if(Application.AppSettings["WineReport"]["NoRef"]!="1")
			{
				Page.addText(Application.GetResourceString("WIN_REF") + " : " + wine.Reference, 475, GetWindowsPosition(126) , predefinedFont.csHelvetica, 10 ,color);
			}
			
			// Example for a page width of 600: newx is 460, and with GeneralNote 4 the star row
			// starts at 70+230-52 = 248, with stars at 248, 274, 300, 326.
			int newx = Page.width - 140 ;
			// A note of 0 or less prints no rating.
			if(wine.GeneralNote > 0)
			{
				switch(wine.Notation)
				{
					case WineNotationType.Stars:
						int x = 70 + Convert.ToInt32(newx/2 - wine.GeneralNote*26 / 2);
						// One star image is loaded and drawn GeneralNote times at 24x23, spaced 26
						// apart.
						Image star = RessourceHelper.GetImage("MibeTo.Application.Resources.pdfstar.jpg");
						for(byte index=0;index<wine.GeneralNote;index++)
						{
							this.AddImage(star ,  x + index*26  , GetWindowsPosition(160) , 24 , 23);
						}
						star.Dispose();
						break;
					default:
						// Text ratings are drawn at the center of the same area, as in "15/20".
						int newx2 = 70 + Convert.ToInt32(newx/2);
						// Any notation other than Stars, TwentyPoint or TenPoint prints no rating.
						if(wine.Notation==WineNotationType.TwentyPoint)
						{
							DrawText(wine.GeneralNote +"/20" , newx2 , GetWindowsPosition(160));
						}
						else if (wine.Notation==WineNotationType.TenPoint)
						{
							DrawText(wine.GeneralNote +"/10" , newx2 , GetWindowsPosition(160));
						}
						break;
				}
			}

			// Rows are 20 apart; rows that also get DrawBackgroundRectangle are shaded, which
			// alternates shading from row to row.
			int ypos=200;
			DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(Application.GetResourceString("WIN_YEAR")+" : "+FormatNumber(wine.Year," ",4),45,GetWindowsPosition(ypos));			
			ypos+=20;

			// Owner
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(Application.GetResourceString("WIN_OWNER")+" : "+wine.Owner.Name,45,GetWindowsPosition(ypos));
			ypos+=20;
			DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(Application.GetResourceString("WIN_CUVEE")+" : "+wine.Cuvee,45,GetWindowsPosition(ypos));
			// Leaves a 100-unit gap before the first grouped section.
			ypos+=100;

			
			// Group 4
			// Header Group 4
			ypos+=DrawHeaderText(Application.GetResourceString("WIN_GROUP4"),30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			// Each cell is cut to its column width by FormatText; left values start at x 45 and
			// right values at x 305.
			DrawText(FormatText(Application.GetResourceString("WIN_COUNTRY")+" : "+wine.Country.Name,PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_AREA")+" : "+wine.Area.Name,PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=20;
			DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_APP")+" : "+wine.Appellation.Name,PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_CEPAGE")+" : "+wine.Grid_Cepage,PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=40;

			// Group 2
			// Header Group 2
			ypos+=DrawHeaderText(Application.GetResourceString("WIN_GROUP2"),30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_CATEGORY")+" : "+wine.Category.Name,PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_COLOR")+" : "+GetWineColor(wine.WineColorString),PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=20;
			DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_CLASSIFICATION")+" : "+wine.Classification.Name,PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_BOTTLE")+" : "+wine.BottleType.Name,PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=40;
	
			// Group 3
			// Header Group 3
			ypos+=DrawHeaderText(Application.GetResourceString("WIN_GROUP3"),30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			// Years outside 1701-2099, such as 0, print as "____".
			DrawText(FormatText(Application.GetResourceString("WIN_START_DATE")+" "+FormatNumber(wine.ConsumeMin,"_",4)+" "+Application.GetResourceString("WIN_TO")+" "+FormatNumber(wine.ConsumeMax,"_",4),PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_BEST_DATE")+" "+FormatNumber(wine.BestMin,"_",4)+" "+Application.GetResourceString("WIN_TO")+" "+FormatNumber(wine.BestMax,"_",4),PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=20;
			DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			// A temperature of 0 prints as "__°"; the upper bound is added only when it is above
			// 0, giving for example "16° … 18°" with the WIN_TO text between.
			string attribute = Application.GetResourceString("WIN_TEMP2")+ " : " + FormatNumber2(wine.Temperature.ToString() , "_" , 2) + "°";
			if(wine.TemperatureMax>0)
			{
				attribute += " " + Application.GetResourceString("WIN_TO")+ " " + FormatNumber2(wine.TemperatureMax.ToString() , "_" , 2)  + "°";
			}
			DrawText(FormatText(attribute,PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
			DrawGrayRectangle(290, GetWindowsPosition(ypos));
			DrawText(FormatText(Application.GetResourceString("WIN_DEGREE")+" : "+FormatNumber2(wine.Degree.ToString() , "_" , 2),PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
			ypos+=20;
			DrawGrayRectangle(30, GetWindowsPosition(ypos));
			// The food list is given an 800-unit limit, so it is cut far later than the column
			// values.
			DrawText(FormatText(Application.GetResourceString("WIN_FOOD")+" : "+GetFoodString(wine),800),45,GetWindowsPosition(ypos));
			ypos+=20;

			// The price row is skipped when the NoPrice setting is "1".
			if(Application.AppSettings["WineReport"]["NoPrice"]!="1")
			{
				DrawBackgroundRectangle(30, GetWindowsPosition(ypos));
				DrawGrayRectangle(30, GetWindowsPosition(ypos));
				DrawText(FormatText(Application.GetResourceString("WIN_BUY_PRICE")+" : "+ FormatCurency(wine.BuyPrice),PROPERTY_WIDTH),45,GetWindowsPosition(ypos));
				DrawGrayRectangle(290, GetWindowsPosition(ypos));
				DrawText(FormatText(Application.GetResourceString("WIN_ESTIMATE")+" : "+ FormatCurency(wine.EvaluatePrice),PROP_WIDTH_Z),305,GetWindowsPosition(ypos));
				ypos+=20;
			}

			if(Application.AppSettings["WineReport"]["NoRackItems"] != "1")
			{
				// The section appears when the wine has rack items or is managed manually; with
				// manual management and no items, only the header with the bottle count is drawn.
				if((wine.RackItems.Count>0)|wine.ManualManagement)
				{
					string sBottlesCount = wine.ManualManagement ? wine.Bottles.ToString() : wine.RackItems.Count.ToString();
					// Localisation
					ypos += 20;
					ypos+=DrawHeaderText(Application.GetResourceString("RPT_RACKITEMS")+" ("+sBottlesCount+")",30, GetWindowsPosition(ypos));
					// The rack grouping below starts a new rack heading whenever Parent changes,
					// so it depends on Sort placing items of the same rack next to each other.
					wine.RackItems.Sort();
					Rack currentRack=null;
					int currentCount=0;
					for(int index=0;index<wine.RackItems.Count;index++)
					{
						if(wine.RackItems[index].Parent!=currentRack)
						{
							// On a rack change, a partly filled row (1 to 13 cells) still needs
							// its line break; a count of 0 or 14 means the break was already
							// taken.
							switch(currentCount)
							{
								case 0:
									break;
								case ITEMS_BY_ROW:
									break;
								default:
									ypos+=20;
									EnsureNewPage(ref ypos,wine);
									break;
							}
							currentCount=0;
							// Draw the rack name
							DrawGrayRectangle(30, GetWindowsPosition(ypos));
							DrawBoldText(FormatText(wine.RackItems[index].Parent.Name,580),45,GetWindowsPosition(ypos));
							ypos+=20;
							EnsureNewPage(ref ypos,wine);					
							currentRack = wine.RackItems[index].Parent;
						}
						// Draw the item
						if((currentCount%2)==0)
						{
							// Even cell positions get a 32-wide shaded background, so cells
							// alternate shading along the row.
							DrawBackgroundRectangle2(currentCount*ITEM_WIDTH+30,GetWindowsPosition(ypos),32 );
						}
						// A cell's x is its position times 35 plus 30; the fifth cell (count 4)
						// sits at x 170.
						DrawTextCenter(wine.RackItems[index].GetLegend(),currentCount*35+30,GetWindowsPosition(ypos),ITEM_WIDTH);
						currentCount++;
						// After 14 cells the row wraps, and a new page is started if the y offset
						// passed the bottom margin.
						if(currentCount==ITEMS_BY_ROW)
						{
							currentCount=0;
							ypos+=20;	
							EnsureNewPage(ref ypos,wine);
						}
					}
					if(wine.RackItems.Count>0)
					{
						// Closes a last partial row; 20 items in one rack fill 14 and then 6
						// cells, so y moves down once more.
						if((currentCount!=ITEMS_BY_ROW)&&(currentCount!=0))
						{
							ypos+=20;
							EnsureNewPage(ref ypos,wine);	
						}
					}
				}	
			}

			// Comment
			if(Application.AppSettings["WineReport"]["NoComment"] != "1")
			{
				// The comment block is printed unless NoComment is "1"; an empty comment is also
				// skipped when DontPrintEmptyComment is "1".
				if(!(wine.Comment == string.Empty && Application.AppSettings["WineReport"]["DontPrintEmptyComment"] == "1"))
				{
					EnsureNewPage(ref ypos,wine);	
					ypos+=20;
					EnsureNewPage(ref ypos,wine);
					ypos+=DrawHeaderText(Application.GetResourceString("WIN_COMMENT"),30, GetWindowsPosition(ypos));
					EnsureNewPage(ref ypos,wine);					

					// Text from GetAdditionalComment is appended after the wine comment, and the
					// result is trimmed.
					string comment = wine.Comment.Trim() + " " + GetAdditionalComment();
					comment = comment.Trim();

					string currentLine = string.Empty;
					string[] comments = comment.Split(char.Parse(" "));
					int lineLenght = 0; 
					for(int icomment=0 ; icomment < comments.Length ; icomment++)
					{
						string word = comments[icomment];
						if(lineLenght + word.Length > 115)
						{
							if(currentLine != string.Empty)
							{
								DrawText(currentLine, 30 ,GetWindowsPosition(ypos)); 
							}
							currentLine = string.Empty; 
							ypos += 16;
							EnsureNewPage(ref ypos,wine);	
							lineLenght=0;
						}
						// The separating space counts toward the 115-character limit; repeated
						// spaces yield empty words, and each one adds a single space.
						if(lineLenght>0)
						{
							currentLine+=" ";
							lineLenght+=1;
						}
						for(int ichar = 0 ; ichar < word.Length ; ichar++)
						{
							// A newline inside a word ends the current line at once, and the rest
							// of the word begins the next line without a leading space.
							if(word[ichar] != '\n')
							{
								currentLine += word[ichar].ToString();
								lineLenght++;
							}
							else
							{
								if(currentLine != string.Empty)
								{
									DrawText(currentLine, 30 ,GetWindowsPosition(ypos)); 
								}
								currentLine = string.Empty; 
								ypos += 16;
								EnsureNewPage(ref ypos,wine);	
								lineLenght=0;
							}
						}
					}
					// Draws whatever text remains after the last word.
					if(currentLine != string.Empty)
					{
						DrawText(currentLine, 30 ,GetWindowsPosition(ypos)); 
					}
				}
			}

			// The picture is fitted into a 150x150 white canvas by ResizeImage and drawn on the
			// wine's first page at x 415, whatever page the layout has reached.
			if(wine.HasImage())
			{
				MibeTo.Framework.Core.Image img = wine.Image;
				if(img!=null)
				{
					m_image=img.GetImage();
					if(m_image!=null)
					{
						ResizeImage();
						firstPage.addImage(m_image, 415, GetWindowsPosition(290));
						m_image.Dispose();
					}
				}
			}
		}
		/// <summary>
		/// Subclasses can override this to add text after the wine comment; the base returns an
		/// empty string, which the trim removes.
		/// </summary>
		protected virtual string GetAdditionalComment()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// Give a food string
		/// </summary>
		private string GetFoodString(Wine wine)
		{
			// Collects the localized name of each food flag set on the wine, using resource key
			// "_FOOD" plus the numeric value. Flags 1 and 4 set, for example, give the texts for
			// _FOOD1 and _FOOD4 joined by ", ".
			StringBuilder builder = new  StringBuilder();
			// The cast to byte[] requires FoodType to be backed by byte values.
			byte[] foodList = (byte[])Enum.GetValues(typeof(FoodType));
			for(int index=0;index<foodList.Length;index++)
			{
				if(foodList[index] > (byte) FoodType.None )
				{
					FoodType food = (FoodType)foodList[index];
					// Flag test: an enum value with several bits matches only when all of its bits
					// are set in wine.Food.
					if((wine.Food & food)==food)
					{
						builder.Append(Application.GetResourceString("_FOOD"+foodList[index].ToString())+", ");
					}
				}
			}
			if(builder.Length>0)
			{
				// Drops the trailing ", " after the last name; with no foods, an empty string is
				// returned.
				builder.Remove(builder.Length-2,2);
			}	
			return builder.ToString();
		}
		/// <summary>
		/// Render the report header
		/// </summary>
		/// <param name="wine">Wine to render</param>
		protected virtual void RenderHeader(Wine wine)
		{
		}
		/// <summary>
		/// Render the wine image
		/// </summary>
		/// <param name="wine">Wine to render</param>
		private void RenderImage(Wine wine)
		{
			if(m_printImage)
			{
		
			}
		}
		/// <summary>
		/// Resise image
		/// </summary>
		private void ResizeImage()
		{
			
			// Fits m_image into a white 150x150 canvas and then replaces m_image with that canvas.
			Bitmap bitmap = new Bitmap(wineImageSize.Width,wineImageSize.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
				if(m_image.Width > wineImageSize.Width | m_image.Height > wineImageSize.Height )
				{
					if(m_image.Width>m_image.Height)
					{
						// Wider than tall and too large: width becomes 150 and height keeps the
						// ratio; 600x400 becomes 150x100, drawn at (0,25).
						Bitmap bm = new Bitmap(m_image,wineImageSize.Width,(int)((float)wineImageSize.Height*(float)m_image.Height/m_image.Width));
						m_realImageSize = bm.Size;
						graphics.Clear(Color.White);
						graphics.DrawImage(bm,75-bm.Width/2,75-bm.Height/2);
						bm.Dispose();
					}
					else if(m_image.Width<m_image.Height)
					{
						// Taller than wide: height becomes 150; 300x600 becomes 75x150, drawn at
						// (38,0) because 75/2 truncates to 37.
						Bitmap bm = new Bitmap(m_image,(int)((float)wineImageSize.Width*(float)m_image.Width/m_image.Height),wineImageSize.Height);
						m_realImageSize = bm.Size;
						graphics.Clear(Color.White);
						graphics.DrawImage(bm,75-bm.Width/2,75-bm.Height/2);
						bm.Dispose();
					}
					// Too big
					else
					{
						// Square and larger than the box: drawn stretched to the full 150x150 with
						// high-quality interpolation.
						Bitmap bm = new Bitmap(bitmap,wineImageSize.Width,wineImageSize.Height);
						m_realImageSize = bm.Size;
						graphics.Clear(Color.White);
						graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
						graphics.DrawImage(m_image,0,0,150,150);
						bm.Dispose();
					}
				}
				// Too small
				else
				{
					// Fits within 150x150 and is drawn unscaled and centered; a 100x60 image is
					// drawn at (25,45).
					m_realImageSize = m_image.Size;
					graphics.Clear(Color.White);
					graphics.DrawImage( m_image,75-m_image.Width/2,75-m_image.Height/2);
				}
				// From here m_image refers to the canvas, which the caller adds to the page and
				// disposes.
				m_image = bitmap;
				graphics.Dispose(); 
		}
		/// <summary>
		/// Render attributes group
		/// </summary>
		/// <param name="wine">Wine to render</param>
		private void RenderWineAttributes(Wine wine)
		{				
			// Plain-text layout of the wine's attributes in 12pt black Helvetica, with rows 30
			// apart and columns at LEFT_MARGIN and LEFT_MARGIN2.
			int ypos=180;
			string text=string.Empty;
			
			Page.addText(Application.GetResourceString("WIN_REF") + " : " + wine.Reference, LEFT_MARGIN, GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);			
			Page.addText(Application.GetResourceString("WIN_YEAR")+" : "+FormatNumber(wine.Year,"_",4),210,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);			
			ypos+=30;

			// Appellation
			text=FormatText(Application.GetResourceString("WIN_APP")+" : "+wine.Appellation.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;

			// Country
			text=FormatText(Application.GetResourceString("WIN_COUNTRY")+" : "+wine.Country.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;

			text=FormatText(Application.GetResourceString("WIN_AREA")+" : "+wine.Area.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			Page.addText(Application.GetResourceString("WIN_CUVEE")+" : "+wine.Cuvee,210,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;

			// Compose cepage name
			if(wine.Assemblies.Count>0)
			{
				// Builds the grape list from assemblies, as in "60% A, 40% B"; with no assemblies,
				// the single Cepage name is used.
				string cepages = string.Empty;
				for(int index=0 ; index<wine.Assemblies.Count;index++ )
				{
					Assembly curAss = (Assembly)wine.Assemblies[index];
					cepages+=curAss.Percent.ToString()+ "% "+curAss.Cepage.ToString();
					if(index!=wine.Assemblies.Count-1)
					{
						cepages+=", ";
					}
				}
				text=FormatText(Application.GetResourceString("WIN_CEPAGE")+" : "+cepages,PROPERTY_WIDTH);
			}
			else
			{
				text=FormatText(Application.GetResourceString("WIN_CEPAGE")+" : "+wine.Cepage.Name,PROPERTY_WIDTH);
			}
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;

			// Category			
			text=FormatText(Application.GetResourceString("WIN_CATEGORY")+" : "+wine.Category.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			Page.addText(Application.GetResourceString("WIN_COLOR")+" : "+GetWineColor(wine.WineColorString),290,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;
			// Clasification
			text=FormatText(Application.GetResourceString("WIN_CLASSIFICATION")+" : "+wine.Classification.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			text=FormatText(Application.GetResourceString("WIN_BOTTLE")+" : "+wine.BottleType.Name,PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;
			// Plateau
			text=FormatText(Application.GetResourceString("WIN_START_DATE")+" "+FormatNumber(wine.ConsumeMin,"_",4)+" "+Application.GetResourceString("WIN_TO")+" "+FormatNumber(wine.ConsumeMax,"_",4),PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			text=FormatText(Application.GetResourceString("WIN_BEST_DATE")+" "+FormatNumber(wine.BestMin,"_",4)+" "+Application.GetResourceString("WIN_TO")+" "+FormatNumber(wine.BestMax,"_",4),PROPERTY_WIDTH);
			Page.addText(text,LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;
			// Price
			text=Application.GetResourceString("WIN_BUY_PRICE")+" : "+ FormatCurency(wine.BuyPrice);
			Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) ,predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			text=Application.GetResourceString("WIN_ESTIMATE")+" : "+ FormatCurency(wine.EvaluatePrice);
			Page.addText(text,LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;
			// Temperature
			Page.addText(Application.GetResourceString("WIN_TEMP2")+ " : " + FormatNumber2(wine.Temperature.ToString() , "_" , 2),LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			Page.addText(Application.GetResourceString("WIN_DEGREE")+" : "+FormatNumber2(wine.Degree .ToString() , "_" , 2),LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			ypos+=30;

			// Provider 
			if(m_printProvider)
			{
				// Provider
				text=FormatText(Application.GetResourceString("WIN_OWNER")+" : "+wine.Owner.Name,PROPERTY_WIDTH2);
				Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				ypos+=30;
				// Address
				text=FormatText(Application.GetResourceString("LST_ADDRESS")+" : "+wine.Owner.Address1,PROPERTY_WIDTH2);
				Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				ypos+=30;
				// The second address line is printed, indented with spaces, only when it is not
				// empty.
				if(wine.Owner.Address2!=string.Empty)
				{
					text=FormatText(wine.Owner.Address2,PROPERTY_WIDTH2);
					Page.addText("               "+text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
					ypos+=30;
				}
				Page.addText(Application.GetResourceString("LST_CITY")+" : "+wine.Owner.City,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				Page.addText(Application.GetResourceString("LST_ZIP")+" : "+wine.Owner.ZipCode,LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				ypos+=30;
				Page.addText(Application.GetResourceString("LST_EMAIL")+" : "+wine.Owner.Email,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				Page.addText(Application.GetResourceString("LST_WEB")+" : "+wine.Owner.Web,LEFT_MARGIN2,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				ypos+=30;
			}
			
			// Location
			if(m_printLocation)
			{
				// The bottle count comes from Bottles under manual management, otherwise from the
				// number of rack items.
				string sBottlesCount = wine.ManualManagement ? wine.Bottles.ToString() : wine.RackItems.Count.ToString();
				// Localisation
				text=FormatText(Application.GetResourceString("WIN_BOTTLES")+" : "+sBottlesCount,PROPERTY_WIDTH2);
				Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				ypos+=30;
				wine.RackItems.Sort();
				Rack currentRack=null;
				int currentCount=0;
				for(int index=0;index<wine.RackItems.Count;index++)
				{
					if(wine.RackItems[index].Parent!=currentRack)
					{
						switch(currentCount)
						{
							case 0:
								break;
							case ITEMS_BY_ROW:
								break;
							default:
								ypos+=30;
								EnsureNewPage(ref ypos,wine);
								break;
						}
						currentCount=0;
	
						// Print rack and Place
						Page.addText(wine.RackItems[index].Parent.Name,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelveticaBold, 12 ,predefinedColor.csBlack);
						ypos+=30;
						EnsureNewPage(ref ypos,wine);					
						currentRack = wine.RackItems[index].Parent;
					}
					// Print position in rack				
					Page.addText(wine.RackItems[index].GetLegend(),currentCount*ITEM_WIDTH+LEFT_MARGIN,GetWindowsPosition(ypos) ,predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);

					currentCount++;
					if(currentCount==ITEMS_BY_ROW)
					{
						currentCount=0;
						ypos+=30;	
						EnsureNewPage(ref ypos,wine);
					}
				}
				if(wine.RackItems.Count>0)
				{
					if((currentCount!=ITEMS_BY_ROW)&&(currentCount!=0))
					{
						ypos+=30;
						EnsureNewPage(ref ypos,wine);	
					}
				}
			}
			EnsureNewPage(ref ypos,wine);

			// Food
			if(wine.Food!=FoodType.None)
			{
				text=Application.GetResourceString("WIN_FOOD")+" : ";
				Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
				RenderFood(80,ypos,wine);
				ypos+=40;
				EnsureNewPage(ref ypos,wine);
			}

			// Comment
			string comment=wine.Comment;
			Page.addText(Application.GetResourceString("WIN_COMMENT"),LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			text=string.Empty;
			// The comment is cut every 95 characters regardless of word boundaries; index 0 also
			// triggers the step, so the first line goes 30 below the heading. A 200-character
			// comment gives lines of 95, 95 and 10.
			for(int index=0;index<comment.Length;index++)
			{
				if(index%95==0)
				{
					if(text!=string.Empty)
					{
						Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
					}
					text=string.Empty;
					ypos+=30;
					EnsureNewPage(ref ypos,wine);
				}	
				text+=comment[index].ToString();
			}
			if(text!=string.Empty)
			{
				Page.addText(text,LEFT_MARGIN,GetWindowsPosition(ypos) , predefinedFont.csHelvetica, 12 ,predefinedColor.csBlack);
			}
		}
		/// <summary>
		/// Add food element
		/// </summary>
		private void RenderFood(int x, int y, Wine wine)
		{
			// index counts matched foods and sets the icon slot 48 units apart; it advances even
			// when the icon is not found, which leaves that slot blank.
			int index=0;
			byte[] foodList = (byte[])Enum.GetValues(typeof(FoodType));
			for(int i=0;i<foodList.Length;i++)
			{
				if(foodList[i] > (byte) FoodType.None )
				{
					FoodType food = (FoodType)foodList[i];
					if((wine.Food & food)==food)
					{
						Image img = RessourceHelper.GetImage(FOOD_NAMESPACE+foodList[i].ToString()+".gif");
						if(img!=null)
						{
							FillTransparentImage(img);
							Page.addImage(img  , x + index*48 , GetWindowsPosition(y+10));
							img.Dispose();
						}
						index++;
					}
				}
			}
		}

		private void FillTransparentImage(Image img)
		{
			Bitmap newImage = new Bitmap(img);
			for(int i = 0 ; i<newImage.Width ; i++)
			{
				for(int j = 0 ; j < newImage.Height ; j++)
				{
					if(newImage.GetPixel(i,j) == Color.Transparent )
					{
						newImage.SetPixel(i , j , Color.White);
					}
				}
			}
			img = newImage;
		}
		/// <summary>
		/// Format a string
		/// </summary>
		/// <param name="value">value to format</param>
		private string FormatText(string value,int width)
		{				
			// Replace line break
			string result=value.Trim().Replace("\n"," ");
			string text=string.Empty;
			for(int index=0;index<result.Length;index++)
			{
				text+=result[index];
				if(Graphics.MeasureString(text,wineMeasureFont).Width>width)
				{
					text+="...";
					break;
				}
			}
			return text;
		}
		private string GetWineColor(string color)
		{
			// Maps the stored color name to a localized label; "Yellow" uses the WINE_COLOR_CHAMP
			// key, and any other name falls back to WINE_COLOR_MISC.
			if(color.ToString()=="Red")
			{
				return Application.GetResourceString("WINE_COLOR_RED");
			}
			else if(color.ToString()=="Rosy")
			{
				return Application.GetResourceString("WINE_COLOR_ROSY");
			}
			else if(color.ToString()=="White")
			{
				return Application.GetResourceString("WINE_COLOR_WHITE");
			}
			else if(color.ToString()=="Yellow")
			{
				return Application.GetResourceString("WINE_COLOR_CHAMP");
			}
			else if(color.ToString()=="LiqueurLike")
			{
				return Application.GetResourceString("WINE_COLOR_LIQUEUR");
			}
			else
			{
				return Application.GetResourceString("WINE_COLOR_MISC");
			}
		}
		/// <summary>
		/// Past Page.height-50, RenderWine(wine,false) starts a page with only the footer line, and
		/// the caller's y offset is reset to 100 through the ref parameter. The return value
		/// reports whether a page was added.
		/// </summary>
		private bool EnsureNewPage(ref int currentY, Wine wine)
		{
			bool result = false;
			if(currentY>Page.height-50)
			{
				// Create a new page				
				// printheader & footer
				RenderWine(wine,false);
				currentY=100;	
				result = true;
			}
			return result;
		}
		#region Parameter configuration
		/// <summary>
		/// Print location
		/// </summary>
		public bool PrintLocation
		{
			get{return m_printLocation;}
			set
			{
				// The setter stores the value only when it differs and has no other effect.
				if(m_printLocation!=value)
				{
					m_printLocation=value;
				}
			}
		}
		/// <summary>
		/// Print Provider
		/// </summary>
		public bool PrintProvider
		{
			get{return m_printProvider;}
			set
			{
				if(m_printProvider!=value)
				{
					m_printProvider=value;
				}
			}
		}
		/// <summary>
		/// Print Image
		/// </summary>
		public bool PrintImage
		{
			get{return m_printImage;}
			set
			{
				if(m_printImage!=value)
				{
					m_printImage=value;
				}
			}
		}
		#endregion		
	

		private string FormatCurency(float price)
		{
			string result=" ";
			// A price of 0 or less yields a single space, so the label prints with no value; 12.5
			// becomes "12.5" plus the CURRENCY_PDF text, formatted with the current culture.
			if(price > 0)
			{
				result = price.ToString() + " " + Application.GetResourceString("CURRENCY_PDF");
			}
			return result;
		}

		private string FormatNumber(ushort number, string replaceChar, int repeat)
		{
			string result = string.Empty;
			// Only 1701 to 2099 prints as a number; any other value, such as 0, becomes the
			// placeholder repeated, as in "____".
			if(number > 1700 && number < 2100)
			{
				result = number.ToString();
			}
			else
			{
				for(int i = 0 ; i < repeat ; i++)
				{
					result += replaceChar;
				}
			}
			return result;
		}

		private string FormatNumber2(string number, string replaceChar, int repeat)
		{
			string result = string.Empty;
			// Only the exact string "0" is replaced by the placeholder; a value such as "12.5"
			// prints unchanged.
			if(number != "0")
			{
				result = number.ToString();
			}
			else
			{
				for(int i = 0 ; i < repeat ; i++)
				{
					result += replaceChar;
				}
			}
			return result;
		}
	}
}
