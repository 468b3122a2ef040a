/*
 * Lets the user enter a note in one of three notations: a StarsControl for Starts, or a drop-down
 * list of 0 to 10 for OneStar and 0 to 100 for HundredPoints. The constructor builds the single
 * child once, and Note reads the value back from Controls[0]. Any edit of that child is passed on
 * as the Changed event.
 */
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
	/// Summary description for NewNoteControl.
	/// </summary>
	public class NewNoteControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private	NotationType	m_notation = NotationType.Starts;

		public NewNoteControl(NotationType notation, byte note)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// InitializeComponent runs first, so this.Size is already 88 by 21 when CreateControl
			// sizes the stars control from it.
			m_notation = notation;
			CreateControl(note);
		}

		private void CreateControl(byte note)
		{
			if(m_notation == NotationType.Starts)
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
			else if(m_notation == NotationType.OneStar)
			{
				// Items run from "0" to "10", so the index equals the note. A note beyond the list
				// selects the last item, e.g. 15 selects "10".
				OCComboBox	cbNote = CreateCombo(0, 11);
					
				// sélect
				if(note >= cbNote.Items.Count)
					cbNote.SelectedIndex = cbNote.Items.Count-1;
				else
					cbNote.SelectedIndex = note;
				
				Controls.Add(cbNote);
				// The handler is attached after the initial selection is made, so building the
				// control raises no Changed.
				cbNote.SelectedIndexChanged += new EventHandler(OnNoteChange);
			}// end if
			else if(m_notation == NotationType.HundredPoints)
			{
				OCComboBox	cbNote = CreateCombo(0, 101);
				cbNote.SelectedIndex = note;

				Controls.Add(cbNote);
				cbNote.SelectedIndexChanged += new EventHandler(OnNoteChange);
			}// end if

		}// end method

		private OCComboBox CreateCombo(int min, int max)
		{
			OCComboBox cbNote = new OCComboBox();
			cbNote.Size = new Size(88, 21);
			cbNote.Location = new Point(0, 0);
			cbNote.DropDownStyle = ComboBoxStyle.DropDownList;
			
			cbNote.BeginUpdate();
			// The upper bound is exclusive, e.g. (0, 11) adds 11 items, "0" to "10".
			for(int i=min; i<max; i++)
				cbNote.Items.Add(i.ToString());
			cbNote.EndUpdate();

			return cbNote;
		}


		public byte Note
		{
			get
			{
				if(m_notation == NotationType.Starts)
				{
					StarsControl control = (StarsControl)Controls[0];
					return (byte)control.Note;
				}// end if
				else
				{
					// For both list notations the selected index is the note itself, because each
					// list starts at 0.
					return (byte)((OCComboBox)Controls[0]).SelectedIndex;
				}// end else
			}
			set
			{
			}
		}
		
		#region Changed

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
