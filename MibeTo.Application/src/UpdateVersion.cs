/*
 * Parses a dotted version string into Major, Minor and Build and compares two versions by those
 * three fields. The fourth part must be present but is never stored, so versions that differ only
 * there compare as equal.
 */
using System;

namespace MibeTo.Application
{
	public class UpdateVersion
	{
		public readonly int Major	= 0;
		public readonly int Minor	= 0;
		public readonly int Build	= 0;

		public UpdateVersion(string version)
		{
			if(version == null)
			{
				throw new ArgumentNullException("version");
			}

			string[] words = version.Split(new char[] { '.'});

			if(words.Length != 4)
			{
				throw new ArgumentOutOfRangeException("version");
			}
						
			Major	= Utility.TryParse(words[0], 0);
			Minor	= Utility.TryParse(words[1], 0);
			Build	= Utility.TryParse(words[2], 0);
		}

		/// <summary>
		/// Compares Major, then Minor, then Build. For example, 2.0.0 &gt;= 1.9.9 is true because
		/// Major decides before Minor is looked at.
		/// </summary>
		public static bool operator >=(UpdateVersion u1, UpdateVersion u2)
		{									
			if(u1.Major == u2.Major && u1.Minor == u2.Minor && u1.Build == u2.Build)
			{
				return true;
			}
			else if(u1.Major > u2.Major)
			{
				return true;	
			}
			else if(u1.Major == u2.Major && u1.Minor > u2.Minor)
			{
				return true;
			}
			else if(u1.Major == u2.Major && u1.Minor == u2.Minor && u1.Build > u2.Build)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Equality is covered by the final branch's Build &lt;= check. For example, 1.2.3 &lt;=
		/// 1.2.3 reaches that branch and returns true.
		/// </summary>
		public static bool operator <=(UpdateVersion u1, UpdateVersion u2)
		{			
			if(u1.Major < u2.Major)
			{
				return true;	
			}
			else if(u1.Major == u2.Major && u1.Minor < u2.Minor)
			{
				return true;
			}
			else if(u1.Major == u2.Major && u1.Minor == u2.Minor && u1.Build <= u2.Build)
			{
				return true;
			}
			return false;
		}
	}

}
