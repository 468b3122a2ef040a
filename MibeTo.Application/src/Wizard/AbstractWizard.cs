/*
 * Base for wizard steps in which every virtual member returns a neutral default. Each navigation
 * button is reported disabled and hidden, there is no control or image, and the load and close
 * hooks do nothing until a derived wizard overrides them. Changes are announced through
 * PropertyChange, which OnPropertyChange raises.
 */
namespace MibeTo.Application.Wizard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class AbstractWizard
	{
		#region PropertyChange event

		public event System.EventHandler PropertyChange;

		#endregion

		#region Ctor & Init

		public AbstractWizard()
		{}

		#endregion

		#region Suppot Funcs

		public virtual string Name
		{
			get	{ return "AbstractWizard"; }
		}

		public virtual bool IsNextButtonEnabled()
		{
			return false;
		}

		public virtual bool IsPreviousButtonEnabled()
		{
			return false;
		}

		public virtual bool IsFinishButtonEnabled()
		{
			return false;
		}

		public virtual bool IsCancelButtonEnabled()
		{
			return false;
		}

		public virtual bool IsNextButtonVisible()
		{
			return false;
		}

		public virtual bool IsPreviousButtonVisible()
		{
			return false;
		}

		public virtual bool IsFinishButtonVisible()
		{
			return false;
		}

		public virtual bool IsCancelButtonVisible()
		{
			return false;
		}

		public virtual Control GetControl()
		{
			return null;
		}

		public virtual Image GetImage()
		{
			return null;
		}

		public virtual void OnWizardLoad()
		{
		}

		public virtual void OnAfterLoad()
		{
		}

		public virtual void OnWizardClose()
		{
		}

		#endregion

		#region Events

		protected virtual void OnPropertyChange(EventArgs e)
		{
			// The null check skips raising the event when no handler is attached, and the wizard
			// itself is passed as the sender.
			if (this.PropertyChange != null)
			{
				this.PropertyChange(this, e);
			}
		}

		#endregion

	}
}
