// Stand-in for the outside PDF library (sharpPDF), written from its callers: an entry of the
// document's outline (bookmarks).
namespace MibeTo.Framework.sharpPDF
{
	/// <summary>
	/// A bookmark: a title that leads to a page, shown as the destination says
	/// </summary>
	public class pdfBookmarkNode : IWritable
	{
		#region Fields
		private readonly string _title;
		private readonly pdfPage _page;
		/// <summary>
		/// Whether the node shows its children opened; the nodes here have none, so it changes nothing
		/// in the file
		/// </summary>
		private readonly bool _open;
		private readonly IPdfDestination _destination;
		/// <summary>
		/// Object numbers of this node, of the outline root and of its neighbours (0 for none),
		/// given by the document when it writes the file
		/// </summary>
		internal int objectID;
		internal int parentID;
		internal int prevID;
		internal int nextID;
		#endregion

		#region Constructors
		public pdfBookmarkNode(string Title, pdfPage Page, bool openBookmark, IPdfDestination Destination)
		{
			_title = Title;
			_page = Page;
			_open = openBookmark;
			_destination = Destination;
		}
		#endregion

		#region Methods
		public string getText()
		{
			return "<< /Title " + pdfEncoding.toLiteral(_title) + " /Parent " + parentID + " 0 R" +
				(prevID > 0 ? " /Prev " + prevID + " 0 R" : "") + (nextID > 0 ? " /Next " + nextID + " 0 R" : "") +
				" /Dest [" + _page.objectID + " 0 R " + _destination.getDestinationValue() + "] >>";
		}
		#endregion
	}
}
