/*
 * A document factory that reports a fixed name and creates no document, returning null for every
 * cellar.
 */
using MibeTo.Framework.Core;
using MibeTo.Import.Framework;

namespace MibeTo.AddIn.ImportWizard
{
	public class TestWindowsFactory  : IWindowsDocumentFactory
	{
		#region IWindowsDocumentFactory Membres

		public string GetName()
		{
			return "TestWindowsFactory";
		}

		public IDocument CreateDocument(Cellar cellar)
		{
			return null;
		}
		#endregion
	}
}
