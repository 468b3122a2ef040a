using System;
using System.Data;

namespace MibeTo.Application
{
	#region Filter

	public abstract class Filter : IFilter
	{
		public abstract IFilter Create(TableManager parent, DataColumn column);

		//////////////////////////////////////////////////////////////
		// Référence sur le TableManager parent.
		//
		private TableManager m_parent = null;
		//////////////////////////////////////////////////////////////
		// Colonne de la table à laquelle appartient le filtre.
		//
		private DataColumn m_column = null;
		//////////////////////////////////////////////////////////////
		// Indique si le filtre est valide pour être intégré dans la
		// requete DataView.
		private bool m_isValid = false;
		private bool m_isValidated = false;
		/// <summary>
		/// Defaults to And; changing it calls Parent.Update only when the value actually differs.
		/// </summary>
		ExpressionType expression = ExpressionType.And;
		/// <summary>
		/// Collection des filtres supporté par ce type.
		/// </summary>
		private FilterTypeCollection m_supportedFilters = new FilterTypeCollection();
		private object m_value = null;


		private FilterType m_filter = FilterType.None;
		
		public Filter(TableManager parent, DataColumn column)
		{
			if(parent == null)
				throw new ArgumentNullException("parent");
			if(column == null)
				throw new ArgumentNullException("column");

			m_parent = parent;
			m_column = column;
		}
		
		#region Interface Public
		
		/// <summary>
		/// Référence sur le TableManager parent
		/// </summary>
		protected TableManager Parent
		{
			get
			{ 
				return m_parent; 
			}
		}
		
		/// <summary>
		/// Colonne sur laquelle le filtre est appliqué.
		/// </summary>
		public DataColumn Column
		{
			get 
			{ 
				return m_column; 
			}
		}
		
		/// <summary>
		/// Indique si le filtre est valide pour être intégré dans 
		/// une requête SELECT.
		/// Un filtre peut ne pas être valide lorsque il est pas assez
		/// bien défini par exemple on ne connait pas son type.
		/// </summary>
		public virtual bool IsValid
		{
			get 
			{ 
				// The result is cached until Value or FilterType changes and resets the flag.
				if(m_isValidated == false)
				{
					m_isValid = Validate();
					m_isValidated = true;
				}
				return m_isValid;
			}
		}
		
		/// <summary>
		/// Expression logique concernant ce filtre
		/// ExpressionType.And ou ExpressionType.Or
		/// </summary>
		public ExpressionType Expression
		{
			get
			{
				return this.expression;
			}
			set
			{
				if(value != expression)
				{
					expression = value;
					Parent.Update();
				}
			}
		}

		#endregion
		
		#region Interface Protected 
		
		/// <summary>
		/// Indique si le filtre est valide pour être intégré dans 
		/// une requête SELECT.
		/// Un filtre peut ne pas être valide lorsque il est pas assez
		/// bien défini par exemple on ne connait pas son type.
		/// </summary>
		/// <returns></returns>
		protected virtual bool Validate()
		{
			if(Value == null)
				return false;
				
			if(!SupportedFilters.Contains(FilterType))
				return false;
			
			// Also fails when the column is missing from the parent's current DataSource, so
			// replacing the source can invalidate a filter.
			if(!this.Parent.DataSource.Columns.Contains(Column.ColumnName))
				return false;
			return true;
		}
	
		/// <summary>
		/// Collection des filtres supporté par ce type.
		/// </summary>
		public virtual FilterTypeCollection SupportedFilters
		{
			get
			{
				return m_supportedFilters;
			}
		}
		
		/// <summary>
		/// Valeur du filtre.
		/// </summary>
		public object Value
		{
			get 
			{ 
				return m_value; 
			}
			set
			{
				/////////////////////////////////////////////
				// Comparaison des valeurs.
				if(value != m_value)
				{
					m_value = value;
					/////////////////////////////////////////////////////
					// Réinitialise le mode de validation.
					// de façon à ce que lors de l'accés a la propriété IsValid
					// nous tenions compte des changements d'état.
					m_isValidated = false;
					/////////////////////////////////////
					// Notifier le parent que le filtre à changé.
					Parent.Update();
				}
			}
		}
		/// <summary>
		/// Type de filtre. '=','>','<>' etc...
		/// Pour règle générale les filtres de textes ne supportent que
		/// '=..%'.
		/// </summary>
		public FilterType FilterType
		{
			get 
			{
				return m_filter; 
			}
			set
			{
				///////////////////////////////////////////
				// Comparaison des valeurs.
				//
				if(m_filter != value)
				{
					m_filter = value;
					////////////////////////////////////////////////////
					// Réinitialise le mode de validation.
					// de façon à ce que lors de l'accés a la propriété IsValid
					// nous tenions compte des changements d'état.
					//
					m_isValidated = false;
					//////////////////////////////////////
					// Notifier le parent que le filtre à changé.
					//
					Parent.Update();
				}
			}
		}

		protected virtual string GetString()
		{
			/////////////////////////////////////////////////////
			// Les quotes simples doivent absolument etre doublé
			/// dans une requete SQL.
			//
			return Value.ToString().Replace("'","''");
		}

		protected virtual string GetNumericString()
		{
			///////////////////////////////////////////////////////////
			// En mettant '.' comme séparateur décimal
			// ces valeurs peuvent s'appliquer aux chaines représentant
			// des entiers non signés (byte).
			//
			return Value.ToString().Replace(",",".");
		}

		protected virtual int GetInt()
		{
			return Convert.ToInt32(Value);
		}

		protected virtual float GetFloat()
		{
			return Convert.ToSingle(Value);
		}

		protected virtual DateTime GetDate()
		{
			return Convert.ToDateTime(Value);
		}

		protected bool CanConvertToFloat()
		{
			bool check = true;
			try
			{
				Convert.ToSingle(Value);
			}
			catch
			{
				check = false;
			}
			return check;
		}

		/// <summary>
		/// Retourne le nom de la colonne entouré de crochets pour
		/// une requête SQL.
		/// </summary>
		/// <returns></returns>
		protected string GetSafeColumnName()
		{
			// Brackets let names with spaces or reserved words work in the expression; a ']' in
			// the name is not escaped.
			return "[" + Column.ColumnName + "]";
		}

		protected bool CanConvertToInt()
		{
			bool check = true;
			try
			{
				Convert.ToInt32(Value);
			}
			catch
			{
				check = false;
			}
			return check;
		}

		protected bool CanConvertToDateTime()
		{
			bool check = true;
			try
			{
				Convert.ToDateTime(Value);
			}
			catch
			{
				check = false;
			}
			return check;
		}


		#endregion
	}
	#endregion

	#region NumericFilter

	public class NumericFilter : Filter
	{
		#region CTOR
		/// <summary>
		/// Protected: only subclasses can build one, and each adds these six comparison operators
		/// to the supported set.
		/// </summary>
		protected NumericFilter(TableManager parent, DataColumn column)
			: base(parent, column)
		{
			this.SupportedFilters.Add(FilterType.Equals);
			this.SupportedFilters.Add(FilterType.NotEqual);
			this.SupportedFilters.Add(FilterType.LessThan);
			this.SupportedFilters.Add(FilterType.LessThanOrEqual);
			this.SupportedFilters.Add(FilterType.GreaterThan);
			this.SupportedFilters.Add(FilterType.GreaterThanOrEqual);
		}
		#endregion

		// Cette methode ne doit pas exister ici car elle dépond de l'objet Cave.
		public override IFilter Create(TableManager parent, DataColumn column)
		{
			return null;
		}

		public override string ToString()
		{
			switch(FilterType)
			{
				case FilterType.Equals:
					return GetSafeColumnName() +" = " + GetNumericString();
				case FilterType.NotEqual:
					return GetSafeColumnName() +" <> " + GetNumericString();
				case FilterType.LessThan:
					return GetSafeColumnName() +" < " + GetNumericString();
				case FilterType.LessThanOrEqual:
					return GetSafeColumnName() +" <= " + GetNumericString();
				case FilterType.GreaterThan:
					return GetSafeColumnName() +" > " + GetNumericString();
				case FilterType.GreaterThanOrEqual:
					return GetSafeColumnName() +" >= " + GetNumericString();
				default:
					// Any operator outside the six above throws, including None, so callers should
					// check IsValid before building the clause.
					throw new NotImplementedException("FilterType :: " + FilterType.ToString());
			}
		}
	}

	#endregion

}
