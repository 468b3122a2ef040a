/*
 * Keeps an ordered list of uniquely named command bars and lays their visible items out as
 * controls inside a parent control. Layout runs only once IsInit is set to false, so bars can be
 * filled without repeated rebuilds. Attached bars call PerformLayout on each change. Each pass
 * clears the parent, rebuilds the separators, places items left to right wrapping into 26-pixel
 * rows, copies item state onto each control and attaches tooltips.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using MibeTo.Controls.Helper;

using MibeTo.Controls.Interface;

namespace MibeTo.Controls 
{

	public class CommandBarManager
	{
		[DllImport("user32.dll", EntryPoint="LockWindowUpdate")]
		static extern int LockWindowUpdate(int hwndLock);

		/// <summary>
		/// Where user32 has no LockWindowUpdate (Mono), drawing is simply not frozen.
		/// </summary>
		private static void LockUpdate(int hwndLock)
		{
			try
			{
				LockWindowUpdate(hwndLock);
			}
			catch (EntryPointNotFoundException)
			{
			}
			catch (DllNotFoundException)
			{
			}
		}

		private Control m_parent = null;
		private bool m_isInit = true;
        private ArrayList m_commandBars = new ArrayList();
		private ArrayList m_separators = new ArrayList();

		public CommandBarManager(Control parent)
		{
			m_parent = parent;
		}

		public int Count
		{
			get
			{return m_commandBars.Count;}
		}

		public void AddCommandBar(CommandBar commandBar)
		{
			Add(commandBar, -1);
		}

		public void AddCommandBar(CommandBar commandBar, int index)
		{
			if (IsValidIndex(index))
			{
				Add(commandBar, index);
			}
		}
		
		/// <summary>
		/// No relayout is triggered here; the removed bar's controls stay on the parent until the
		/// next PerformLayout.
		/// </summary>
		private void Remove(int index)
		{
			CommandBar cbr = (CommandBar)m_commandBars[index];
			if (cbr != null)
			{
				m_commandBars.RemoveAt(index);
			}
		}

		private void Add(CommandBar commandBar, int index)
		{
			int exist = GetBarIndex(commandBar.Name);
			if (exist == -1)
			{
				if (index == -1)
					m_commandBars.Add(commandBar);
				else
					m_commandBars.Insert(index, commandBar);
				// Linking back lets the bar and its items trigger PerformLayout on this manager.
				commandBar.SetParent(this);
			}
		}

		public void RemoveBar(string name)
		{
			int index = GetBarIndex(name);
			if (index > -1)
			{
				Remove(index);
			}
		}

		public void RemoveBar(int index)
		{
			if (IsValidIndex(index))
			{
				Remove(index);
			}
		}
        
		public CommandBar GetBar(int index)
		{
			if (IsValidIndex(index))
			{
				return (CommandBar)m_commandBars[index];
			}
			return null;
		}

		public CommandBar GetBar(string name)
		{
			int index = GetBarIndex(name);
			if (index > -1)
			{
				return (CommandBar)m_commandBars[index];
			}
			return null;
		}

		public bool Contains(string name)
		{
			return GetBarIndex(name) > -1; 
		}

		private int GetBarIndex(string name)
		{
			int index = -1;
			for (int i = 0; i < m_commandBars.Count; i++)
			{
				if (((CommandBar)m_commandBars[i]).Name.ToLower() == name.ToLower())
				{
					index = i;
					break;
				}
			}
			return index;
		}
		
		private bool IsValidIndex(int index)
		{
			return index > -1 && index < m_commandBars.Count;
		}

		public bool IsInit
		{
			get{return m_isInit;}
			set{m_isInit = value;}
		}

		public void PerformLayout()
		{
			// Skipped while initializing, or once the parent is being disposed or has been
			// disposed, because the pass reads the parent's Handle and edits its Controls.
			if (!m_isInit && !m_parent.Disposing && !m_parent.IsDisposed)
			{
				
				int xPos = 2;
				int yPos = 1;
				// Window drawing stays frozen for the whole rebuild and is released by
				// LockUpdate(0) at the end.
				LockUpdate(m_parent.Handle.ToInt32());

				// Height resets to one 26-pixel row and grows by 26 for each wrap.
				m_parent.Height = 26;
				// Separators are created anew on every pass, so the old ones are disposed. Item
				// controls are only detached, because each item keeps returning the same control.
				m_parent.Controls.Clear();
				foreach (PictureBox sep in m_separators)
					sep.Dispose();
				m_separators.Clear();

				ToolTipHelper.UnsetDisposed();

				for (int i = 0; i < m_commandBars.Count; i++)
				{
					CommandBar bar = (CommandBar)m_commandBars[i];
					if (bar.Visible == true)
					{
						// Each visible bar starts with an 8x24 separator image, and its items
						// begin 10 pixels further right.
						PictureBox pb = new PictureBox();
						pb.SizeMode = PictureBoxSizeMode.CenterImage;
						pb.Size = new Size(8, 24);
						pb.Location = new Point(xPos, yPos);
						pb.Image = RessourceHelper.GetSep();
						m_parent.Controls.Add(pb);
						m_separators.Add(pb);

						xPos += 10;

						for (int bi = 0; bi < bar.Count; bi ++)
						{
							ICommandBarItem cbi = bar.GetItem(bi);
							if (cbi.Visible == true)
							{
								// Wrap rule: if a 2-pixel margin plus the item's width would pass
								// the parent's width, the item starts a new row at x=2. Example:
								// parent width 300, xPos 250 and item width 62 give
								// 250+2+62=314>300, so the item goes to (2, yPos+26). Separators
								// are never wrapped.
								if (xPos + 2 + cbi.GetPreferedSize().Width > m_parent.Width)
								{
									xPos = 2;
									yPos += 26;
									m_parent.Height += 26;
								}
								Control ctrl = cbi.GetControl();
								ctrl.Location = new Point(xPos, yPos);
								ctrl.Size = cbi.GetPreferedSize();
								// The control name joins the bar and item names with "#".
								ctrl.Name = bar.Name + "#" + cbi.Name;
								ctrl.Text = cbi.Text;
								ctrl.Enabled = cbi.Enabled;
								ctrl.Tag = cbi.Tag;

								m_parent.Controls.Add(ctrl);

								if (cbi.ToolTipText != null && cbi.ToolTipText != string.Empty)
								{
									OCToolTip tip = null;
									// Items implementing IExtendedToolTip supply their own tip;
									// other items get a new tip built from ToolTipText alone.
									if (cbi is IExtendedToolTip)
										tip = ((IExtendedToolTip)cbi).GetTip();
									else
										tip = new OCToolTip(cbi.ToolTipText, null, null);
									
									ToolTipHelper.Set(ctrl, tip);
								}
								
								xPos += ctrl.Size.Width + 2;
							}
						}
					}					
				}
				LockUpdate(0);
			}
		}

		/// <summary>
		/// Only removes all controls from the parent; the bars stay registered.
		/// </summary>
		public void Dispose()
		{
			m_parent.Controls.Clear();
		}
	}
}
