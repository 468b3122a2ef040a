/*
 * Enumerator-style walk over HelpComponent items through MoveNext, Current and Reset.
 */
namespace MibeTo.Application
{
	public interface IHelpIterator
	{

		bool MoveNext();

		HelpComponent Current
		{
			get;
		}

		void Reset();
	}
}
