/*
 * Hands out colors from a fixed static table of fourteen entries by position. The private
 * constructor means the class is only used through its static Get. Several entries share values
 * with the defaults in ColorPreference, such as 182, 39, 39 and Color.Orange.
 */
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// A fixed palette of colors looked up by index.
	/// </summary>
	public class ColorMap
	{
		private ColorMap()
		{
		}

        /// <summary>
        /// The order matters because callers pick colors by position: index 0 is 182, 39, 39 and
        /// index 13 is Color.Chocolate.
        /// </summary>
        static private Color[] colors = new Color[]
                                            {
                                               Color.FromArgb(182, 39, 39),
                                               Color.FromArgb(193, 128, 233),
                                               Color.Green,
                                               Color.FromArgb(233, 239, 121),
                                                Color.YellowGreen,
                                                Color.Orange,
                                                Color.FromArgb(230, 230, 71),
                                                Color.FromArgb(74, 214, 186),
                                                Color.FromArgb(251, 49, 143),
                                                Color.FromArgb(64, 82, 218),
                                                Color.FromArgb(236,165,11),
                                               Color.FromArgb(180,207,238),
                                                Color.FromArgb(141,43,217),
                                               Color.Chocolate
                                            };

        /// <summary>
        /// The index is not wrapped or checked, so only 0 to 13 are valid. Get(14) throws
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        static public Color Get(int index)
        {
          return colors[index];
        }
	}
}
