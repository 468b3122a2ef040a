/*
 * Writes an object's bytes into its cellar file, either appending a new record or rewriting one in
 * place. A new record gets a four-byte prefix of type code and length, and Offset is set to where
 * its body starts. A deleted record has its code zeroed, and the state is reset to None after each
 * write.
 */
using System;
using System.IO;
using System.Text;
using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Factory
{
	/// <summary>
	/// Description résumée de ObjectWriter.
	/// </summary>
	internal class ObjectWriter
	{
        /// <summary>
        /// Écrit l'objet à la fin du ficher ou à l'endroit spécifié.
        /// </summary>
        /// <param name="code">Le type de l'objet</param>
        /// <param name="obj">L'objet a écrire.</param>
        public static void Write(UInt16 code, BaseObject obj)
		{
			FileMode openMode = FileMode.Append;

			// These states work on an existing record, so the file is opened at its start and Seek
			// can reach that record, instead of being opened for appending.
			if(obj.State == ObjectState.Update || obj.State == ObjectState.None || obj.State == ObjectState.Delete)
			{
				openMode = FileMode.Open;
			}

            FileStream fs = new FileStream(obj.Cellar.FilePath, openMode, FileAccess.Write);
			BytesManager bm = null;

            if (obj.State == ObjectState.New)
			{
				bm = new BytesManager(4);
				bm.Write(code);
				bm.Write(obj.Length);

                fs.Write(bm.GetBytes(), 0, bm.GetBytes().Length);
			}
            else if (obj.State == ObjectState.Delete)
            {
                // The prefix sits four bytes before Offset. Writing code 0 there while keeping the
                // length marks the record as deleted and leaves its size in place.
                fs.Seek(obj.Offset - 4, SeekOrigin.Begin);
                bm = new BytesManager(4);
                bm.Write((UInt16)0);
                bm.Write(obj.Length);

                fs.Write(bm.GetBytes(), 0, bm.GetBytes().Length);
            }
			else
			{
                fs.Seek(obj.Offset, SeekOrigin.Begin);
			}

            // Delete and None write no body, and a Length of zero also skips it.
            if (obj.Length > 0 && obj.State != ObjectState.Delete && obj.State != ObjectState.None)
            {
                // For a new record this is just past the prefix. For example, a prefix written at
                // 500 gives an Offset of 504.
                obj.Offset = fs.Position;
                
                bm = new BytesManager((int)obj.Length);
                obj.Write(bm);
                fs.Write(bm.GetBytes(), 0, bm.GetBytes().Length);
            }
			
			obj.SetToNone();
            fs.Close();
		}

        internal static void WriteHeader(UInt16 code, BaseObject obj)
        {
            FileMode openMode = FileMode.Append;
            if (obj.State == ObjectState.Update || obj.State == ObjectState.None)
            {
                openMode = FileMode.Open;
            }
            FileStream fs = new FileStream(obj.Cellar.FilePath, openMode, FileAccess.Write);
            BytesManager bm = null;

            if (obj.State == ObjectState.New)
            {
                bm = new BytesManager(4);
                bm.Write(code);
                bm.Write(obj.Length);

                fs.Write(bm.GetBytes(), 0, bm.GetBytes().Length);
            }
            else
            {
                // Position 4 is just past a four-byte prefix at the start of the file, so an
                // existing header body is rewritten from there.
                fs.Seek(4, SeekOrigin.Begin);
            }

            if (obj.Length > 0)
            {
                obj.Offset = fs.Position;

                bm = new BytesManager((int)obj.Length);
                obj.Write(bm);
                fs.Write(bm.GetBytes(), 0, bm.GetBytes().Length);
            }

            obj.SetToNone();
            fs.Close();
        }
	}
}
