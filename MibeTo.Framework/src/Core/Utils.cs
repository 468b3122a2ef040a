/*
 * Clamps a string to a maximum length: null becomes empty and longer strings are cut, so "abcdef"
 * with length 4 gives "abcd".
 */
namespace MibeTo.Framework.Core
{
    internal class Utils
    {
        public static string EnsureString(string s, int length)
        {
            if (s == null)
            {
                return string.Empty;
            }
            else
            {
                if (s.Length <= length)
                    return s;
                else
                {
                    return s.Substring(0, length);
                }
            }
        }
    }
}
