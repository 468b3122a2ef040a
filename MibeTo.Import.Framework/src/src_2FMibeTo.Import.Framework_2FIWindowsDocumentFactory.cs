using MibeTo.Framework.Core;

namespace MibeTo.Import.Framework
{
   /// <summary>
   /// Summary description for IWindowsDocumentFactory.
   /// </summary>
   public interface IWindowsDocumentFactory
   {
      /// <summary>
      /// Creates a document bound to the given cellar, which imported wines are written into.
      /// </summary>
      IDocument CreateDocument(Cellar cellar);
      string GetName();
   }
}
