namespace MibeTo.Application
{
	/// <summary>
	/// Élément compté d'une statistique de base : un nom et son nombre.
	/// </summary>
	public class StatBaseItemObject
	{
		#region Members

		private string m_name = null;
		private int m_count = 0;

		#endregion

		#region Constructors

		public StatBaseItemObject()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Nom de l'élément (pays, région...).
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Nombre compté pour cet élément.
		/// </summary>
		public int Count
		{
			get
			{
				return m_count;
			}
			set
			{
				m_count = value;
			}
		}

		#endregion
	}
}
