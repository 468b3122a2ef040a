using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for NewNoteControlEx.
	/// </summary>
	public class NewNoteControlEx : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private	WineNotationType	m_notation = WineNotationType.Starts;

		/// <summary>
		/// note is a star count or a list index, depending on notation. Note reads Controls[0], so
		/// exactly one child has to exist.
		/// </summary>
		public NewNoteControlEx(WineNotationType notation, byte note)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must be set before CreateControl, which branches on it.
			m_notation = notation;
			CreateControl(note);
		}

		private void CreateControl(byte note)
		{
			if(m_notation == WineNotationType.Starts)
			{
				StarsControl control = new StarsControl();
				control.Note = note;
				control.BackColor = Color.Transparent;
				control.DisabledImage = RessourceHelper.GetImage("MibeTo.Application.Resources.staroff.gif");
				control.SelectedImage = RessourceHelper.GetImage("MibeTo.Application.Resources.staron.gif");
				control.Init();
				control.Size = this.Size;
				control.Location = new Point(0, 0);

				Controls.Add(control);
				control.Change += new EventHandler(OnNoteChange);
			}// end if
			else if(m_notation == WineNotationType.OneStar || m_notation == WineNotationType.TwentyPoint)
			{
				// Builds "0" to "10" ("20" on the twenty-point scale, the default of new wines)
				// with the index equal to the value. A note above the top is clamped just below.
				OCComboBox	cbNote = CreateCombo(0, m_notation == WineNotationType.TwentyPoint ? 21 : 11);
					
				// sélect
				if(note >= cbNote.Items.Count)
					cbNote.SelectedIndex = cbNote.Items.Count-1;
				else
					cbNote.SelectedIndex = note;
				
				Controls.Add(cbNote);
				// Attached after the initial selection, so construction does not raise Changed.
				cbNote.SelectedIndexChanged += new EventHandler(OnNoteChange);
			}// end if
			else if(m_notation == WineNotationType.HundredPoints)
			{
				// No clamping here, so the note must be within 0 to 100 or the index assignment
				// throws.
				OCComboBox	cbNote = CreateCombo(0, 101);
				cbNote.SelectedIndex = note;

				Controls.Add(cbNote);
				cbNote.SelectedIndexChanged += new EventHandler(OnNoteChange);
			}// end if

		}// end method

		/// <summary>
		/// The lower bound is inclusive and the upper bound exclusive. With min 0, each index
		/// equals its value.
		/// </summary>
		private OCComboBox CreateCombo(int min, int max)
		{
			OCComboBox cbNote = new OCComboBox();
			cbNote.Size = new Size(88, 21);
			cbNote.Location = new Point(0, 0);
			cbNote.DropDownStyle = ComboBoxStyle.DropDownList;
			
			cbNote.BeginUpdate();
			for(int i=min; i<max; i++)
				cbNote.Items.Add(i.ToString());
			cbNote.EndUpdate();

			return cbNote;
		}


		public byte Note
		{
			get
			{
				if(m_notation == WineNotationType.Starts)
				{
					StarsControl control = (StarsControl)Controls[0];
					return (byte)control.Note;
				}// end if
				else
				{
					// The index is the rating because each list starts at 0.
					return (byte)((OCComboBox)Controls[0]).SelectedIndex;
				}// end else
			}
			set
			{
			}
		}
		
		#region Changed

		/// <summary>
		/// Fires whenever the stars or the selected item change.
		/// </summary>
		public event EventHandler Changed;	// Déclaration d'un événement.

		protected virtual void OnChanged()
		{
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// NewNoteControl
			// 
			this.Name = "NewNoteControl";
			this.Size = new System.Drawing.Size(88, 21);
		}
		#endregion

		private void OnNoteChange(object sender, EventArgs e)
		{
			OnChanged();
		}
	}
}
