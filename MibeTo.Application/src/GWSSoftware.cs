/*
 * Immutable description of a client program; the constructor requires all four values to be
 * non-null and non-empty, and the static MibeTo field holds the one built-in instance.
 */
using System;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de GWSSoftware.
	/// </summary>
	public class GWSSoftware
	{
		private string name;
		private string id;
		private string version;
		private string type;


		public GWSSoftware(string id, string name, string version, string type)
		{
			if (id == null || id == string.Empty)
				throw new ArgumentNullException("id");

			if (name == null || name == string.Empty)
				throw new ArgumentNullException("name");

			if (version == null || version == string.Empty)
				throw new ArgumentNullException("version");

			if (type == null || type == string.Empty)
				throw new ArgumentNullException("type");

			this.name = name;
			this.id = id;
			this.version = version;
			this.type = type;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string Id
		{
			get
			{
				return this.id;
			}
		}

		public string Version
		{
			get
			{
				return this.version;
			}
		}

		public string Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Created once, when the class is first used. GWSUtility sends its Name and Version, but
		/// takes the softwareid it sends from the account instead of from Id.
		/// </summary>
		public readonly static GWSSoftware MibeTo = new GWSSoftware("support@cellarbook.example","MibeTo Home Edition","1.2","Cellar Book Software");
	}
}
