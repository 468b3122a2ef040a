using System;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Watches one object type of the cellar (RegisterSpy) and raises Change after each save of
	/// such an object, with the action in Action.
	/// </summary>
	public class DefaultSpy : ISpy
	{
		private ObjectType m_type;
		private ActionType m_action = ActionType.Update;

		public event EventHandler Change;

		public DefaultSpy(ObjectType type)
		{
			m_type = type;
		}

		/// <summary>
		/// The last action reported.
		/// </summary>
		public ActionType Action
		{
			get { return m_action; }
		}

		public bool Contains(ObjectType type)
		{
			return type == m_type;
		}

		public virtual void Notify(BaseObject source, ActionType action)
		{
			m_action = action;
			if(Change != null)
			{
				Change(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// A DefaultSpy that also keeps the object the last action was made on.
	/// </summary>
	public class DefaultSpyEx : DefaultSpy
	{
		private BaseObject m_source = null;

		public DefaultSpyEx(ObjectType type) : base(type)
		{
		}

		public BaseObject Source
		{
			get { return m_source; }
		}

		public override void Notify(BaseObject source, ActionType action)
		{
			m_source = source;
			base.Notify(source, action);
		}
	}

	/// <summary>
	/// Orders search results by match, best first, then by wine name.
	/// </summary>
	public class IResultComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			IResult r1 = (IResult)x;
			IResult r2 = (IResult)y;
			int c = r2.Percent - r1.Percent;
			if(c == 0)
			{
				c = string.Compare(r1.Wine.Name, r2.Wine.Name);
			}
			return c;
		}
	}

	/// <summary>
	/// Raised when a cellar file was written by another version of the format.
	/// </summary>
	public class MisMatchVersionEventArgs : EventArgs
	{
	}

	public delegate void MisMatchVersionEventHandler(object sender, MisMatchVersionEventArgs e);

	public delegate void TrackerEventHandler(object sender, TrackerEventArgs e);
}
