using System;
using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Keyed object store; a null or empty key is rejected by every accessor with
	/// ArgumentNullException.
	/// </summary>
	public sealed class ObjectTree
	{
		private IApplication m_app = null;
		private Hashtable m_objects = new Hashtable(100);

		internal ObjectTree(IApplication app)
		{
			if (app == null)
			{
				throw new ArgumentNullException("app");
			}

			m_app = app;
		}

		/// <summary>
		/// Gets application
		/// </summary>
		public IApplication Application
		{
			get { return m_app; }
		}
		
		/// <summary>
		/// Gets or sets (add if not exist) object
		/// </summary>
		/// <param name="guid">Object guid</param>
		/// <returns>Object instance</returns>
		public object this[string guid]
		{ 
			get 
			{
				if (guid == null || guid == string.Empty)
				{
					throw new ArgumentNullException("guid");
				}

				// Unknown keys return null, so a stored null value cannot be told apart from a
				// missing key without Contains.
				return m_objects[guid];
			}
			set 
			{
				if (guid == null || guid == string.Empty)
				{
					throw new ArgumentNullException("guid");
				}

				// The setter adds or replaces, so assigning never throws for an existing key.
				if (m_objects.ContainsKey(guid) == true)
				{
					m_objects[guid] = value;
				}
				else
				{
					m_objects.Add(guid, value);
				}
			}
		}

		/// <summary>
		/// Check if object exist in the collection
		/// </summary>
		/// <param name="guid">Object guid</param>
		/// <returns>Returns true if found</returns>
		public bool Contains(string guid)
		{
			if (guid == null || guid == string.Empty)
			{
				throw new ArgumentNullException("guid");
			}

			return m_objects.ContainsKey(guid);
		}

		/// <summary>
		/// Remove object from tree
		/// </summary>
		/// <param name="guid">Object guid</param>
		public void Remove(string guid)
		{
			if (guid == null || guid == string.Empty)
			{
				throw new ArgumentNullException("guid");
			}

			m_objects.Remove(guid);
		}

		/// <summary>
		/// Disposes every stored IDisposable value before clearing the table; values must not be
		/// used afterwards.
		/// </summary>
		internal void Dispose()
		{
			IDictionaryEnumerator enumerator = m_objects.GetEnumerator();
			while (enumerator.MoveNext() == true)
			{
				object item;

				item = enumerator.Value;
				if (item != null && item is IDisposable)
				{
					((IDisposable)item).Dispose();
				}
			}

			m_objects.Clear();
		}
	}
}
