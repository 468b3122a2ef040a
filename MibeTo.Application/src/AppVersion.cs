namespace MibeTo.Application
{
	/// <summary>
	/// Immutable version triple. Current is fixed in code here.
	/// </summary>
	public sealed class AppVersion
	{
		private int m_major = 0;
		private int m_minor = 0;
		private int m_build = 0;
		public static readonly AppVersion Current = new AppVersion(0, 6, 1);

		public AppVersion(int major, int minor, int buildNumer)
		{
			this.m_major = major;
			this.m_minor = minor;
			this.m_build = buildNumer;
		}

		/// <summary>
		/// Major version
		/// </summary>
		public int Major
		{
			get{ return m_major;}
		}

		/// <summary>
		/// Minor version
		/// </summary>
		public int Minor
		{
			get{ return m_minor;}
		}

		/// <summary>
		/// Build number version
		/// </summary>
		public int Build
		{
			get{ return m_build;}
		}
	}
}
