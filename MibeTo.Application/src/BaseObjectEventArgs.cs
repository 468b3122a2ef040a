/*
 * Event data carrying one BaseObject, fixed by an assembly-internal constructor and exposed
 * read-only.
 */
using System;
using MibeTo.Framework;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class BaseObjectEventArgs 
	{
		private BaseObject m_object = null;

		internal BaseObjectEventArgs(BaseObject bo)
		{
			m_object = bo;
		}
	
		public BaseObject Object
		{
			get { return m_object; }
		}
	}
}
