/*
 * Marks a Contact as an owner through its ObjectType and offers one shared empty owner. Each read
 * of Empty resets that instance's uid to "0000" and its name to a single space, so changes to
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

#region Owner
//============================================================================
// Owner
//============================================================================
	/// <summary>
	/// Summary description for Owner.
	/// </summary>
	public class Owner:Contact
	{
		internal Owner () : base()
		{
		}
		public override	ObjectType	ObjectType
		{
			get
			{
				return ObjectType.Owner;
			}
		}

		static private readonly Owner m_empty = new Owner();
		static internal Owner Empty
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
