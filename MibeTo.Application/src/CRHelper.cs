namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for CRHelper.
	/// </summary>
	public class CRHelper
	{
		/// <summary>
		/// The class has no members.
		/// </summary>
		public CRHelper()
		{
		}
	}
}
