/*
 * Reads one stored object back from its cellar's file. The two bytes just before the object's
 * offset hold its size, and that many bytes are handed to the object's Load.
 */
using System;
using System.IO;
using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Factory
{
	/// <summary>
	/// Description résumée de ObjectFinder.
	/// </summary>
	internal class ObjectFinder
	{
        /// <summary>
        /// Cette classe sert à charger les objets.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="index"></param>
        /// <returns></returns>
		public static bool FindAndLoad(BaseObject obj, Index index)
		{
            FileStream fs = new FileStream(obj.Cellar.FilePath, FileMode.Open, FileAccess.Read);

			// For example, with Offset 1000 the code seeks to 998, reads a UInt16 size, and the
			// body then runs from 1000 up to 1000 plus that size.
			long fseek = index.Offset;
			fseek -= 2;
			fs.Seek(fseek, SeekOrigin.Begin);

			UInt16 sizeObject = 0;

			byte[] b = new byte[2];
            fs.Read(b, 0, 2);
			sizeObject = BitConverter.ToUInt16(b, 0);

			// A size of zero leaves obj untouched, but true is still returned.
			if(sizeObject > 0)
			{
                byte[] tmp = new byte[(int)sizeObject];
                fs.Read(tmp, 0, tmp.Length);

				BytesManager bm = new BytesManager(tmp);
				
				obj.Load(bm);
				obj.Offset = index.Offset;

				obj.SetToNone();

				bm = null;
			}

			fs.Close();
			fs = null;

			return true;
		}
	}
}
