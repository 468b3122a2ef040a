namespace MibeTo.Application
{
	/// <summary>
	/// Base pour l'implémentation d'un Command
	/// </summary>
	public abstract class AbstractCommand : ICommand, IMacro
	{
		/// <summary>
		/// Stored without a null check; derived commands call through it in Execute, so a null here
		/// fails only at execution.
		/// </summary>
		private IApplication m_application;

		/// <summary>
		/// Constructeur
		/// </summary>
		public AbstractCommand(IApplication application)
		{
			this.m_application = application;
		}

		/// <summary>
		/// Instance de l'application
		/// </summary>
		protected IApplication Application
		{
			get { return m_application; }
		}

		/// <summary>
		/// Lance l'action associe à la commande
		/// </summary>
		public abstract void Execute();
	}
}
