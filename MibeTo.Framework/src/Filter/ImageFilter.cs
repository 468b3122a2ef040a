/*
 * Matches wines that have a label image, as reported by HasImage.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;

namespace MibeTo.Framework.Filter 
{
  class ImageFilter : IFilter
  {
    public ImageFilter()
    {
    }

    #region IFilter Members

    public bool Match(MibeTo.Framework.Core.Wine w)
    {
      return w.HasImage();
    }

    #endregion
  }
}
