/*
 * Holds a user's name, email and credential. Each is publicly readable but set only inside the
 * assembly, through setters that reject null or empty values.
 */
using System;

namespace MibeTo.Application 
{
	using Live.Framework;
	
	public class LiveUser : ILiveUser
	{
		/// <summary>
		/// These fields stay null until the matching setter is called.
		/// </summary>
		string											m_name							= null;
		string											m_email							= null;
		string											m_credential					= null;

		internal LiveUser():base()
		{
		}
		public string Name
		{
			get{return m_name;}
		}
		internal void SetName(string name)
		{
			// An empty string also raises ArgumentNullException rather than ArgumentException.
			if(name != null && name != string.Empty)
				m_name = name;
			else
				throw new ArgumentNullException("name");
		}

		public string Email
		{
			get{return m_email;}
		}
		internal void SetEmail(string email)
		{
			if(email != null && email != string.Empty)
				m_email = email;
			else
				throw new ArgumentNullException("email");
		}

		public string Credential
		{
			get{return m_credential;}
		}
		internal void SetCredential(string credential)
		{
			if(credential != null && credential != string.Empty)
				m_credential = credential;
			else
				throw new ArgumentNullException("credential");
		}
	}
}
