/*
 * Marks a Contact as a provider through its ObjectType and offers one shared empty provider. Each
 * read of Empty resets that instance's uid to "0000" and its name to a single space, so changes to
 * those two fields last only until the next read.
 */
#region Usings
using System;

#endregion

namespace MibeTo.Framework.Core
{

#region Delegate
#endregion

#region Flags
#endregion

#region Enum
#endregion

#region Provider
//============================================================================
// Provider
//============================================================================
	/// <summary>
	/// Summary description for Provider.
	/// </summary>
	public class Provider:Contact
	{
		internal Provider () : base()
		{
		}
		public override	ObjectType	ObjectType
		{
			get
			{
				return ObjectType.Provider;
			}
		}

		static private readonly Provider m_empty = new Provider();
		static internal Provider Empty
		{
			get
			{
				m_empty.SetSystemUID("0000");
				m_empty.Name = " ";
				return m_empty;
			}
		}
	}
#endregion
}
