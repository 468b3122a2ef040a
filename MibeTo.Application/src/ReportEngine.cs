/*
 * Hands out the predefined reports and keeps one instance per report class, so repeated requests
 * reuse the same object. When a report is first created, the engine subscribes to its events. A
 * long-process request shows a wait window and a busy cursor, progress events update the window
 * caption with the percentage, and a finish or error event closes the window and restores the
 * cursor. The wait window is fetched from the application on first use and reused after that.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using MibeTo.Framework;

namespace MibeTo.Application
{
	/// <summary>
	/// Représente le moteur pour les états
	/// </summary>
	public class ReportEngine : IReportEngine
	{
		private ArrayList m_list = new ArrayList();
		/// <summary>
		/// The same instance is passed to every report this engine creates.
		/// </summary>
		private ReportPreference reportPref = null;
		private bool requestLongProcess = true;
		private IApplication m_application = null;
		private IWaitWindow m_waitWindow = null;
		
		internal ReportEngine(IApplication application)
		{
			m_application = application;
			reportPref = new ReportPreference(m_application);
		}

		#region Property
				
		public ReportPreference ReportPreference
		{
			get
			{
				return reportPref;
			}
		}

		#endregion
		
		#region Public Method

		/// <summary>
		/// Returns null for a PredefinedReport value that no case handles. Each case checks the
		/// cache first, so each report class is constructed at most once per engine.
		/// </summary>
		public IReport GetSystemReport(PredefinedReport report)
		{
			IReport inst = null;

			switch(report)
			{
				case PredefinedReport.Rack:
					inst = this.GetCachedReport(typeof(Report.RackReport));

					if(inst == null)  // instancie l'objet
					{
                        inst = new Report.RackReport(m_application, this.reportPref);
						AddReportCached(inst);
					}
					break;
				case PredefinedReport.Wine:
					inst = this.GetCachedReport(typeof(Report.WineReport));

					if(inst == null)  // instancie l'objet
					{
                        inst = new Report.WineReport(m_application, this.reportPref);
						AddReportCached(inst);
					}
					break;
				case PredefinedReport.WineCellarBook:
					inst = this.GetCachedReport(typeof(Report.WineCellarBook));

					if(inst == null)  // instancie l'objet
					{
                        inst = new Report.WineCellarBook(m_application, this.reportPref);
						AddReportCached(inst);
					}
					break;
				case PredefinedReport.Grid:
					inst = this.GetCachedReport(typeof(Report.GridReport));

					if(inst == null)  // instancie l'objet
					{
                        inst = new Report.GridReport(m_application, this.reportPref);
						AddReportCached(inst);
					}
					break;
                case PredefinedReport.Notes:
                    inst = this.GetCachedReport(typeof(Report.NoteReport));

                    if (inst == null)  // instancie l'objet
                    {
                        inst = new Report.NoteReport(m_application, this.reportPref);
                        AddReportCached(inst);
                    }
                    break;
            }

			return inst;
		}
		#endregion

		#region Misc Function 

		private IReport GetCachedReport(Type type)
		{
			for(int i = 0; i < m_list.Count; i++ )
			{
				// Reports are matched on the type name string, and the first cached report whose
				// runtime type name equals the requested one is returned.
				if(((IReport) m_list[i]).GetType().ToString() == type.ToString())
				{
					return (IReport)m_list[i];
				}
			}

			return null;
		}

		private void AddReportCached(IReport report)
		{
			// Handlers are attached only when a report enters the cache, so each one is subscribed
			// exactly once. Subscribing on every GetSystemReport call would fire them several
			// times per event.
			report.RequestUILongProcess += new EventHandler(this.OnRequestUILongProcess);
			report.ProgressChange += new EventHandler(this.OnProgressChange);
			report.ReportFinish += new EventHandler(this.OnReportFinish);

            // Only reports that implement IReport2 expose Error; other reports never reach
            // OnError.
            if (report is IReport2)
            {
                ((IReport2)report).Error += new EventHandler(this.OnError);
            }

			m_list.Add(report);
		}

		private void OnRequestUILongProcess(object sender, EventArgs e)
		{
			this.requestLongProcess = true;

			m_application.SetCursor(true);
			// DoEvents lets the cursor change and the wait window paint before control returns to
			// the report.
			System.Windows.Forms.Application.DoEvents();
			
			this.WaitWindow.Caption = m_application.GetResourceString("MSG_INIT_REPORT");
			this.WaitWindow.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		private void OnProgressChange(object sender, EventArgs e)
		{
			// The caption is updated only while requestLongProcess is set; the flag starts true,
			// and OnRequestUILongProcess sets it again.
			if(this.requestLongProcess)
			{
				this.WaitWindow.Caption = Utility.Format(m_application.GetResourceString("MSG_IN_PROGRESS"), ((IReport)sender).Percent.ToString());
                System.Windows.Forms.Application.DoEvents();
            }
		}

		private void OnReportFinish(object sender, EventArgs e)
		{
			this.CloseWaitWindow();
		}

		private void CloseWaitWindow()
		{
			this.WaitWindow.Close();

			m_application.SetCursor(false);
			System.Windows.Forms.Application.DoEvents();
		}

		private IWaitWindow WaitWindow
		{
			get
			{
				if(m_waitWindow == null)
				{
					m_waitWindow = (IWaitWindow) this.m_application.GetWindow(WindowType.Wait);
				}

				return m_waitWindow;
			}
		}

        /// <summary>
        /// An error closes the wait window and restores the cursor exactly as a normal finish does.
        /// </summary>
        private void OnError(object sender, EventArgs e)
        {
            this.CloseWaitWindow();
        }

		#endregion
	}
}
