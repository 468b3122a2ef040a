namespace MibeTo.Import.Framework
{
	using System;
	using System.Collections;

	/// <summary>
	/// ExternalConnector est un singleton.
	/// </summary>
	public class ExternalConnector
	{
		/// <summary>
		/// Created when the type is first used. The public constructor still allows other
		/// instances, each with its own registrations.
		/// </summary>
		private static ExternalConnector intance = new ExternalConnector();

		private ArrayList connectors = new ArrayList();

		public static ExternalConnector Instance
		{
			get
			{
				return intance;
			}
		}

		public ExternalConnector()
		{

		}

		public void Register(ExternalConnectorInfo connector)
		{
			if(connector == null)
			{
				throw new ArgumentNullException("connector");
			}
			this.connectors.Add(connector);
		}

		/// <summary>
		/// Builds a new list on each call. The built-in factories come first, then one per
		/// registered connector in registration order. Connectors whose CreateFactory returns null
		/// are skipped.
		/// </summary>
		public IEnumerator GetWindowsDocumentFactory()
		{
			ArrayList list = new ArrayList();

			//connector builtin
			list.Add(new CSVWindowsFactory());
			// Mono has no OLE DB provider: an OleDbConnection there throws, and its finalizer then
			// ends the process, so the Access and OLE DB sources are offered only on .NET.
			if (UIUtility.IsMono == false)
			{
				list.Add(new AccessWindowsFactory());
				list.Add(new OleDBWindowsFactory());
			}

			for(int i = 0; i < this.connectors.Count; i++)
			{
				ExternalConnectorInfo info = (ExternalConnectorInfo)this.connectors[i];
				IWindowsDocumentFactory factory = info.CreateFactory();
				if(factory != null)
				{
					list.Add(factory);
				}
			}
			return list.GetEnumerator();
		}
	}
}
