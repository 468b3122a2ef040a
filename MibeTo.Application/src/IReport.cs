/*
 * Report contract: Create takes a data list and a destination file name, while Percent and events
 * cover long-process requests, progress and finish.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
	public interface IReport
	{
		#region properties..
		#endregion


		void Create(IList datasource, string destFileName);

		event EventHandler RequestUILongProcess;
		event EventHandler ProgressChange;
		event EventHandler ReportFinish;
		int Percent{get;}

	}
}
