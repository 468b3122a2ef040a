/*
 * Base for command bar items, holding the name, text, visibility, enabled state and tag that the
 * manager copies onto each item's control during layout. Setting Text, Enabled or Visible to a new
 * value raises PropertyChange, which the owning bar turns into a relayout; ToolTipText and Tag
 * raise nothing. Each item owns one OCToolTip. Its caption follows ToolTipText, and its body text
 * and image come from SetExtendToolTip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MibeTo.Controls.Interface;

namespace MibeTo.Controls
{
	public abstract class CommandBarItem :  ICommandBarItem, IExtendedToolTip
	{
		public event PropertyChangedEventHandler PropertyChange;

		private string m_text = string.Empty;
		private string m_toolTipText = string.Empty;
		private string m_name;
		private bool m_isVisible = true;
		private bool m_isEnabled = true;
		private object m_tag = null;
		
		private OCToolTip m_tip = new OCToolTip("__", string.Empty, null);

		public CommandBarItem(string name)
		{
			m_name = name;
		}

		protected virtual void OnPropertyChange(PropertyChangedEventArgs e)
		{
			if (PropertyChange != null)
				PropertyChange(this, e);
		}

		protected void FirePropertyChange(string propertyName)
		{
			PropertyChangedEventArgs pce = new PropertyChangedEventArgs(propertyName);
			OnPropertyChange(pce);
		}

		public string Name
		{
			get{return m_name;}
		}

		public string Text
		{
			get{return m_text;}
			set
			{
				if (m_text != value)
				{
					m_text = value;
					FirePropertyChange("Text");
				}
			}
		}

		public string ToolTipText
		{
			get
			{
				return m_toolTipText;
			}
			set
			{
				if (m_toolTipText != value)
				{
					m_toolTipText = value;
					// Only the tooltip is updated and no relayout happens. The manager attaches a
					// tip only during layout, and only when ToolTipText is non-empty.
					m_tip.Caption = m_toolTipText;
				}
			}
		}

		public bool Enabled
		{
			get{return m_isEnabled;}
			set
			{
				if (m_isEnabled != value)
				{
					m_isEnabled = value;
					FirePropertyChange("Enabled");
				}
			}
		}

		public bool Visible
		{
			get{return m_isVisible;}
			set
			{
				if (m_isVisible != value)
				{
					m_isVisible = value;
					FirePropertyChange("Visible");
				}
			}
		}
		
		public System.Object Tag
		{
			get
			{return m_tag;}
			set{m_tag = value;}
		}

		public virtual Size GetPreferedSize()
		{
			return new Size(24, 24);
		}

		public abstract Control GetControl();

		public virtual void PerformClick()
		{
		}

		public void SetExtendToolTip(string text, Image image)
		{
			// A null image replaces the current one only when the tip has none yet, so passing
			// null keeps an existing image. The text is always overwritten.
			if (image != null || m_tip.Image == null)
				m_tip.Image = image;
			m_tip.Text = text;
		}

		public OCToolTip GetTip()
		{
			return m_tip;
		}
	}
}
