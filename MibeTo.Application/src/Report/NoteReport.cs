/*
 * Builds a PDF report of tasting notes on top of BaseReport, one page per Note in the datasource.
 * ValidateDatasource accepts the datasource only if it is non-null and every entry is a Note, and
 * for 20 or more entries stores the count and asks for the long-process UI. RenderReport then
 * brackets one RenderNote call per note between BeginRenderReport and EndRenderReport, reporting a
 * percentage when that count was stored. RenderNote opens the page, writes the footer, calls
 * RenderName and the overridable RenderHeader, and adds a bookmark. RenderName lays out the
 * sections top to bottom with a running y offset that DrawHeaderText and DrawMultiline advance,
 * while FormatText shortens single-line values to a pixel width.
 */
#region * Using *
using System;
using System.Windows.Forms;

using System.Drawing;
using Image = System.Drawing.Image;
using MibeTo.Framework.Core;
#endregion

namespace MibeTo.Application.Report
{
    /// <summary>
    /// Cette classe permet de générer le rapport des notes de dégustation, une page par note
    /// </summary>
    public class NoteReport : BaseReport
    {
        #region * Const *
        private const int LEFT_MARGIN = 30;
        private const int LEFT_MARGIN2 = 290;        
        private const int PROPERTY_WIDTH = 270;
        private const int PROPERTY_WIDTH2 = 470;
        private const int PROPERTY_HEIGHT = 30;
        private const int PROP_WIDTH = 250;
        private const int PROP_WIDTH_Z = 290;
        private const int ITEMS_BY_ROW = 14;
        private const int ITEM_WIDTH = 35;
        /// <summary>
        /// Threshold for progress reporting: with 20 or more notes, m_count is set and SetPercent
        /// is called per note; below it, m_count stays 0 and no progress is sent.
        /// </summary>
        private const int MIN_ELEMENT_SHOW_PAGE = 20;
        private const int START_X = 30;
        /// <summary>
        /// Vertical step added after each property row before the free-text comment; half of it
        /// (10) separates the sections.
        /// </summary>
        private const int PROP_HEIGHT = 20;
        /// <summary>
        /// Maximum characters per line in DrawMultiline, counting the separating spaces.
        /// </summary>
        private const int CHAR_SIZE = 115;

        private static Size wineImageSize = new Size(90, 90);
        /// <summary>
        /// Serves both as the size of the title bitmap (200 by 100) and as the layout rectangle the
        /// title is centred in.
        /// </summary>
        private static Rectangle Bounds = new Rectangle(5, 0, 200, 100);
        /// <summary>
        /// Light gray used for the separator line and the tasting date.
        /// </summary>
        private static MibeTo.Framework.sharpPDF.pdfColor color = new MibeTo.Framework.sharpPDF.pdfColor(0xBA, 0xBA, 0xBA);
        #endregion

        #region * Variables *        
        private Image m_image = null;
        protected Font wineFont = new Font("Arial", 11, FontStyle.Bold);
        /// <summary>
        /// Font that FormatText measures against when deciding where to cut a value.
        /// </summary>
        private Font wineMeasureFont = new Font("Arial", 12);        
        /// <summary>
        /// Larger font used by RenderNote to measure the wine name against the page width.
        /// </summary>
        private Font wineMeasureFont2 = new Font("Arial", 18);
        private SolidBrush wineBrush = new SolidBrush(Color.Gray);        
        private StringFormat format = null;

        /// <summary>
        /// Number of notes when it reached MIN_ELEMENT_SHOW_PAGE, otherwise 0; RenderReport uses it
        /// as the divisor for progress.
        /// </summary>
        protected int m_count = 0;
        
        /// <summary>
        /// Title font, brush and format drawn through GDI+ into a bitmap rather than as PDF text.
        /// </summary>
        protected Font WineTitleFont = new Font("Georgia", 18);        
        protected StringFormat WineTitleFormat = null;
        protected SolidBrush WineTitleBrush = new SolidBrush(Color.FromArgb(16, 106, 175));
        #endregion

        #region * Constructor *
        /// <summary>
        /// Both constructors edit clones of StringFormat.GenericDefault, not the GenericDefault
        /// object itself, and set centred alignment; a change to this setup has to be made in both.
        /// </summary>
        public NoteReport(IApplication application) : base(application, null)
        {
            format = (StringFormat)StringFormat.GenericDefault.Clone();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            WineTitleFormat = (StringFormat)StringFormat.GenericDefault.Clone();
            WineTitleFormat.LineAlignment = StringAlignment.Center;
            WineTitleFormat.Alignment = StringAlignment.Center;

        }
        /// <summary>
        /// Same setup as the first constructor, but with report preferences handed to the base
        /// class.
        /// </summary>
        public NoteReport(IApplication application, ReportPreference reportPref) : base(application, reportPref)
        {
            format = (StringFormat)StringFormat.GenericDefault.Clone();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            WineTitleFormat = (StringFormat)StringFormat.GenericDefault.Clone();
            WineTitleFormat.LineAlignment = StringAlignment.Center;
            WineTitleFormat.Alignment = StringAlignment.Center;
        }
        /// <summary>
        /// Releases the GDI+ fonts, brushes and formats when the object is collected; the title
        /// objects are also set to null after disposal.
        /// </summary>
        ~NoteReport()
        {
            if (wineFont != null)
                wineFont.Dispose();
            if (wineMeasureFont2 != null)
                wineMeasureFont2.Dispose();
            if (wineBrush != null)
                wineBrush.Dispose();
            if (format != null)
                format.Dispose();
            
            if (WineTitleFont != null)
            {
                WineTitleFont.Dispose();
                WineTitleFont = null;
            }
            if (WineTitleFormat != null)
            {
                WineTitleFormat.Dispose();
                WineTitleFormat = null;
            }
            if (WineTitleBrush != null)
            {
                WineTitleBrush.Dispose();
                WineTitleBrush = null;
            }
        }        
        #endregion

        #region * BaseReport members *
        /// <summary>
        /// Returns false for a null datasource or at the first entry that is not a Note, which ends
        /// the scan; an empty list is valid and leaves m_count at 0.
        /// </summary>
        protected override bool ValidateDatasource()
        {
            bool result = true;
            if (Datasource == null)
            {
                result = false;
            } else
            {
                for (int i = 0; i < Datasource.Count; i++)
                {
                    if (!(Datasource[i] is Note))
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    // For example, 25 notes set m_count to 25 and request the long-process UI,
                    // while 19 notes reset m_count to 0.
                    if (Datasource.Count >= MIN_ELEMENT_SHOW_PAGE)
                    {
                        m_count = Datasource.Count;
                        OnRequestUILongProcess();
                    }
                    else
                        m_count = 0;
                }
            } 
             
            return result;
        }
        protected override void RenderReport()
        {   
            //reinitialise la police pour ne pas avoir de caractère parasite (certains pdf reader)
            wineFont = new Font("Arial", 11, FontStyle.Bold);

            // Every note is drawn between BeginRenderReport and EndRenderReport, in datasource
            // order.
            this.BeginRenderReport();            
            for (int i = 0 ; i< Datasource.Count; i++)
            {
                Note note = (Note)Datasource[i];
                RenderNote(note);    

                if (m_count >= MIN_ELEMENT_SHOW_PAGE)
                {
                    // Percent is i divided by m_count times 100, taken after note i is drawn; with
                    // 25 notes, i=0 gives 0 and the last note (i=24) gives 96, so 100 is never
                    // sent from this loop.
                    int progress = System.Convert.ToInt32(((float)i)/((float)m_count)*100);                    
                    SetPercent(progress);
                }
            }
            this.EndRenderReport(); 
            
            // The image field is disposed once all pages are drawn.
            if (m_image != null)
                m_image.Dispose();
        }
        #endregion

        #region * Private and Protected methods *
        protected virtual void RenderNote(Note note)
        {
            // The new page comes first so that PageNumber and Page in the footer and bookmark
            // refer to this note's page.
            NewPage();
            
            // Footer row: edit date at x 12 and the page number near the horizontal centre, both
            // 15 units from the page height.
            DrawText(Application.GetResourceString("RPT_EDIT") + " " + System.DateTime.Now.ToShortDateString(), 12, GetWindowsPosition(Page.height - 15));
            DrawText("- " + PageNumber.ToString() + " - ", Page.width/2 - 20, GetWindowsPosition(Page.height - 15));
            // RenderHeader runs after RenderName, so a subclass draws its header content onto a
            // page already holding the note.
            RenderName(note);
            RenderHeader(note);

            #region sizeString
            // Cuts the trimmed wine name one trailing character at a time, re-measuring with the
            // 18pt font, until it fits within the page width minus 120.
            int maxWidth = Page.width - 120;
            string wineDesc = note.Wine.Name.Trim();
            SizeF size = Graphics.MeasureString(wineDesc, wineMeasureFont2);
            while (size.Width > maxWidth)
            {
                wineDesc = wineDesc.Substring(0, wineDesc.Length - 1);
                size = Graphics.MeasureString(wineDesc, wineMeasureFont2);
            }
            #endregion            

            // Ajoute un lien dans le signet pour aller au vin
            this.Document.addBookmark(new MibeTo.Framework.sharpPDF.pdfBookmarkNode(
                Utility.ToAscii(note.Name), Page, false, 
                MibeTo.Framework.sharpPDF.pdfDestinationFactory.createPdfDestinationFit()));
        }

        /// <summary>
        /// Rempli le champs du nom du vin
        /// </summary>
        /// <param name="note"></param>
        protected virtual void RenderName(Note note)
        {
            // Running vertical offset; each draw converts it with GetWindowsPosition, and sections
            // below depend on the amount every earlier step added.
            int y;

            #region WineName
            // Utilisation du GDI+ pour dssiner le titre ("Georgia" non supporté par PDF par exemple)
            using (Bitmap temp = new Bitmap(Bounds.Width, Bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.Clear(Color.White);
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    
                    MibeTo.Framework.Core.Wine wine = note.Wine;
                    // The year is prefixed only when positive, e.g. Year 2005 gives "2005, "
                    // followed by the name; 0 shows the name alone.
                    if (wine.Year > 0)
                        g.DrawString(wine.Year.ToString() + ", " + wine.Name, WineTitleFont, WineTitleBrush, Bounds, WineTitleFormat);
                    else
                        g.DrawString(wine.Name, WineTitleFont, WineTitleBrush, Bounds, WineTitleFormat);
                }
                this.Page.addImage(temp, 140, BaseReport.GetWindowsPosition(125));
            }
            #endregion

            #region Ligne
            // Full-width gray separator under the title, at offset 132.
            y = 132;

            this.Page.drawLine(0, BaseReport.GetWindowsPosition(y), Page.width, BaseReport.GetWindowsPosition(y), color);
            #endregion
            #region Date            
            // Tasting date drawn in 10pt Helvetica at x 475, level with the title area.
            Page.addText(Application.GetResourceString("NOTE_DATE") + " : " + note.CreationTime.ToShortDateString(), 
                475, BaseReport.GetWindowsPosition(126), MibeTo.Framework.sharpPDF.Enumerators.predefinedFont.csHelvetica, 10, color);            
            #endregion
            #region Nom dégustation
            int width = Page.width;
            y = 150;
            // The three identity rows at 150, 170 and 190 alternate shading: only the first and
            // third also get a background rectangle.
            DrawBackgroundRectangle(30, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            DrawText(Application.GetResourceString("NOTE_DISPLAY") + " : " + note.Name.Trim(), 45, GetWindowsPosition(y));
            #endregion
            #region degustation avec, carafage
            y += 20;
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            // Resource keys are built from the enum's integer value; Carafage uses it as is (value
            // 2 gives "NOTE_CCAR2"), while the keys in the scored sections add 1 (VisualIntensity
            // 0 gives "NOTE_CVII1").
            DrawText(Application.GetResourceString("NOTE_CARA") + " : " + Application.GetResourceString("NOTE_CCAR" + ((int)note.Carafage).ToString()), 45, GetWindowsPosition(y));
            y += 20;
            DrawBackgroundRectangle(30, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            // Replaces the two-character sequence backslash followed by n, not a real newline,
            // with a space.
            DrawText(Application.GetResourceString("NOTE_PARTI") + " : " + note.TastingWith.Replace("\\n", " "), 45, GetWindowsPosition(y));
            #endregion
            #region notation visuel
            y += 40;
            // DrawHeaderText returns the height it used, which is added to y; the score is
            // followed by GetMaxNotation, e.g. 15 under H20 reads "15/20".
            y += DrawHeaderText(Application.GetResourceString("NOTE_VISUAL_TITLE") + " - " + note.VisualNote.ToString() + GetMaxNotation(note), LEFT_MARGIN, GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            // Property cells sit at x 40, 250 (PROP_WIDTH) and 390 over gray rectangles at 30, 240
            // and 380; FormatText caps the first cell at 270 pixels and the others at 290.
            DrawText(FormatText(Application.GetResourceString("NOTE_INTENSITY") + " : " + Application.GetResourceString("NOTE_CVII" + ((int)note.VisualIntensity + 1).ToString()), PROPERTY_WIDTH), 40, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(240, BaseReport.GetWindowsPosition(y));            
            DrawText(FormatText(Application.GetResourceString("NOTE_TEINTE") + " : " + Application.GetResourceString("NOTE_CVIC" + ((int)note.VisualColor + 1).ToString()), PROP_WIDTH_Z), PROP_WIDTH, BaseReport.GetWindowsPosition(y));
            // Steps down one row so the free-text comment starts below the property cells.
            y += PROP_HEIGHT;
            DrawMultiline(note.VisualComment.Trim(), 45, ref y);
            #endregion            
            #region notation olfactif
            // Half a row of space separates each section from the one before.
            y += PROP_HEIGHT / 2;
            y += DrawHeaderText(Application.GetResourceString("NOTE_OLF_VISUAL") + " - " + note.OlfactiveNote.ToString() + GetMaxNotation(note), LEFT_MARGIN, GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            DrawText(FormatText(Application.GetResourceString("NOTE_INTENSITY") + " : " + Application.GetResourceString("NOTE_COFI" + ((int)note.OlfactiveIntensity + 1).ToString()), PROPERTY_WIDTH), 40, GetWindowsPosition(y));
            DrawGrayRectangle(240, BaseReport.GetWindowsPosition(y));
            DrawText(FormatText(Application.GetResourceString("NOTE_DOM") + " : " + Application.GetResourceString("NOTE_COFD" + ((int)note.OlfDominant + 1).ToString()), PROP_WIDTH_Z), PROP_WIDTH, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(380, BaseReport.GetWindowsPosition(y));
            DrawText(FormatText(Application.GetResourceString("NOTE_COMPLEXITY") + " : " + Application.GetResourceString("NOTE_CCON" + ((int)note.Complexity + 1).ToString()), PROP_WIDTH_Z), 390, BaseReport.GetWindowsPosition(y));
            y += 20;
            // Components and the olfactory comment are laid out as separate blocks, each moving y
            // on its own, and an empty one still reserves 40.
            DrawMultiline(note.Components.Trim(), 40, ref y);
			DrawMultiline(note.OlfactiveComment.Trim(), 45, ref y);
            #endregion
            #region notation gustatif
            y += PROP_HEIGHT / 2;
            y += DrawHeaderText(Application.GetResourceString("NOTE_GUS_TITLE") + " - " + note.GustatoryNote.ToString() + GetMaxNotation(note), LEFT_MARGIN, GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            DrawText(FormatText(Application.GetResourceString("NOTE_SQE") + " : " + Application.GetResourceString("NOTE_CSKE" + ((int)note.Skeleton + 1).ToString()), PROPERTY_WIDTH), 40, GetWindowsPosition(y));
            DrawGrayRectangle(240, BaseReport.GetWindowsPosition(y));
            DrawText(FormatText(Application.GetResourceString("NOTE_MAT") + " : " + Application.GetResourceString("NOTE_CMAT" + ((int)note.Matter + 1).ToString()), PROP_WIDTH_Z), PROP_WIDTH, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(380, BaseReport.GetWindowsPosition(y));
            DrawText(FormatText(Application.GetResourceString("NOTE_PUI") + " : " + Application.GetResourceString("NOTE_CARO" + ((int)note.Aromatic + 1).ToString()), PROP_WIDTH_Z), 390, BaseReport.GetWindowsPosition(y));
            y += 20;
            DrawMultiline(note.GustatoryComment.Trim(), 45, ref y);
            // Second property row of the gustatory section, drawn below the first comment at the
            // offset DrawMultiline left.
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            DrawText(FormatText(Application.GetResourceString("NOTE_PUI") + " (" + 
                Application.GetResourceString("NOTE_FIN") + ") : " + 
                Application.GetResourceString("NOTE_CARO" + ((int)note.FinalAromatic + 1).ToString()), PROPERTY_WIDTH), 40, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(240, BaseReport.GetWindowsPosition(y));
            DrawText(FormatText(Application.GetResourceString("NOTE_DOM") + " : " + Application.GetResourceString("NOTE_CDOM" + ((int)note.Dominant + 1).ToString()), PROP_WIDTH_Z), PROP_WIDTH, BaseReport.GetWindowsPosition(y));
            DrawGrayRectangle(380, BaseReport.GetWindowsPosition(y));
            // Pai is printed as its own value, without a resource lookup.
            DrawText(FormatText(Application.GetResourceString("NOTE_PAI") + " : " + note.Pai.ToString(), PROP_WIDTH_Z), 390, BaseReport.GetWindowsPosition(y));
            y += 20;
            DrawMultiline(note.GustatoryComment2.Trim(), 45, ref y);
            #endregion            
            #region generale
            y += PROP_HEIGHT / 2;
            // The general section header carries no score or maximum.
            y += DrawHeaderText(Application.GetResourceString("NOTE_QUA"), 30, GetWindowsPosition(y));
            DrawGrayRectangle(30, BaseReport.GetWindowsPosition(y));            
            DrawText(FormatText(Application.GetResourceString("NOTE_HAR") + " : " + Application.GetResourceString("NOTE_CHAR" + ((int)note.Harmonize + 1).ToString()), PROPERTY_WIDTH), 40, GetWindowsPosition(y));
            y += 20;
            DrawMultiline(note.Comment.Trim(), 45, ref y);
			DrawMultiline(note.FollowingDay.Trim(), 45, ref y);
            #endregion            
        }

        private string GetMaxNotation(Note note)
        {             
            // Centesimal gives "/100", twenty-point "/20" and decimal "/10". Every other notation
            // type falls back to "/5".
            if (note.Notation == NotationType.Note_Centesimal) 
                return "/100";
            else if (note.Notation == NotationType.H20)
                return "/20";
            else if (note.Notation == NotationType.Note_Decimal) 
                return "/10";
            else
                return "/5";
        }
        /// <summary>
        /// Empty hook that subclasses can override to draw extra content after the name block.
        /// </summary>
        protected virtual void RenderHeader(Note note)
        {
        }        


        /// <summary>
        /// Dessine un multiline limité à 115 caractères
        /// </summary>
        /// <param name="text"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        protected void DrawMultiline(string text, int x, ref int y)
        {
            // Blank or whitespace-only text draws nothing but still moves y down by 40, keeping
            // the sections spaced.
            if (text.Trim() == string.Empty)
            {
                y += 40;
                return;
            }
            string ligne = string.Empty;

            // Words come from splitting on single spaces, so a line break inside a token is
            // handled by the character loop below. For example, two 60-character words: the first
            // fits (count 60); the second gives 120 > 115, so the first line is drawn and y moves
            // by 16; the last line is drawn at the end and y moves by 20, 36 in all.
            string[] tokens = text.Split(' ');
            int count = 0;
            for (int j = 0; j < tokens.Length; j++)
            {
                string buffer = tokens[j];
                // A single word longer than 115 characters is never split; it is drawn whole on
                // its own line after the wrap.
                if (count + buffer.Length > CHAR_SIZE)
                {
                    // All lines are drawn at x 30, whatever x is passed.
                    if (ligne != string.Empty)
                        DrawText(ligne, 30, BaseReport.GetWindowsPosition(y));
                    ligne = string.Empty;
                    y = y + 16;
                    count = 0;
                }
                
                // The separating space is added and counted only when the line already has text,
                // so a line never starts with a space.
                if (count > 0)
                {
                    ligne += " ";
                    count++;
                }
                
                for (int k = 0; k < buffer.Length; k++)
                {                     
                     // A newline inside a word draws the current line, moves down 16 and restarts
                     // the count, which also stops a leading space on the next line.
                     if (buffer[k] != '\n')
                      {
                          ligne += buffer[k];
                          count++;
                      }
                     else 
                     {
                         if (ligne != string.Empty)
                             DrawText(ligne, 30, BaseReport.GetWindowsPosition(y));
                         ligne = string.Empty;
                         y = y + 16;
                         count = 0;
                     }
                }
            }
            // Only a non-empty last line is drawn, and it is followed by a larger step of 20
            // instead of 16.
            if (ligne != string.Empty)
            {
                DrawText(ligne, 30, BaseReport.GetWindowsPosition(y));
                y += 20;
            }

        }
        /// <summary>
        /// Trims the value and turns newlines into spaces, then adds one character at a time and
        /// measures it in 12pt Arial; at the first character that makes it wider than width, "..."
        /// is appended and the loop stops, so that character stays in the result.
        /// </summary>
        private string FormatText(string value, int width)
        {
            string date = value.Trim().Replace("\n", " ");
            string buffer = string.Empty;
            for (int i=0; i <date.Length; i++)
            {
                buffer += date[i];

                if (Graphics.MeasureString(buffer, wineMeasureFont).Width > width)
                {
                    buffer += "...";
                    break;
                }
            }
            return buffer;
        }
        /// <summary>
        /// A price of zero or less yields a single space; a positive price is followed by the
        /// CURRENCY_PDF resource text.
        /// </summary>
        private string FormatCurency(float price)
        {
            string result = " ";
            if (price > 0)
                result = price.ToString() + " " + Application.GetResourceString("CURRENCY_PDF");
            return result;
        }
        /// <summary>
        /// Values from 1701 to 2099 are returned as text; any other value returns replaceChar
        /// repeated, e.g. 0 with "-" and 4 gives "----".
        /// </summary>
        private string FormatNumber(ushort number, string replaceChar, int repeat)
        {
            string result = string.Empty;
            if (number > 1700  && number < 2100)
                result = number.ToString();
            else 
                for (int i=0; i<repeat; i++) 
                    result += replaceChar;

            return result;
        }
        /// <summary>
        /// Only the exact string "0" is replaced by the repeated character; any other string,
        /// including "00" or an empty string, is returned unchanged.
        /// </summary>
        private string FormatNumber2(string number, string replaceChar, int repeat)
        {
            string result = string.Empty;
            if (number != "0")
                result = number.ToString();
            else 
                for (int i=0; i<repeat; i++) 
                    result += replaceChar;

            return result;
        }
        #endregion
    }
}
