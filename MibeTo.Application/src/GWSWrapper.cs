/*
 * Client for a remote wine-stock service reached by HTTP posts through GWSUtility. CreateAccount
 * registers and then polls ActivateAccount, which stores the account and its key on success.
 * ExecuteQuery sends the current Query with that key and stores the returned text in the query.
 * Each request clears lastError, records lastResponse, and raises Error for any error text
 * GWSParser reports. The expected order is an activated account, then Query set, then ExecuteQuery
 * or ExecuteQueryAsync; the async path raises its events from a background thread.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Web;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for GWSWrapper.
	/// </summary>
	public class GWSWrapper
	{
		#region Const

		private const string CREATE_ACCOUNT_URL	= "http://www.globalwinestocks.com/mibeTo/registration.asp";
		private const string REG_PASSWORD		= "<REGISTRATION_PASSWORD>";

		private const string ACTIVATION_URL		= "http://vinoxml.globalwinestocks.com/partners/activation.asp";
		private const string REQUEST_URL		= "http://vinoxml.globalwinestocks.com/partners/winequery.asp";

		#endregion

		#region Vars

		/// <summary>
		/// None until the first request. After each call it holds that call's result, including
		/// ServiceUnavailable for an empty reply.
		/// </summary>
		private GWSResponseType lastResponse		= GWSResponseType.None;

		private GWSSoftware software                = null;
		private IGWSQuery query                     = null;
		/// <summary>
		/// Set by the constructor or replaced by a successful ActivateAccount; ExecuteQuery needs
		/// it activated.
		/// </summary>
		private GWSAccount account					= null;
		/// <summary>
		/// Cleared at the start of every request, then set from service error text or, on the async
		/// path, from any thrown exception.
		/// </summary>
		private Exception lastError					= null;
		/// <summary>
		/// Passed into every request's software parameters; changing it raises DebugModeChanged.
		/// </summary>
		private bool debugMode						= false;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public GWSWrapper( GWSSoftware software ) : this(software,null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GWSWrapper( GWSSoftware software, GWSAccount account )
		{
			if ( software == null )
			{
				throw new ArgumentNullException("software");
			}
			this.software = software;
			this.account = account;
		}

		#endregion

		#region Property

		public GWSSoftware Software
		{
			get
			{
				return this.software;
			}
		}

		#endregion

		#region AddAccount
		public GWSResponseTypeEx CreateAccount(
			string email,
			string password,
			string firstname,
			string lastname,
			string language)
		{
			// Check Params
			if ( email == null || email == string.Empty )
			{
				// Each argument must be non-null and non-empty, and the checks throw before any
				// request is sent.
				throw new GWSException("email = NULL");
			}
			if ( password == null || password == string.Empty )
			{
				throw new GWSException("password = NULL");
			}

			if ( firstname == null || firstname == string.Empty )
			{
				throw new GWSException("firstname = NULL");
			}
			if ( lastname == null || lastname == string.Empty )
			{
				throw new GWSException("lastname = NULL");
			}
			if ( language == null || language == string.Empty )
			{
				throw new GWSException("language = NULL");
			}

			StringBuilder sb = new StringBuilder();
			// Fields other than the registration password are URL-encoded, so characters such as &
			// or = in a name do not split the form body.
			sb.Append("regpassword=");			sb.Append(GWSWrapper.REG_PASSWORD);
			sb.Append("&email=");				sb.Append(HttpUtility.UrlEncode(email));
			sb.Append("&password=");			sb.Append(HttpUtility.UrlEncode(password));
			sb.Append("&firstname=");			sb.Append(HttpUtility.UrlEncode(firstname));
			sb.Append("&lastname=");			sb.Append(HttpUtility.UrlEncode(lastname));
			sb.Append("&language=");			sb.Append(HttpUtility.UrlEncode(language));

			string result = GWSUtility.SendHttpRequest( GWSWrapper.CREATE_ACCOUNT_URL,
				sb.ToString() );

			// An empty or one-character reply is read as a delayed registration, not an error.
			if ( result == string.Empty )
			{
				return GWSResponseTypeEx.RegistrationDelayed;
			}
			if ( result.Length < 2 )
			{
				return GWSResponseTypeEx.RegistrationDelayed;
			}

			// The first two characters are the status code; the rest of the reply is used only for
			// code "10".
			string sCode = result.Substring(0,2);

			if ( sCode == "01" )
			{
				return GWSResponseTypeEx.InvalidEmailAddress;
			}
			if ( sCode == "11" )
			{
				return GWSResponseTypeEx.AccountAlreadyExists;
			}
			if ( sCode == "20" )
			{
				return GWSResponseTypeEx.RegistrationDelayed;
			}
			if ( sCode == "10" )
			{
				// The text after the code, trimmed, becomes the second GWSAccount argument; for
				// example, reply "10abc " gives "abc".
				string key = result.Substring(2).Trim();
				GWSResponseType satus;
				int nRetry = 0;

				// Activation is retried until Success. Each failure blocks the caller for 1.5 s,
				// and the loop stops after the sixteenth failed try, about 24 s in all.
				while( (satus = this.ActivateAccount( new GWSAccount(email,key) )) != GWSResponseType.Success )
				{
					Thread.Sleep( 1500 );

					nRetry++;
					if ( nRetry > 15 )	break;
				}
			}

			// The result depends on whether the wrapper holds an account at this point, which a
			// successful activation above sets. Codes not listed above also reach this check.
			if ( this.account == null )
			{
				return GWSResponseTypeEx.RegistrationDelayed;
			}
			return GWSResponseTypeEx.Success;
		}

		public GWSAccount Account
		{
			get
			{
				return this.account;
			}
		}

		#endregion

		#region ActivateAccount

		/// <summary>
		/// Activate new gws account.
		/// </summary>
		/// <param name="account"></param>
		/// <returns>GWSResponseType</returns>
		public GWSResponseType ActivateAccount( GWSAccount account )
		{
			if ( account == null )
			{
				throw new ArgumentNullException("account");
			}

			// Clearing lastError first means GetLastError reports only this call's error; passing
			// null raises no Error event.
			this.OnError( null );

			StringBuilder sb = new StringBuilder();
			GWSUtility.FillGWSSoftwareParams( account, this.software, sb, this.debugMode );

			sb.Append("&email=");                   sb.Append(HttpUtility.UrlEncode(account.Email));
			sb.Append("&password=");                sb.Append(HttpUtility.UrlEncode(account.Password));

			string data = GWSUtility.SendHttpRequest( GWSWrapper.ACTIVATION_URL, sb.ToString() );

			// A missing reply is recorded as ServiceUnavailable without raising Error.
			if ( data == null || data == string.Empty )
			{
				this.lastResponse = GWSResponseType.ServiceUnavailable;
				return GWSResponseType.ServiceUnavailable;
			}

			// Parse response
			GWSParser parser = new GWSParser(data);

			// Get error
			string sError = parser.ErrorMessage;
			// A service error message raises Error but does not stop the call; the response type
			// is still read and returned.
			if ( sError != null && sError != string.Empty )
			{
				this.OnError( new Exception(sError) );
			}

			GWSResponseType r = parser.GetResponseType();
			this.lastResponse = r;

			// Only on Success is the passed account kept and given the key parsed from the reply,
			// which ExecuteQuery later sends as gwskey.
			if ( r == GWSResponseType.Success )
			{
				this.account = account;
				this.account.SetActivationKey( parser.GWSKey );
			}

			return r;
		}

		#endregion

		#region ExecuteQuery

		/// <summary>
		/// Execute Query
		/// </summary>
		/// <returns></returns>
		public GWSResponseType ExecuteQuery()
		{
			this.OnError( null );

			// Checks run in this order, each throwing: no query, no account, account not
			// activated, empty query text.
			if ( this.query == null )
			{
				throw new ArgumentNullException( "query" );
			}

            if (this.account == null)
            {
                throw new ArgumentNullException("Account = NULL");
            }
			
			if ( ! this.account.IsActivate )
			{
				throw new GWSException("Account.IsActivate = FALSE");
			}
			if ( this.query.Query == null || this.query.Query == string.Empty )
			{
				throw new GWSException("Query.Query = NULL");
			}

			StringBuilder sb = new StringBuilder();
			GWSUtility.FillGWSSoftwareParams(account,software,sb,this.debugMode);

			sb.Append("&gwskey=");					sb.Append( this.account.ActivationKey );
			sb.Append("&vinoxml=");					sb.Append( this.query.Query.Trim() );
			// Continent is sent as its integer value, and only when it is not Undefined.
			if ( this.query.Continent != GWSContinent.Undefined )
			{
				sb.Append("&continent=");					sb.Append( System.Convert.ToInt32( this.query.Continent ) );
			}
            
			string data = GWSUtility.SendHttpRequest( GWSWrapper.REQUEST_URL, sb.ToString() );

			if ( data == null || data == string.Empty )
			{
				this.lastResponse = GWSResponseType.ServiceUnavailable;
				return GWSResponseType.ServiceUnavailable;
			}

			// Parse response
			GWSParser parser = new GWSParser(data);

			// Get error
			string sError = parser.ErrorMessage;
			if ( sError != null && sError != string.Empty )
			{
				this.OnError( new Exception(sError) );
			}

			GWSResponseType r = parser.GetResponseType();
			this.lastResponse = r;
			// Only these two response types copy the parsed vinoXml into the query's ResponseText;
			// other results leave the previous text.
			if ( r == GWSResponseType.AvailableWineResult
				|| r == GWSResponseType.AvailableWineBatchResult )
			{
				this.query.ResponseText = parser.vinoXml;
			}

			return r;
		}

		#endregion

		#region Property

		/// <summary>
		/// Get last response
		/// </summary>
		public GWSResponseType LastResponse
		{
			get
			{
				return this.lastResponse;
			}
		}

		#endregion

		#region ExecuteQueryAsync

		/// <summary>
		/// Execute query aysnc
		/// </summary>
		public void ExecuteQueryAsync()
		{
			if ( this.query == null )
			{
				throw new ArgumentNullException( "query" );
			}

			// BeginExecuteQuery fires on the calling thread before the worker starts. Only the
			// query is checked here, so account problems surface later through Error.
			this.OnBeginExecuteQuery();

			Thread t = new Thread( new ThreadStart(this.SendQueryAsyncThread) );
			t.Name = "SendQueryAsync";
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// Send query async thread
		/// </summary>
		private void SendQueryAsyncThread()
		{
			GWSResponseType e = GWSResponseType.None;
			try
			{
				// Exceptions from ExecuteQuery are caught and sent to OnError, so e stays None and
				// EndExecuteQuery still fires.
				e = this.ExecuteQuery();
			}
			catch ( Exception ex )
			{
				this.OnError( ex );
			}
			GWSAsyncEventArgs a = new GWSAsyncEventArgs( e, null );
			// Raised on the worker thread, so handlers that touch Windows Forms controls need to
			// marshal to the UI thread.
			this.OnEndExecuteQuery( a );
		}

		#endregion

		#region Query

		public IGWSQuery Query
		{
			get
			{
				return this.query;
			}
			set
			{
				this.query = value;
			}
		}

		#endregion

		#region ActivateAsync

		/// <summary>
		/// Activation aysnc
		/// </summary>
		public void ActivateAccountAsync( GWSAccount account )
		{
			if ( account == null )
			{
				throw new ArgumentNullException("account");
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// BeginExecuteQuery event
		/// </summary>
		public event EventHandler BeginExecuteQuery;

		/// <summary>
		/// Fire event
		/// </summary>
		protected virtual void OnBeginExecuteQuery()
		{
			if ( this.BeginExecuteQuery != null )
			{
				this.BeginExecuteQuery( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// EndExecuteQuery event
		/// </summary>
		public event GWSAsyncEventHandler EndExecuteQuery;

		/// <summary>
		/// Fire event
		/// </summary>
		protected virtual void OnEndExecuteQuery( GWSAsyncEventArgs args )
		{
			if ( this.EndExecuteQuery != null )
			{
				this.EndExecuteQuery( this, args );
			}
		}

		/// <summary>
		/// Event
		/// </summary>
		public event EventHandler DebugModeChanged;

		/// <summary>
		/// Debug mode changed handler
		/// </summary>
		protected virtual void OnDebugModeChanged()
		{
			if ( this.DebugModeChanged != null )
			{
				this.DebugModeChanged( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Get last error
		/// </summary>
		public Exception GetLastError()
		{
			return this.lastError;
		}

		/// <summary>
		/// Error occured
		/// </summary>
		/// <param name="ex"></param>
		protected virtual void OnError( Exception ex )
		{
			this.lastError = ex;

			// Error carries empty arguments, so handlers read the exception through GetLastError;
			// a null exception only clears it.
			if ( this.Error != null && this.lastError != null )
			{
				this.Error( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Error
		/// </summary>
		public event EventHandler Error;

		#endregion

		#region Properties

		/// <summary>
		/// Enable/Disable gws debug mode
		/// </summary>
		public bool DebugMode
		{
			get
			{
				return this.debugMode;
			}
			set
			{
				if ( this.debugMode != value )
				{
					this.debugMode = value;
					this.OnDebugModeChanged();
				}
			}
		}

		#endregion
	}
}
