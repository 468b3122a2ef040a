using System.Collections;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de ScriptCollection.
	/// </summary>
	public class ScriptCollection
	{
		private ArrayList m_scriptList = null; // Collection des instances

		public ScriptCollection()
		{
			// Créer les collections
			m_scriptList = new ArrayList();
		}

		/// <summary>
		/// Returns null when the script cannot be built; failed scripts are never added to the
		/// collection.
		/// </summary>
		public Script Create(string fileName, IApplication app)
		{
			Script script = null;

			try
			{
				script = new Script(fileName, app);
				
				// Ajouter à la collection
				m_scriptList.Add(script);
			}
			catch
			{
			}
			
			return script;
		}

		#region Properties
		public Script this[int index]
		{
			get
			{
				return (Script) m_scriptList[index];
			}
		}

		public int Count
		{
			get
            {
                return m_scriptList.Count;
            }
        }

        #endregion
    }
}
