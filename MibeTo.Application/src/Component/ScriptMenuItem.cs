namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for ScriptMenuItem.
	/// </summary>
	public class ScriptMenuItem : System.Windows.Forms.MenuItem
	{
		// script
		private Script m_script;

		// constructor
		internal ScriptMenuItem(Script script):base(script.ScriptName)
		{
			// The menu text is set from ScriptName in the base call, so a null script throws
			// before this line.
			m_script = script;
		}

		// Get script
		public Script Script
		{
			get
			{
				return m_script;
			}
		}
	}
}
