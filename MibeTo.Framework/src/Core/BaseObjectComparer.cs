using System.Collections;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Permet de comparer 2 objets heréditant de BaseItem
    /// </summary>
    public class BaseObjectComparer : IComparer
    {
        #region IComparer
        public int Compare(object x, object y)
        {
            // Orders by ToString with culture-sensitive comparison. For items that is the stored,
            // untrimmed name.
            return string.Compare(x.ToString(),y.ToString());
        }
        #endregion

    }
}
