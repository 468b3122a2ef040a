/*
 * Builds an OleDBDocument from the connection string and SQL the user enters in a modal dialog,
 * and gives the display name for this kind of source.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Windows.Forms;
	using MibeTo.Import.Framework.Layer;
	using MibeTo.Framework.Core;

	public class OleDBWindowsFactory : IWindowsDocumentFactory
	{
		public OleDBWindowsFactory()
		{

		}

		public IDocument CreateDocument(Cellar cellar)
		{
			IDocument doc = null;

			// A modal dialog is shown below, so this refuses to run outside an interactive
			// session.
			if(UIUtility.UserInteractive == false)
			{
				throw new ApplicationException("OleDBWindowsFactory::Environment.UserInteractive = false");
			}

			using(OleDBLayer gui = new OleDBLayer())
			{
				// Any dialog result other than OK leaves doc null, so callers get null on cancel;
				// the document is created but not opened here.
				if(gui.ShowDialog() == DialogResult.OK)
				{
					doc = new OleDBDocument(cellar, gui.ConnectionString, gui.Sql);
				}
			}
			return doc;
		}

		public string GetName()
		{
			return "Base de données compatible OLEDB";
		}

		public override string ToString()
		{
			return this.GetName();
		}

	}
}
