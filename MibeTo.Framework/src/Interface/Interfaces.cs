using MibeTo.Framework.Core;

namespace MibeTo.Framework.Interface
{
	/// <summary>
	/// A condition on a wine, used by the quick search.
	/// </summary>
	public interface IFilter
	{
		bool Match(Wine w);
	}

	/// <summary>
	/// A record kept in an index table rather than loaded: its foreign key is the parent wine uid.
	/// </summary>
	public interface IIndexContainer
	{
		string ForeignKey { get; }
	}

	/// <summary>
	/// One wine found by a search, with how well it matched.
	/// </summary>
	public interface IResult
	{
		int Percent { get; }
		Wine Wine { get; }
	}

	/// <summary>
	/// Watches the changes made to the objects of some types.
	/// </summary>
	public interface ISpy
	{
		bool Contains(ObjectType type);
		void Notify(BaseObject source, ActionType action);
	}
}
