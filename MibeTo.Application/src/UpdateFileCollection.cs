/*
 * Holds UpdateFile items and filters them, checking the disk again on each call. GetForInstall and
 * Get return new collections that hold the same UpdateFile objects, not copies.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
	public sealed class UpdateFileCollection
	{
		private ArrayList m_list = new ArrayList();

		public UpdateFileCollection()
		{		
			// Nothing to do.
		}

		internal void Add(UpdateFile uf)
		{
			if(uf == null)
			{
				throw new ArgumentNullException("uf");
			}

			this.m_list.Add(uf);
		}

		public UpdateFile this[int index]
		{
			get
			{
				// Rejects a negative or too-large index with ArgumentOutOfRangeException.
				if(index > -1 && index < this.m_list.Count)
				{
					return (UpdateFile)this.m_list[index];
				}
				throw new ArgumentOutOfRangeException("index");
			}
		}

		public UpdateFileCollection GetForInstall()
		{
			UpdateFileCollection ret = new UpdateFileCollection();

			for(int ic =0; ic < m_list.Count; ic++)
			{
				UpdateFile uf = (UpdateFile)m_list[ic];
				if(uf.IsInstalled() == false)
				{
					ret.Add(uf);
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns true at the first file that is not installed or whose download is still in the
		/// update folder; an empty collection gives false.
		/// </summary>
		public bool IsPending()
		{
			for(int ic =0; ic < m_list.Count; ic++)
			{
				UpdateFile uf = (UpdateFile)m_list[ic];
				if(uf.IsInstalled() == false)
				{
					return true;
				}
				if(uf.IsWaitingForInstall() == true)
				{
					return true;
				}
			}

			return false;
		}

		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		public UpdateFileCollection Get(UpdateType ut)
		{
			UpdateFileCollection ret = new UpdateFileCollection();
			for(int ic = 0; ic < m_list.Count; ic++)
			{
				UpdateFile uf = (UpdateFile)m_list[ic];
				// Keeps only files of the given type that are not installed yet.
				if(uf.UpdateType == ut && uf.IsInstalled() == false)
				{
					ret.Add(uf);
				}
			}

			return ret;
		}
	}
}
