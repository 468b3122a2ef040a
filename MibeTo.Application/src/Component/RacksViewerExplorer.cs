/*
 * Lists racks as thumbnail controls stacked top to bottom in a scrolling panel and opens a rack's
 * window when its thumbnail is clicked. Add creates one ThumbRackViewer per rack at m_top, the
 * next free y position. FindAndDelete and ReorderControls remove stale thumbnails and close the
 * gaps. Thumbnail images arrive through SetThumb, possibly from another thread, and are passed to
 * Bind on the UI thread. The thumbnail last pressed is the selection that the context menu's Open
 * and Refresh items act on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	public class RacksViewerExplorer : UserControl
	{
		const int WIDTH = 200;
		const int HEIGHT = 200;
		/// <summary>
		/// Y position for the next thumbnail; it starts at 10 and grows by each thumbnail's height.
		/// </summary>
		int m_top=10;
		/// <summary>
		/// m_rack and m_bmp carry SetThumb's arguments to Bind, which takes no parameters.
		/// </summary>
		Rack m_rack = null;
		Bitmap m_bmp =null;
		private System.Windows.Forms.Label lblTitle;
		/// <summary>
		/// Thumbnail last pressed with any mouse button; it is null after ClearControls or
		/// ReorderControls.
		/// </summary>
		ThumbRackViewer m_thbRack = null;
		IApplication m_application;
		public event EventHandler RackClick;
		private System.Windows.Forms.Panel panContainer;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem mnuRefresh;
		public event System.EventHandler RequestInvalidate;


		public RacksViewerExplorer(IApplication application)
		{			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.m_application = application;
			this.lblTitle.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.rackexplorer.gif");
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			this.mnuRefresh.Click +=new System.EventHandler(this.mnuRefresh_Click);
			base.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

			// Leading spaces leave room for the title image, which is aligned to the left of the
			// label. Resource strings replace the designer's title and menu texts, with the menu
			// items addressed by index 0 (Open) and 1 (Refresh).
			this.lblTitle.Text = "         "+ this.m_application.GetResourceString("EXP_VIEWER");
			this.contextMenu1.MenuItems[0].Text = this.m_application.GetResourceString("EXV_OPEN");
			this.contextMenu1.MenuItems[1].Text = this.m_application.GetResourceString("EXV_REFRESH");
		}

		private void FireRequestInvalidate()
		{
			if(RequestInvalidate!=null)
				RequestInvalidate(this, EventArgs.Empty);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			if(Parent!=null) PerformLayout();
		}

		private void FireRackClick()
		{
			if(RackClick!=null)
				RackClick(this, EventArgs.Empty);
		}

		internal void ClearControls()
		{
			panContainer.SuspendLayout();
			panContainer.Controls.Clear();
			panContainer.ResumeLayout();
			m_top=10;
			m_thbRack=null;
		}

		/// <summary>
		/// Pair with ExitUpdate around a batch of Add calls so the panel lays out once.
		/// </summary>
		internal void BeginUpdate()
		{
			panContainer.SuspendLayout();
		}

		internal void ExitUpdate()
		{
			panContainer.ResumeLayout();
		}

		/// <summary>
		/// Returns true when a thumbnail for this rack already exists, in which case nothing is
		/// added. Each new thumbnail is 230 by 220 pixels, so the third one added after a clear
		/// sits at y = 10 + 2*220 = 450.
		/// </summary>
		internal bool Add(Rack rack)
		{
			bool alreadyExist=false;
			for(int i=0; i < panContainer.Controls.Count; i++)
			{
				if(panContainer.Controls[i] is ThumbRackViewer)
				{
					if(((ThumbRackViewer)panContainer.Controls[i]).Rack == rack)
					{
						alreadyExist=true;
						break;
					}
				}
			}
			if(!alreadyExist)
			{
				ThumbRackViewer trv = new ThumbRackViewer();
				trv.Rack = rack;
				trv.Size = new System.Drawing.Size(230,220);
				trv.Location = new Point(0,m_top);
				trv.Cursor = Cursors.Hand;
				trv.MouseDown+=new MouseEventHandler(trv_MouseDown);
				trv.BackColor = Color.Transparent;
				trv.Parent = panContainer;
				this.panContainer.Controls.Add(trv);
				m_top+=trv.Height;
			}
			return alreadyExist;
		}

		/// <summary>
		/// Bind runs on the UI thread, through a synchronous Invoke when called from another
		/// thread.
		/// </summary>
		internal void SetThumb(Rack rack, Bitmap bitmap)
		{
			if(this!=null)
			{
				m_bmp = bitmap;
				m_rack = rack;
				if(this.InvokeRequired)
				{
					this.Invoke(new MethodInvoker(this.Bind));
					return;
				}
				else
					Bind();
			}
		}

		/// <summary>
		/// Gives the stored bitmap to the first thumbnail whose rack matches m_rack; when nothing
		/// matches, the bitmap is not used.
		/// </summary>
		public void Bind()
		{
			for(int i=0; i < panContainer.Controls.Count; i++)
			{
				if(panContainer.Controls[i] is ThumbRackViewer)
				{
					if(((ThumbRackViewer)panContainer.Controls[i]).Rack == this.m_rack)
					{
						((ThumbRackViewer)panContainer.Controls[i]).SetRackThumb(m_bmp);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Disposes the first thumbnail whose rack is not in racks and returns that rack, or null
		/// when all are present. Disposing a control also removes it from the panel, leaving a gap
		/// that ReorderControls closes.
		/// </summary>
		public Rack FindAndDelete(ObjectCollection racks)
		{
			for(int i=0; i < panContainer.Controls.Count; i++)
			{
				if(panContainer.Controls[i] is ThumbRackViewer)
				{
					Rack rack = ((ThumbRackViewer)panContainer.Controls[i]).Rack;
					if(!racks.Contains(rack))
					{
						panContainer.Controls[i].Dispose();	
						return rack;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The scroll position is reset first because child locations are relative to the scrolled
		/// view; the thumbnails are then restacked from y = 10 in panel order.
		/// </summary>
		public void ReorderControls()
		{
			m_top = 10;
			m_thbRack =null;
			panContainer.AutoScrollPosition = new Point(0,0);
			for(int i=0; i < panContainer.Controls.Count; i++)
			{
				if(panContainer.Controls[i] is ThumbRackViewer)
				{
					panContainer.Controls[i].Location = new Point(0,m_top);	
					m_top+=panContainer.Controls[i].Height;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void trv_MouseDown(object sender, MouseEventArgs e)
		{
			// Recorded before the button check, so a right click selects the thumbnail the menu
			// will act on.
			m_thbRack = (ThumbRackViewer) sender;
			if((e.Button & MouseButtons.Left)==MouseButtons.Left)
			{
				// The busy cursor is shown while the rack window is fetched and shown.
				m_application.SetCursor(true);
				IRackWindow frmRack =(IRackWindow) m_application.GetWindow(WindowType.RackWindow, ((ThumbRackViewer) sender).Rack);
				if(frmRack!=null) frmRack.Show();
				m_application.SetCursor(false);
			} 
			else if((e.Button & MouseButtons.Right)==MouseButtons.Right)
			{
				// The menu opens at the click point, in the thumbnail's coordinates.
				this.contextMenu1.Show(this.m_thbRack, new Point(e.X, e.Y));				
			}
		}

		private void mnuOpen_Click(object sender, System.EventArgs e)
		{
			if(this.m_thbRack!=null)
			{
				m_application.SetCursor(true);
				IRackWindow frmRack =(IRackWindow) (IRackWindow)m_application.GetWindow(WindowType.RackWindow, this.m_thbRack.Rack);
				if(frmRack!=null) frmRack.Show();
				m_application.SetCursor(false);
			}
		}

		/// <summary>
		/// Only raises RequestInvalidate; redrawing is left to its handlers, which can read
		/// SelectedThumbRackViewer.
		/// </summary>
		private void mnuRefresh_Click(object sender, System.EventArgs e)
		{
			if(this.m_thbRack!=null)
			{
				FireRequestInvalidate();
			}
		}

		public ThumbRackViewer SelectedThumbRackViewer
		{
			get {return m_thbRack;}
		}
		
		/// <summary>
		/// Fills the client area with a vertical gradient between the application's start and end
		/// colors; OnPaintBackground does nothing, so this fill is the only background.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Rectangle windowRect = new Rectangle(ClientRectangle.X ,ClientRectangle.Y ,ClientRectangle.Width - 1,ClientRectangle.Height - 1);
			using(LinearGradientBrush lingrBush   = new LinearGradientBrush( windowRect, AppConstants.START_COLOR, AppConstants.END_COLOR, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle( lingrBush, windowRect );
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Designer-generated layout: a title label on top and, below it, an anchored,
		/// auto-scrolling panel that holds the thumbnails.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.panContainer = new System.Windows.Forms.Panel();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Location = new System.Drawing.Point(8, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(240, 32);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "         Aperçu";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panContainer
			// 
			this.panContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panContainer.AutoScroll = true;
			this.panContainer.BackColor = System.Drawing.Color.Transparent;
			this.panContainer.Location = new System.Drawing.Point(8, 32);
			this.panContainer.Name = "panContainer";
			this.panContainer.Size = new System.Drawing.Size(240, 392);
			this.panContainer.TabIndex = 4;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnuOpen,
																						  this.mnuRefresh});
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 0;
			this.mnuOpen.Text = "Ouvrir l\'emplacement";
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.Index = 1;
			this.mnuRefresh.Text = "Actualiser la miniature";
			// 
			// RacksViewerExplorer
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panContainer);
			this.Controls.Add(this.lblTitle);
			this.Name = "RacksViewerExplorer";
			this.Size = new System.Drawing.Size(256, 432);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
