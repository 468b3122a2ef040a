/*
 * Defines a four-step report wizard whose steps share state through the owner's Params hashtable.
 * Step one reuses the GridReportWrapper stored under "Wrapper" or creates a new one, and it writes
 * the wrapper back on close. Steps two and three read that entry when first asked for their
 * control, so step one must have closed before then. Step three also keeps a "CheckedScript" flag,
 * defaulted to true, that restores its control's GenerateScript setting whenever a new control is
 * built.
 */
using System.Collections;
using MibeTo.Controls;

namespace MibeTo.Application.Wizard
{
	internal class GridReportWizard : IWizardeable
	{
		AbstractWizard[] m_wizards;
		IApplication m_application;
		/// <summary>
		/// Lives as long as the wizard, so a value stored by one step is seen by the others and by
		/// later visits to the same step.
		/// </summary>
		Hashtable m_params = new Hashtable();
		public GridReportWizard(IApplication application)
		{
			m_application = application;
			m_wizards = new AbstractWizard[4];
			m_wizards[0] = new GridReportWizard1(this);
			m_wizards[1] = new GridReportWizard2(this);
			m_wizards[2] = new GridReportWizard3(this);
			m_wizards[3] = new GridReportWizard4(this);		
		}

		#region IWizardeable Membres

		public IApplication Application
		{
			get
			{
				return m_application;
			}
		}

		public Hashtable Params
		{
			get
			{
				return m_params;
			}
		}

		public string GetTitle()
		{
			return this.Application.GetResourceString("WZD_GRW_TITLE");
		}

		public AbstractWizard[] GetWizards()
		{
			return m_wizards;
		}

		#endregion
	}

	internal class GridReportWizard1 :BaseWizard
	{
		private IWizardeable parent;
		private MibeTo.Application.Wizard.WelcomeGridReportControl ctl;
		private GridReportWrapper wrapper = null;

		public GridReportWizard1(IWizardeable parent)
		{
			this.parent = parent;
			this.SetCancelButtonEnabled(true);
			this.SetCancelButtonVisible(true);
			// Next stays disabled until OnSelectWindow finds a selected window in the wrapper.
			this.SetNextButtonEnabled(false);
			this.SetNextButtonVisible(true);
			this.SetFinishButtonEnabled(false);
			this.SetFinishButtonVisible(true);
			this.SetPreviousButtonEnabled(false);
			this.SetPreviousButtonVisible(true);
			this.IsInit = false;
		}


		#region IWizard Membres

		public override string Name
		{
			get
			{
				return Utility.Format(this.parent.Application.GetResourceString("WZD_GRW_STEP"), "1");
			}
		}

		public override System.Windows.Forms.Control GetControl()
		{
			// Built once. Later calls return the same control and wrapper, so edits persist when
			// the user steps back.
			if (ctl == null )
			{
				if(parent.Params["Wrapper"] == null)
				{
					wrapper = new GridReportWrapper(this.parent.Application);
				}
				else
				{
					wrapper = (GridReportWrapper)parent.Params["Wrapper"];
				}
				ctl = new WelcomeGridReportControl(wrapper);
				ctl.SelectWindow += new System.EventHandler(this.OnSelectWindow);
			}
			return ctl;
		}

		public override void OnWizardClose()
		{
			// Publishes the wrapper for the later steps, which cast this entry and pass it on. The
			// columns control throws ArgumentNullException if the entry is still null.
			this.parent.Params["Wrapper"] = this.wrapper;
			base.OnWizardClose();
		}

		#endregion

		private void OnSelectWindow(object sender, System.EventArgs e)
		{
			this.SetNextButtonEnabled(wrapper.SelectedWindow != null);
		}

	}
	internal class GridReportWizard2 :BaseWizard
	{
		private IWizardeable parent;
		private MibeTo.Application.Wizard.GridReportSelectColumnsControl ctl;
		private GridReportWrapper wrapper = null;

		public GridReportWizard2(IWizardeable parent)
		{
			this.parent = parent;
			this.SetCancelButtonEnabled(true);
			this.SetCancelButtonVisible(true);
			this.SetNextButtonEnabled(true);
			this.SetNextButtonVisible(true);
			this.SetFinishButtonEnabled(false);
			this.SetFinishButtonVisible(true);
			this.SetPreviousButtonEnabled(true);
			this.SetPreviousButtonVisible(true);
			this.IsInit = false;
		}


		#region IWizard Membres
		
		public override string Name
		{
			get
			{
				return Utility.Format(this.parent.Application.GetResourceString("WZD_GRW_STEP"), "2");
			}
		}

		public override System.Windows.Forms.Control GetControl()
		{
			if (ctl == null )
			{
				// Read only on the first call, so a wrapper replaced in Params afterwards is not
				// picked up.
				wrapper = (GridReportWrapper)parent.Params["Wrapper"];
				ctl = new GridReportSelectColumnsControl(wrapper);
			}
			return ctl;
		}

		#endregion

	}

	internal class GridReportWizard3 :BaseWizard
	{
		private IWizardeable parent;
		private GridReportScriptAndFiltersControl ctl;
		private GridReportWrapper wrapper = null;

		public GridReportWizard3(IWizardeable parent)
		{
			this.parent = parent;
			this.SetCancelButtonEnabled(true);
			this.SetCancelButtonVisible(true);
			this.SetNextButtonEnabled(true);
			this.SetNextButtonVisible(true);
			this.SetFinishButtonEnabled(false);
			this.SetFinishButtonVisible(true);
			this.SetPreviousButtonEnabled(true);
			this.SetPreviousButtonVisible(true);
			// Set only when absent, so a value saved by an earlier close is kept.
			if(this.parent.Params["CheckedScript"] == null)
			{
				this.parent.Params["CheckedScript"] = true;
			}
			this.IsInit = false;
		}


		#region IWizard Membres
		
		public override string Name
		{
			get
			{
				return Utility.Format(this.parent.Application.GetResourceString("WZD_GRW_STEP"), "3");
			}
		}
		public override void OnWizardClose()
		{
			base.OnWizardClose();
			// Saves the checkbox state so that the next control built starts from it.
			this.parent.Params["CheckedScript"] = ctl.GenerateScript;
		}
		public override System.Windows.Forms.Control GetControl()
		{
			if (ctl == null )
			{
				wrapper = (GridReportWrapper)parent.Params["Wrapper"];
				ctl = new GridReportScriptAndFiltersControl(wrapper);
				if(this.parent.Params["CheckedScript"] != null)
				{
					ctl.GenerateScript = (bool)this.parent.Params["CheckedScript"];
				}
			}
			return ctl;
		}

		#endregion

	}
}
