/*
 * Edits one Note in a modal NoteWindow and, when the user confirms, saves the change through the
 * note's wine.
 */
using System;
using System.Windows.Forms;

using MibeTo.Application.Layer;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class NoteWindowEx : DefaultWindow, INoteWindow
	{
		internal NoteWindowEx(IApplication application, Note note) : base(application, true)
		{
			this.note = note;
		}

		Note note = null;
		#region INoteWindow implementation
		public Note Note
		{
			get
			{
				return note;
			}
		}
		#endregion

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			DialogResult ret = DialogResult.Cancel;
			Application.DisplayingModalDialog = true;

			using (NoteWindow w = new NoteWindow(Application, note, note.Wine))
			{
				// Only OK counts as confirmation and is reported to the caller as Yes; any other
				// result returns Cancel with the note left unsaved.
				if(w.ShowDialog(((OCApplication)Application).Parent) == DialogResult.OK)
				{
					ret = DialogResult.Yes;
					w.Bind();
					// After Bind has run, the note is queued as Modified on its wine's
					// NoteWorkqueue and Apply is called at once.
					note.Wine.NoteWorkqueue.Set(WorkqueueItemType.Modified, note);
					note.Wine.NoteWorkqueue.Apply();
				}
				w.Dispose();
			}

			Application.DisplayingModalDialog = false;
			return ret;
		}
		#endregion
		
		#region IWindow implementation
		public override WindowType Type
		{
			get { return WindowType.Note; }
		}
		#endregion
	}
}
