/*
 * Declares a single Search operation taking one search string.
 */
namespace MibeTo.Application
{
    public interface IWineFinder
    {
        void Search(string search);
    }
}
