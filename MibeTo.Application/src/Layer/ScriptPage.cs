/*
 * Provides a resizable window for editing and running script text. Run passes the current text to
 * a ScriptHost, which compiles it and then runs it with a cache folder under the application path.
 * Run shows the outcome in lblState and keeps any error text in lastError, so clicking the label
 * shows the error again. The button calls Run(false). Other code can set ScriptText and call
 * Run(true) to get an exception when the script fails. A ScreenPositionSaver is created with the
 * key "Script".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Layer
{
	/// <summary>
	/// Summary description for ScriptPage.
	/// </summary>
	public class ScriptPage : System.Windows.Forms.Form
	{
		private MibeTo.Controls.OCButton btnRun;
		[System.Runtime.InteropServices.DllImport("user32.dll")]  
		private static extern int LockWindowUpdate(int hwndLock);
		private IApplication m_application;
		private System.Windows.Forms.Label lblState;
		internal System.Windows.Forms.Panel panCommandBars;
		internal System.Windows.Forms.TextBox txtScript;
		private System.ComponentModel.Container components = null;
		private ScreenPositionSaver m_position = null;
		/// <summary>
		/// Holds the error text from the last failed run. Run resets it to null at the start, so
		/// OnShowError shows nothing after a successful run.
		/// </summary>
		private string lastError = null;

		internal ScriptPage(IApplication application)
		{
			InitializeComponent();
			this.m_application = application;
			// Must come after InitializeComponent, which creates txtScript that the button is
			// placed under, and after m_application is set, which supplies the button text.
			CreateControls();
			ApplicationHelper.SetIcon(this);

			this.Text = m_application.GetResourceString("SCRIPT_TITLE");
			this.m_position = new ScreenPositionSaver(this.m_application, this, "Script");
		}

		internal string ScriptText
		{
			get{return this.txtScript.Text;}
			set{this.txtScript.Text = value;}
		}

		/// <summary>
		/// The button is disabled and the wait cursor set first. DoEvents lets the form repaint
		/// before compiling blocks the UI thread.
		/// </summary>
		internal void Run(bool throwException)
		{
			this.lastError = null;
			this.btnRun.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();

			bool hasError = false;

			// The using block disposes the host even if Compil or Run throws. The cache folder is
			// Path plus "Cache\", so Path is expected to end with a separator.
			using (ScriptHost host = new ScriptHost(this.m_application, this.ScriptText, this.m_application.Path + @"Cache\"))
			{
				// If compiling fails, execution is skipped and the compile errors are stored
				// instead.
				if (host.Compil())
				{
					this.lblState.Text = "....";
					if (host.Run())
						this.lblState.Text = m_application.GetResourceString("SCRIPT_SUCCESS");
					else
					{
						hasError = true;
						this.lblState.Text = m_application.GetResourceString("SCRIPT_EXEC_ERROR");
						this.lastError = host.Errors;
					}
				}
				else
				{
					hasError = true;
					this.lblState.Text = m_application.GetResourceString("SCRIPT_ERROR_COMPIL");
					this.lastError = host.Errors;
				}
			}
			// The hand cursor shows that the label can be clicked to see the stored error again.
			this.lblState.Cursor = (hasError ? Cursors.Hand : Cursors.Default);
			if (hasError)
				this.m_application.ShowMessage ("MibeTo", this.lblState.Text + " : " + Environment.NewLine + this.lastError, MessageBoxIcon.Warning, MessageBoxButtons.OK);

			this.btnRun.Enabled = true;
			System.Windows.Forms.Application.DoEvents();
			this.Cursor = Cursors.Default;

			// The exception is thrown only after the message box, the re-enabled button and the
			// reset cursor, so the form is usable again when a caller catches it.
			if (hasError)
				if (throwException)
					throw new MibeToException("UserScript");
		}

		private void btnRun_Click(object sender, System.EventArgs e)
		{
			this.Run(false);
		}

		private void CreateControls()
		{
			this.btnRun = new OCButton();
			// Places the button 130 pixels left of the form's right edge and 5 pixels below the
			// text box. For example, with txtScript at Top 32 and Height 416, the button Top is
			// 453.
			this.btnRun.Location = new System.Drawing.Point(this.Width - 130,this.txtScript.Top + this.txtScript.Height + 5);
			this.btnRun.Size = new System.Drawing.Size(100,24);
			this.btnRun.Name = "btnRun";
			this.btnRun.TabIndex = 4;
			this.btnRun.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.btnRun.Image = MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
			this.btnRun.Text = m_application.GetResourceString("SCRIPT_EXECUTE");
			this.btnRun.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			this.Controls.Add(this.btnRun);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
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
			this.txtScript = new System.Windows.Forms.TextBox();
			this.lblState = new System.Windows.Forms.Label();
			this.panCommandBars = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// txtScript
			// 
			this.txtScript.AcceptsReturn = true;
			this.txtScript.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtScript.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtScript.HideSelection = false;
			this.txtScript.Location = new System.Drawing.Point(8, 32);
			this.txtScript.Multiline = true;
			this.txtScript.Name = "txtScript";
			this.txtScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtScript.Size = new System.Drawing.Size(480, 416);
			this.txtScript.TabIndex = 5;
			this.txtScript.Text = "";
			this.txtScript.KeyDown +=new KeyEventHandler(OnScriptKeyDown);
			// 
			// lblState
			// 
			this.lblState.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom);
			this.lblState.Location = new System.Drawing.Point(8, 456);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(328, 23);
			this.lblState.TabIndex = 6;
			this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblState.Click +=new EventHandler(OnShowError);
			// 
			// panCommandBars
			// 
			this.panCommandBars.BackColor = System.Drawing.Color.Gray;
			this.panCommandBars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCommandBars.Location = new System.Drawing.Point(0, 0);
			this.panCommandBars.Name = "panCommandBars";
			this.panCommandBars.Size = new System.Drawing.Size(496, 26);
			this.panCommandBars.TabIndex = 7;
			// 
			// ScriptPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(496, 486);
			this.Controls.Add(this.panCommandBars);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.txtScript);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(362, 458);
			this.Name = "ScriptPage";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Editeur de scripts";
			this.ResumeLayout(false);
		}
		#endregion

		private void OnShowError(object sender, EventArgs e)
		{
			if (this.lastError != null)
				this.m_application.ShowMessage ("MibeTo", this.lastError, MessageBoxIcon.Stop, MessageBoxButtons.OK);
		}

		private void OnScriptKeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects all the script text. Setting Handled stops the text box from handling
			// the key itself.
			if (e.Control && e.KeyCode == Keys.A)
			{
				this.txtScript.SelectAll();
				e.Handled = true;
			}
		}
	}
}
