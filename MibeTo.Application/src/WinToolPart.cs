/*
 * Abstract base for a tool part. The constructor rejects a null or empty name or fullKey, and
 * subclasses override GetControl and IsValid, which by default return null and true.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application
{
	public abstract class WinToolPart
	{
		public WinToolPart(string name, string fullKey)
		{
			if(fullKey == null || fullKey == string.Empty)
			{
				throw new ArgumentNullException("fullKey");
			}

			if(name == null || name == string.Empty)
			{
				throw new ArgumentNullException("name");
			}
		}

		public virtual Control GetControl()
		{
			return null;
		}
		
		public virtual bool IsValid()
		{
			return true;
		}
	}
}
