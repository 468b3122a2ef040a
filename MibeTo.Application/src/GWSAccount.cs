using System;
using System.Windows.Forms;
using MibeTo.Controls;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	/// <summary>
	/// GWSAccount is a structure for gws account.
	/// </summary>
	public class GWSAccount
	{
		/// <summary>
		/// The two-argument constructor leaves activationKey null. The key-only constructor sets
		/// email and password to empty strings rather than null.
		/// </summary>
		private string email;
		private string password;
		private string activationKey;

		/// <summary>
		/// Initialize a new instance of GWSAccount class
		/// </summary>
		/// <param name="email"></param>
		/// <param name="password"></param>
		public GWSAccount(string email, string password)
		{	
			// Both null and empty input throw ArgumentNullException, here and in the other
			// constructors.
			if(email == null || email == string.Empty)
				throw new ArgumentNullException("email");

            if (password == null || password == string.Empty)
				throw new ArgumentNullException("password");
			
			this.email = email;
			this.password = password;
		}

		/// <summary>
		/// Initialize a new instance of GWSAccount class
		/// </summary>
		/// <param name="email"></param>
		/// <param name="password"></param>
		/// <param name="activationKey"></param>
		public GWSAccount(string email, string password, string activationKey)
		{	
			if(email == null || email == string.Empty)
				throw new ArgumentNullException("email");
			
			if(password == null || password == string.Empty)
				throw new ArgumentNullException("password");

			if(activationKey == null || activationKey == string.Empty)
				throw new ArgumentNullException("activationKey");

			this.activationKey = activationKey;
			this.email = email;
			this.password = password;
		}
		
		/// <summary>
		/// Initialize a new instance of GWSAccount class
		/// </summary>
		/// <param name="activationKey"></param>
		public GWSAccount(string activationKey)
		{	
			// A key-only account has empty email and password, not null.
			if(activationKey == null || activationKey == string.Empty)
				throw new ArgumentNullException("activationKey");
			
			this.activationKey = activationKey;

			email = string.Empty;
			password = string.Empty;
		}
		

		/// <summary>
		/// Gets the email of the account
		/// </summary>
		public string Email
		{
			get { return email; }			
		}

		/// <summary>
		/// Gets the password of the account.
		/// </summary>
		public string Password
		{
			get { return password; }			
		}

		/// <summary>
		/// Gets the key of the account.
		/// </summary>
		public string ActivationKey
		{
			get { return activationKey; }			
		}

		/// <summary>
		/// True whenever a key is present. Every path that sets the key rejects null and empty, so
		/// a stored key is never empty.
		/// </summary>
		public bool IsActivate
		{
            get { return !(activationKey == null); }
		}

		/// <summary>
		/// Sets the key of the account.
		/// </summary>
		/// <param name="key"></param>
		internal void SetActivationKey(string key)
		{
			// The key cannot be cleared this way, so an activated account stays activated.
			if(key == null || key == string.Empty)
				throw new ArgumentNullException("key");

			activationKey = key;
		}
	
	}
}
