/*
 * Extends IApplication with system folder lookup by FolderType and creation of new cellar
 * renderers.
 */
namespace MibeTo.Application
{
	public interface IApplication2 : IApplication
	
	{
		string GetSystemFolder(FolderType folder);

		ICellarRenderer CreateCellarRenderer();
	}
}
