/*
 * Wraps a type that must implement IWindowsDocumentFactory and creates instances of it by
 * reflection. The type is checked once in the constructor, and CreateFactory returns a new
 * instance on each call, or null when construction fails.
 */
using System;
using System.Diagnostics;

namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Description résumée de ExternalConnectorInfo.
	/// </summary>
	public class ExternalConnectorInfo
	{
		private Type type = null;

		public ExternalConnectorInfo(Type factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory"); 
			}
			if (factory.GetInterface("IWindowsDocumentFactory") == null)
			{
				throw new ArgumentException("factory doit implémenter IWindowsDocumentFactory.");
			}

			this.type = factory;
		}

		/// <summary>
		/// Crée le connecteur
		/// </summary>
		public IWindowsDocumentFactory CreateFactory()
		{
			IWindowsDocumentFactory ret = null;

			try
			{
				// This needs a public parameterless constructor; any failure is traced and
				// swallowed, so ret stays null.
				ret = (IWindowsDocumentFactory)Activator.CreateInstance(this.type);
			}
			catch(Exception ex)
			{
				Trace.WriteLine("ExternalConnectorInfo::CreateFactory\n");
				Trace.WriteLine(ex.ToString());
			}

			return ret;
		}
	}
}
