using System.IO;

namespace MibeTo.Framework.Factory
{
	/// <summary>
	/// The bytes of a picture in its own format, for the base64 element of a VinoXml file.
	/// </summary>
	internal class ImageToBase64
	{
		public static byte[] GetBytesFromImage(System.Drawing.Image image)
		{
			using(MemoryStream ms = new MemoryStream())
			{
				image.Save(ms, image.RawFormat);
				return ms.ToArray();
			}
		}
	}
}
