using System;


namespace MibeTo.Application.Wizard
{
	/// <summary>
	/// Base for every wizard step: holds the enabled and visible state of the four navigation
	/// buttons and raises a property change when one is set, except while the step is still being
	/// built.
	/// </summary>
	public class BaseWizard : AbstractWizard
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal BaseWizard()
			: base()
		{
	
		}

		/// <summary>
		/// See <see cref="IsNextButtonEnabled"></see> for more informations
		/// </summary>
		/// <param name="value">true to enable next button, false otherwise</param>
		protected void SetNextButtonEnabled( bool value )
		{
			// Every setter below follows the same pattern: store the flag, then notify through
			// FirePropertyChange, which stays silent until IsInit is cleared.
			m_isNextButtonEnabled = value;
			FirePropertyChange();
		}

        public override System.Drawing.Image GetImage()
        {
            // The image is looked up by its embedded resource name, so renaming or moving the
            // resource file breaks this lookup.
            return MibeTo.Controls.Helper.RessourceHelper.GetImage("MibeTo.Application.Resources.ico_team.gif");
        }

		/// <summary>
		/// See <see cref="IsNextButtonVisible"></see> for more informations
		/// </summary>
		/// <param name="value">true if next button is visible, false otherwise</param>
		protected void SetNextButtonVisible( bool value )
		{
			m_isNextButtonVisible = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsPreviousButtonEnabled"></see> for more informations
		/// </summary>
		/// <param name="value">true if the previous button must be enabled, 
		/// false otherwise</param>
		protected void SetPreviousButtonEnabled( bool value )
		{
			m_isPreviousButtonEnabled = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsPreviousButtonVisible"></see> for more informations
		/// </summary>
		/// <param name="value">true if the previous button must be visible,
		/// false otherwise</param>
		protected void SetPreviousButtonVisible( bool value )
		{
			m_isPreviousButtonVisible = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsCancelButtonEnabled"></see> for more informations
		/// </summary>
		/// <param name="value">true if the Cancel button must be enabled,
		/// false otherwise</param>
		protected void SetCancelButtonEnabled( bool value )
		{
			m_isCancelButtonEnabled = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsCancelButtonVisible"></see> for more informations
		/// </summary>
		/// <param name="value">true if the Cancel button must be visible, 
		/// false otherwise</param>
		protected void SetCancelButtonVisible( bool value )
		{
			m_isCancelButtonVisible = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsFinishButtonEnabled"></see> for more informations
		/// </summary>
		/// <param name="value">true to enable the Finish button button,
		/// false otherwise</param>
		protected void SetFinishButtonEnabled( bool value )
		{
			m_isFinishButtonEnabled = value;
			FirePropertyChange();
		}

		/// <summary>
		/// See <see cref="IsFinishButtonVisible"></see> for more informations
		/// </summary>
		/// <param name="value">true if the Finish button must be visible,
		/// false otherwise</param>
		protected void SetFinishButtonVisible( bool value )
		{
			m_isFinishButtonVisible = value;
			FirePropertyChange();
		}
	

		/// <summary>
		/// See <see cref="IProperty.Name">IProperty.Name</see> for more informations.
		/// </summary>
		public override string Name
		{
			// Only forwards to the base name; the steps override it with a localised, numbered
			// title.
			get { return base.Name; }
		}

		/// <summary>
		/// See <see cref="IWizard.IsCancelButtonEnabled"></see> 
		/// for more informations
		/// </summary>
		/// <returns>true if the next button is enabled, 
		/// false otherwise</returns>
		public override bool IsCancelButtonEnabled()
		{
			return m_isCancelButtonEnabled;
		}

		/// <summary>
		/// See <see cref="IWizard.IsCancelButtonVisible"></see> 
		/// for more informations
		/// </summary>
		/// <returns>true if the next button is visible, 
		/// false otherwise</returns>
		public override bool IsCancelButtonVisible()
		{
			return m_isCancelButtonVisible;
		}

		/// <summary>
		/// See <see cref="IWizard.IsFinishButtonEnabled"></see> 
		/// for more informations
		/// </summary>
		/// <returns>true if the next button is enabled, 
		/// false otherwise</returns>
		public override bool IsFinishButtonEnabled()
		{
			return m_isFinishButtonEnabled;
		}

		/// <summary>
		/// See <see cref="IWizard.IsFinishButtonVisible"></see> for more informations
		/// </summary>
		/// <returns>true if the next button is visible, 
		/// false otherwise</returns>
		public override bool IsFinishButtonVisible()
		{
			return m_isFinishButtonVisible;
		}

		/// <summary>
		/// See <see cref="IWizard.IsNextButtonEnabled"></see> for more informations
		/// </summary>
		/// <returns>true if the next button is enabled, 
		/// false otherwise</returns>
		public override bool IsNextButtonEnabled()
		{
			return m_isNextButtonEnabled;
		}

		/// <summary>
		/// See <see cref="IWizard.IsNextButtonVisible"></see> for more informations
		/// </summary>
		/// <returns>true if the next button must be visible,
		/// false otherwise</returns>
		public override bool IsNextButtonVisible()
		{
			return m_isNextButtonVisible;
		}

		/// <summary>
		/// See <see cref="IWizard.IsPreviousButtonEnabled"></see> for more informations.
		/// </summary>
		/// <returns>true if the Previous button must be enabled, 
		/// false otherwise</returns>
		public override bool IsPreviousButtonEnabled()
		{
			return m_isPreviousButtonEnabled;
		}

		/// <summary>
		/// See <see cref="IWizard.IsPreviousButtonVisible"></see> for more informations.
		/// </summary>
		/// <returns>true if the Previous button must be visible, 
		/// false otherwise</returns>
		public override bool IsPreviousButtonVisible()
		{
			return m_isPreviousButtonVisible;
		}

		/// <summary>
		/// Used by abstracts wizards to know if the initialization was done or
		/// not.
		/// </summary>
		protected bool IsInit
		{
			// Starts true, so the button setters called from a step constructor do not raise
			// change events; each constructor sets it to false as its last step.
			get { return m_isInit; }
			set { m_isInit = value; }
		}

		/// <summary>
		/// Fire the <see cref="OnPropertyChange"></see> method if the internal
		/// field IsInit is false
		/// </summary>
		protected virtual void FirePropertyChange()
		{
			// While IsInit is true, changes are only stored, not announced, so listeners read the
			// final state once construction ends.
			if( ! m_isInit ) 
			{
				OnPropertyChange( System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Must start true; if it started false, every setter call inside a derived constructor
		/// would fire an event before the step is attached to anything.
		/// </summary>
		private bool m_isInit = true;
		/// <summary>
		/// All buttons start hidden and disabled; each step must switch on what it needs.
		/// </summary>
		private bool m_isNextButtonEnabled = false;
		private bool m_isPreviousButtonEnabled = false;
		private bool m_isFinishButtonEnabled = false;
		private bool m_isCancelButtonEnabled = false;

		private bool m_isNextButtonVisible = false;
		private bool m_isPreviousButtonVisible = false;
		private bool m_isFinishButtonVisible = false;
		private bool m_isCancelButtonVisible = false;
	}
}
