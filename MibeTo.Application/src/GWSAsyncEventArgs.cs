namespace MibeTo.Application
{
	/// <summary>
	/// Event args type for GWSAsync requests.
	/// </summary>
	public sealed class GWSAsyncEventArgs
	{
		/// <summary>
		/// Does not derive from EventArgs. Both values are set once in the constructor and never
		/// change.
		/// </summary>
		private GWSResponseType responseType;
		/// <summary>
		/// Passed through as given; may be null.
		/// </summary>
		private object bag;

		/// <summary>
		/// Constructs a new GWSAsyncEventArgs instance with the 
		/// specified responseType and extra object.
		/// </summary>
		/// <param name="responseType"></param>
		/// <param name="bag"></param>
		public GWSAsyncEventArgs(GWSResponseType responseType, object bag)
		{
			this.responseType = responseType;
			this.bag = bag;
		}

		/// <summary>
		/// Returns the specified response type of the request.
		/// </summary>
		public GWSResponseType ResponseType
		{
			get { return responseType; }
		}

		/// <summary>
		/// Returns the specified extra object.
		/// </summary>
		public object Bag
		{
			get { return bag; }
		}
	}
}
