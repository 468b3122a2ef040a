// Stand-in for the outside PDF library (sharpPDF), written from its callers: a picture
// (System.Drawing.Image) placed on a page.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;

namespace MibeTo.Framework.sharpPDF.Elements
{
	/// <summary>
	/// An image XObject drawn with its lower left corner at (coordX, coordY). The picture is laid
	/// over white (transparency has no meaning here); a JPEG goes out as JPEG (DCTDecode), any other
	/// picture as deflated RGB samples (FlateDecode). The document gives it its objectID.
	/// </summary>
	internal class imageElement : pdfElement
	{
		#region Fields
		private readonly int _height;
		private readonly int _width;
		private readonly int _pixelHeight;
		private readonly int _pixelWidth;
		private readonly bool _isJpeg;
		private readonly byte[] _data;
		#endregion

		#region Constructors
		public imageElement(Image image, int X, int Y, int height, int width)
		{
			_coordX = X;
			_coordY = Y;
			_height = height;
			_width = width;
			_pixelWidth = image.Width;
			_pixelHeight = image.Height;
			_isJpeg = image.RawFormat.Guid == ImageFormat.Jpeg.Guid;
			using (Bitmap rgb = new Bitmap(_pixelWidth, _pixelHeight, PixelFormat.Format24bppRgb))
			{
				using (Graphics graphics = Graphics.FromImage(rgb))
				{
					graphics.Clear(Color.White);
					graphics.DrawImage(image, new Rectangle(0, 0, _pixelWidth, _pixelHeight));
				}
				_data = _isJpeg ? toJpeg(rgb) : toDeflatedSamples(rgb);
			}
		}
		#endregion

		#region Methods
		public byte[] data
		{
			get
			{
				return _data;
			}
		}

		/// <summary>
		/// The stream dictionary of the image object (its data follows it)
		/// </summary>
		public string getDictionary()
		{
			return "<< /Type /XObject /Subtype /Image /Width " + _pixelWidth + " /Height " + _pixelHeight +
				" /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /" + (_isJpeg ? "DCTDecode" : "FlateDecode") +
				" /Length " + _data.Length + " >>";
		}

		public override string getText()
		{
			return "q " + _width + " 0 0 " + _height + " " + _coordX + " " + _coordY + " cm /I" + _objectID + " Do Q\n";
		}

		private static byte[] toJpeg(Bitmap rgb)
		{
			ImageCodecInfo jpegCodec = null;
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
				if (codec.FormatID == ImageFormat.Jpeg.Guid)
					jpegCodec = codec;
			EncoderParameters parameters = new EncoderParameters(1);
			parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
			using (MemoryStream stream = new MemoryStream())
			{
				rgb.Save(stream, jpegCodec, parameters);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The RGB samples, row by row from the top, in a zlib stream (deflate with its header and
		/// Adler-32 sum)
		/// </summary>
		private static byte[] toDeflatedSamples(Bitmap rgb)
		{
			byte[] samples = new byte[rgb.Width * rgb.Height * 3];
			BitmapData bits = rgb.LockBits(new Rectangle(0, 0, rgb.Width, rgb.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				byte[] row = new byte[bits.Stride];
				for (int y = 0; y < rgb.Height; y++)
				{
					System.Runtime.InteropServices.Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, bits.Stride);
					for (int x = 0, i = y * rgb.Width * 3; x < rgb.Width; x++, i += 3)
					{
						samples[i] = row[x * 3 + 2];
						samples[i + 1] = row[x * 3 + 1];
						samples[i + 2] = row[x * 3];
					}
				}
			}
			finally
			{
				rgb.UnlockBits(bits);
			}
			uint a = 1, b = 0;
			foreach (byte sample in samples)
			{
				a = (a + sample) % 65521;
				b = (b + a) % 65521;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				stream.WriteByte(0x78);
				stream.WriteByte(0x9C);
				using (DeflateStream deflate = new DeflateStream(stream, CompressionMode.Compress, true))
					deflate.Write(samples, 0, samples.Length);
				uint adler = (b << 16) | a;
				stream.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
				return stream.ToArray();
			}
		}
		#endregion
	}
}
