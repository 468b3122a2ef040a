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
		/// Builds a new list on each call. The three built-in factories come first, then one per
		/// registered connector in registration order. Connectors whose CreateFactory returns null
		/// are skipped.
		/// </summary>
		public IEnumerator GetWindowsDocumentFactory()
		{
			ArrayList list = new ArrayList();

			//connector builtin
			list.Add(new CSVWindowsFactory());
			list.Add(new AccessWindowsFactory());
			list.Add(new OleDBWindowsFactory());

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
