/*
 * Builds a CSVDocument from the file path and separator the user picks in a modal dialog, and
 * gives the display name for this kind of source.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Windows.Forms;
	using MibeTo.Import.Framework.Layer;
	using MibeTo.Framework.Core;

	public class CSVWindowsFactory:IWindowsDocumentFactory
	{
		public CSVWindowsFactory()
		{
		}

		public IDocument CreateDocument(Cellar cellar)
		{
			IDocument doc = null;

			// A modal dialog is shown below, so this refuses to run outside an interactive
			// session.
			if(UIUtility.UserInteractive == false)
			{
				throw new ApplicationException("CSVWindowsFactory::Environment.UserInteractive = false");
			}

			using(CSVLayer gui = new CSVLayer())
			{
				// Any result other than OK returns null; the CSVDocument constructor throws if the
				// chosen path is empty or the file is missing.
				if(gui.ShowDialog() == DialogResult.OK)
				{
					doc = new CSVDocument(cellar, gui.CSVFilePath);
					((CSVDocument)doc).Separator	= gui.Separator;
				}
			}
			return doc;
		}

		public string GetName()
		{
			return "Source de données CSV";
		}

		public override string ToString()
		{
			return this.GetName();
		}
	}
}
