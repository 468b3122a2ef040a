/*
 * Draws an extended 480x190 tooltip preview for a rack cell, with a 100x160 thumbnail on the left
 * and the wine's details on the right. Everything is painted into an off-screen bitmap, which is
 * then copied unscaled onto the caller's Graphics. The thumbnail is loaded and shrunk once per
 * wine and reused until Draw receives a different wine object. The details end with the cell's
 * annotation, read from the host application's AppSettings["rlp"] by the item's SystemUID; the
 * application comes from the thread data slot that EntryPoint fills.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using MibeTo.Application;
using MibeTo.Framework.Core;

namespace MibeTo.AddIn.EvsaRex
{
	public class Preview : DefaultWinePreview
	{		
		/// <summary>
		/// Whole preview size, also passed to the base constructor; the info panel gets the width
		/// left after ImageSize, 380 px.
		/// </summary>
		private static Size SIZE		 = new Size(480,190);
		private static Size ImageSize	 = new Size(100,160);

		/// <summary>
		/// Null when the slot holds nothing on the constructing thread; DrawInfos then prints a
		/// placeholder instead of the annotation and comment.
		/// </summary>
		public IApplication Application		= null;
		/// <summary>
		/// The wine whose thumbnail is cached in m_wineImage; CacheBitmap compares it by reference.
		/// </summary>
		private Wine m_wine					= null;
		private System.Drawing.Image m_wineImage	= null;
		private StringFormat m_rightFormat	= null;
		/// <summary>
		/// The cell last passed to Draw, used by DrawInfos to look up its annotation.
		/// </summary>
		private RackItem item = null;

		private System.Drawing.Font TitleFont2		= new Font("Tahoma", 10, FontStyle.Bold);
		private System.Drawing.Font DefaultFont		= new Font("Tahoma", 9.25f, FontStyle.Regular);		

		private System.Drawing.Pen m_blackPen		= new Pen(Color.Black);

		public Preview() : base( "Prévisualisation étendue 2 - (480 * 190)", SIZE.Width, SIZE.Height )
		{
			m_rightFormat			= (StringFormat) StringFormat.GenericDefault.Clone ();
			m_rightFormat.Alignment	= StringAlignment.Far;

			// Thread data is per-thread, so this only finds the application set by
			// EntryPoint.OnInitialize when both run on the same thread.
			LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("slot1");
			this.Application		= (IApplication) System.Threading.Thread.GetData(slot);     
		}
			
		/// <summary>
		/// The finalizer releases the cached thumbnail and the GDI+ font and pen objects.
		/// </summary>
		~Preview()
		{					
			ClearBitmap();

			if( TitleFont != null ){
				TitleFont.Dispose();
				TitleFont = null;
			}

			if( DefaultFont != null ){
				DefaultFont.Dispose();
				DefaultFont = null;
			}

			if( m_blackPen != null ){
				m_blackPen.Dispose();
				m_blackPen = null;
			}
		}
					
		private void ClearBitmap()
		{
			if( m_wineImage != null ){
				m_wineImage.Dispose();
				m_wineImage = null;
			}
		}

		public override void Draw( Graphics graphics, RackItem item )
		{				
			this.item = item;

			// Must run before DrawThumb and DrawInfos, which both read m_wine and m_wineImage.
			CacheBitmap( item.Wine );

			// Create in-memory bitmap
			Bitmap bitmap	= new Bitmap( SIZE.Width, SIZE.Height );
			Graphics g		= Graphics.FromImage( bitmap );
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;	
			g.Clear(Color.WhiteSmoke);						
			
			// Dessin de la vignette et informations bouteille
			DrawThumb(g, new Rectangle(0,0,ImageSize.Width,ImageSize.Height) );
			// The info panel starts right of the thumbnail: x = 100, width 480 - 100 = 380, full
			// height.
			DrawInfos( g, new Rectangle(ImageSize.Width,0,SIZE.Width-ImageSize.Width,SIZE.Height) );
			
			// Rectangle noire autour de l'image
			Rectangle toolTipRect = new Rectangle(0,0,SIZE.Width-1,SIZE.Height-1);
			g.DrawRectangle( new Pen( Color.Black ), toolTipRect );

			// Finalisation
			graphics.DrawImageUnscaled( bitmap, 0, 0 );

			g.Dispose();
			bitmap.Dispose();
		}

		private void CacheBitmap(Wine wine)
		{
			// The object cast forces a reference comparison, so any different Wine instance
			// reloads the image even if it would compare equal.
			if( (object) m_wine != wine )
			{
				// The old thumbnail is released first. If the new wine has no image, or loading
				// fails, m_wineImage stays null and DrawThumb draws only the frame.
				ClearBitmap();
				m_wine = wine;

				if( m_wine.HasImage() )
				{
					MibeTo.Framework.Core.Image image = wine.Image;
					if( image != null )
					{
						try {
															
							m_wineImage = image.GetImage();

							// Only images larger than the 100x160 box in either direction are
							// shrunk; smaller ones keep their size and DrawThumb centres them.
							if( (m_wineImage.Width > ImageSize.Width) | (m_wineImage.Height > ImageSize.Height) )
							{
								// Worked sizes: 400x200 becomes 100x50, 200x400 becomes 80x160,
								// and a square becomes 100x100.
								if( m_wineImage.Width > m_wineImage.Height )
								{
									Bitmap resizedBitmap  = new Bitmap( m_wineImage, ImageSize.Width, (int) ((float) ImageSize.Width * (float) m_wineImage.Height / (float) m_wineImage.Width ) );
									m_wineImage = resizedBitmap;								
								}
								else if( m_wineImage.Width < m_wineImage.Height )
								{
									// Each side is clamped to the box. For 150x200, width =
									// min(100, 120) = 100 and height = min(160, 133) = 133.
									Bitmap resizedBitmap  = new Bitmap( m_wineImage, Math.Min( ImageSize.Width, (int) ((float) ImageSize.Height * (float) m_wineImage.Width / (float) m_wineImage.Height) ), Math.Min( ImageSize.Height, (int) ((float) ImageSize.Width * (float) m_wineImage.Height / (float) m_wineImage.Width) ) );
									m_wineImage = resizedBitmap;								
								}
								else
								{
									Bitmap resizedBitmap  = new Bitmap( m_wineImage, ImageSize.Width, ImageSize.Width );
									m_wineImage = resizedBitmap;								
								}
							}						

						}
						catch{
							// Any failure while loading or resizing drops the thumbnail instead of
							// stopping the preview.
							ClearBitmap();
						}
						finally
						{
							// The framework image wrapper is disposed whether or not loading
							// succeeded; only the System.Drawing image is kept.
							if( image != null ){
								image.Dispose();
								image = null;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays out fixed rows from the top of the panel: a 36 px title band, the appellation,
		/// country and area, a two-column block of drinking window, price, peak and stock, then the
		/// comment. With the panel at x 100 and width 379, text rows start at x 106 and at y 45,
		/// 61, 89, 105 and 133.
		/// </summary>
		private void DrawInfos( Graphics g, Rectangle bounds )
		{
			// Adjust the bounds
			bounds.Width -= 1;
			bounds.Height -= 1;

			// Dessine le rectangle de fond
			Rectangle	topRectangle	= new Rectangle( new Point( bounds.X, bounds.Y ), new Size( bounds.Width, 36 ) );					

			// This black brush paints all text in the panel.
			using( SolidBrush background = new SolidBrush( Color.Black ) )
			{
				// ligne de séparation		
				using( Pen gridPen = new Pen(Color.Black))			
					g.DrawLine( gridPen, new Point( bounds.X, topRectangle.Height ), new Point( bounds.X + bounds.Width, topRectangle.Height ) );

				// Dessiner le rectangle de titre
				using( LinearGradientBrush linearGradientBrush = new LinearGradientBrush( 
						   topRectangle, 
						   Utility.GetWineColor( m_wine ),						   
						   Color.WhiteSmoke, 
						   LinearGradientMode.Vertical ) )
				{
					// The gradient runs from the wine's colour at the top to WhiteSmoke at the
					// bottom of the band.
					g.FillRectangle( linearGradientBrush, topRectangle );				
			
					// Draws title
					string content = string.Empty;
					if( m_wine.Name.Trim() != string.Empty )							
						content += m_wine.Name.Trim();					
					else
						content += "Vin sans nom";				

					// Insets the title 6 px and leaves 40 px on the right for the year column, so
					// long names stay left of it.
					topRectangle.X		+= 6;
					topRectangle.Width	-= 46;
					g.DrawString( content, TitleFont2, background, topRectangle, stringFormat );
					
					// Restore the bounds
					topRectangle.X		-= 6;
					topRectangle.Width	+= 6;

					// separation line
					g.DrawLine( m_blackPen, new Point( bounds.X + bounds.Width - 40, 0 ), new Point( bounds.X + bounds.Width - 40, topRectangle.Height ) );										
			
					// Année
					if( m_wine.Year > 0 )
						g.DrawString( m_wine.Year.ToString(), TitleFont2, background, bounds.X + bounds.Width - 40 + 2, bounds.Y + 9 );
					
					// Appellation
					Rectangle appRectangle = new Rectangle( bounds.X + 6, bounds.Y + topRectangle.Height + 9, bounds.Width, 16 );
					g.DrawString( m_wine.Appellation.Name, TitleFont2, background, appRectangle, stringFormat );
							
					// Country
					appRectangle.Y += 16;
					// Builds "Country - Area - " from the non-empty names. With France and
					// Bordeaux, trimming and dropping the last dash give "France - Bordeaux ";
					// with both names empty the line is blank.
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					
					content = m_wine.Country.Name.Trim();
					if( content != null  &&  content != string.Empty )
						builder.Append( content + " - " );					
				
					content = m_wine.Area.Name.Trim();
					if( content != null  &&  content != string.Empty )
						builder.Append( content + " - " );

					content = builder.ToString().Trim();
					if( content.EndsWith("-") )
						content = content.Substring(0,content.Length - 1);
				
					g.DrawString( content, DefaultFont, background, appRectangle, stringFormat );		
				
					// Separation line		
					g.DrawLine( m_blackPen, new Point( bounds.X, appRectangle.Bottom + 6 ), new Point( bounds.Right, appRectangle.Bottom + 6 ) );
					
					// Middle separation
					int middle = appRectangle.X + (int)((float) appRectangle.Width / 2) - 12;
					// Vertical divider between the two columns. For the default panel it sits at
					// 106 + 189 - 12 = 283 and spans from y 83 to 127.
					g.DrawLine( m_blackPen, new Point( middle, appRectangle.Bottom + 6 ), new Point( middle, appRectangle.Bottom + 50 ) );

					// To drink
					// Estimation
					appRectangle.Y += 28;				
					content = "A boire  : ";
					g.DrawString( content, DefaultFont, background, appRectangle, stringFormat );					
										
					// Display average range					
					if( m_wine.ConsumeMin > 0 )
					{
						// Shown only when the minimum is positive; a maximum of 0 shows the
						// minimum alone, otherwise the text reads "min-max".
						content = m_wine.ConsumeMin.ToString();
						if( m_wine.ConsumeMax > 0 )
							content = content + "-" + m_wine.ConsumeMax;
						
						// Values are placed at fixed pixel offsets after each label rather than
						// measured, so the offsets 53, 73 and 48 must change with the label texts
						// or font.
						g.DrawString( content, TitleFont, background, appRectangle.Left+53, appRectangle.Top );
					}

					// To drink					
					// estimation
					appRectangle.X += (int)((float) appRectangle.Width / 2);				
					content = "Estimation : ";
					g.DrawString( content, DefaultFont, background, appRectangle, stringFormat );
						
					// Display average range
					if( m_wine.EvaluatePrice	> 0 )
					{
						content = m_wine.EvaluatePrice.ToString() + " €";										
						g.DrawString( content, TitleFont, background, appRectangle.Left+73, appRectangle.Top );
					}

					// Cellaring
					appRectangle.Y += 16;
					// Moves back to the left column for the next row.
					appRectangle.X -= (int)((float) appRectangle.Width / 2);
					content = "Apogée : ";
					g.DrawString( content, DefaultFont, background, appRectangle, stringFormat );
						
					if( m_wine.BestMin > 0 )
					{
						content = m_wine.BestMin.ToString();
						if( m_wine.BestMax > 0 )
							content = content + "-" + m_wine.BestMax;
						
						g.DrawString( content, TitleFont, background, appRectangle.Left+53, appRectangle.Top );
					}

					// Cellaring					
					appRectangle.X += (int)((float) appRectangle.Width / 2);
					content = "Stock : ";
					g.DrawString( content, DefaultFont, background, appRectangle, stringFormat );										
				
					// Manually managed wines show their stored bottle count; otherwise the count
					// is the number of the wine's rack items.
					int displayBottles = m_wine.ManualManagement ? m_wine.Bottles : m_wine.RackItems.Count;
					// The leading spaces push the number further right of the label.
					content = "       " + displayBottles.ToString();
					g.DrawString( content, TitleFont, background, appRectangle.Left+48, appRectangle.Top );

					// Separation line
					g.DrawLine( m_blackPen, new Point( bounds.X, appRectangle.Bottom + 6 ), new Point( bounds.Right, appRectangle.Bottom + 6 ) );

					// Cellaring
					appRectangle.X -= (int)((float) appRectangle.Width / 2);
					appRectangle.Y += 28;
					// Leaves 48 px, from y 133 to 181, for the annotation and the comment to wrap
					// in.
					appRectangle.Height = 48;
					
					// Without the application there is no annotation store, so a placeholder is
					// drawn and the comment is skipped.
					if( Application == null )
					{
						g.DrawString( "(OCContext.Application == null-)", DefaultFont, background, appRectangle, stringFormat );
						return;
					}							
					
					string reason = Application.AppSettings["rlp"][item.SystemUID];
					
					// An empty string means the cell has no annotation; otherwise the reason comes
					// first and the comment follows on its own line.
					if( reason != string.Empty )
						g.DrawString( "Raison : " + reason + Environment.NewLine + m_wine.Comment, DefaultFont, background, appRectangle, stringFormat );										
					else
						g.DrawString( m_wine.Comment, DefaultFont, background, appRectangle, stringFormat );															
				}
			}
		}

		/// <summary>
		/// Places the thumbnail in the 100x160 box. Full-width images are centred vertically,
		/// full-height ones horizontally, a 100x160 image sits at the corner, and any other size is
		/// centred both ways. For example, a 100x50 thumbnail is drawn at y = (160 - 50) / 2 = 55.
		/// </summary>
		private void DrawThumb( Graphics g, Rectangle bounds)
		{
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			if( m_wineImage != null )
			{
				if( (m_wineImage.Width == ImageSize.Width ) && (m_wineImage.Height < ImageSize.Height) )
				{
					g.DrawImage( m_wineImage, bounds.X, bounds.Y + (int) ((float) (bounds.Height - m_wineImage.Height) / 2));                            				
				}
				else if( (m_wineImage.Width == ImageSize.Width) && (m_wineImage.Height == ImageSize.Height) )
				{				
					g.DrawImage( m_wineImage, bounds.X, bounds.Y );										
				}
				else if( (m_wineImage.Width < ImageSize.Width) && (m_wineImage.Height == ImageSize.Height) )
				{
					g.DrawImage( m_wineImage, bounds.X + (int) ((float) (bounds.Width - m_wineImage.Width) / 2), bounds.Y);					
				}
				else
				{
					// This branch centres from the box size alone, without bounds.X or Y, which
					// works because Draw passes a box at 0,0; an 80x100 image lands at (10, 30).
					g.DrawImage( m_wineImage, ((int) bounds.Width / 2) - ((int) m_wineImage.Width / 2),
									 ((int) bounds.Height / 2) - ((int) m_wineImage.Height / 2),
									 m_wineImage.Width,
									 m_wineImage.Height );					
				}
			}

			// The frame is drawn whether or not a thumbnail exists.
			using(Pen blackline = new Pen( Color.Black ))
				g.DrawRectangle( blackline, bounds );
		}
	}
}
