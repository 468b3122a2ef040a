/*
 * Holds the French display strings of the import module as compile-time constants. The COL_WINE_
 * names are column labels, and the rest are user messages and data-source names. Because they are
 * const, each value is copied into the calling code at build time, so changing one means
 * rebuilding the code that uses it.
 */
namespace MibeTo.Import.Framework
{
	/// <summary>
	/// Description résumée de Res.
	/// </summary>
	public class Res
	{
		/// <summary>
		/// Only constants are declared, so an instance carries no state.
		/// </summary>
		public Res()
		{
		}

		#region Constantes
		#region Colonnes
		public const string COL_WINE_YEAR					= "Millésime";
		public const string COL_WINE_TEMP					= "Température";
		public const string COL_WINE_COMMENT				= "Commentaire";
		public const string COL_WINE_COLOR					= "Couleur";
		public const string COL_WINE_OWNER_NAME				= "Producteur (nom)";
		public const string COL_WINE_OWNER_ADDRESS1			= "Producteur (adresse 1)";
		public const string COL_WINE_OWNER_ADDRESS2			= "Producteur (adresse 2)";
		public const string COL_WINE_OWNER_ZIP_CODE			= "Producteur (code postal)";
		public const string COL_WINE_OWNER_CITY				= "Producteur (ville)";
		public const string COL_WINE_OWNER_PHONE			= "Producteur (tél)";
		public const string COL_WINE_OWNER_FAX				= "Producteur (fax)";
		public const string COL_WINE_OWNER_WEB				= "Producteur (web)";
		public const string COL_WINE_OWNER_EMAIL			= "Producteur (email)";
		public const string COL_WINE_DEGREE					= "Degré";
		public const string COL_WINE_RACK					= "Emplacement";
		/// <summary>
		/// The label tells the user that a rack position is given as column then line.
		/// </summary>
		public const string COL_WINE_RACK_ITEM				= "Elément d'emplacement (colonne-ligne)";
		public const string COL_WINE_BUY_PRICE				= "Prix d'achat";
		public const string COL_WINE_EVALUATE_PRICE			= "Estimation (prix)";
		/// <summary>
		/// These are the drink-from and drink-to bounds; the two best-period labels below follow
		/// the same from/to pair.
		/// </summary>
		public const string COL_WINE_CONSUME_MIN			= "Boire de";
		public const string COL_WINE_CONSUME_MAX			= "Boire à";
		public const string COL_WINE_BEST_MIN				= "Apogée de";
		public const string COL_WINE_BEST_MAX				= "Apogée à";
		public const string COL_WINE_COUNTRY				= "Pays";
		public const string COL_WINE_APPELLATION			= "Appellation";
		public const string COL_WINE_CLASSIFICATION			= "Classement";
		public const string COL_WINE_BOTTLE_TYPE			= "Format (bouteille)";
		public const string COL_WINE_CEPAGE					= "Cépage";
		public const string COL_WINE_CUVEE					= "Cuvée";
		public const string COL_WINE_CATEGORY				= "Catégorie";
		public const string COL_WINE_AREA					= "Région";
		public const string COL_WINE_GENERAL_NOTE			= "Note générale";
		public const string COL_WINE_REF					= "Référence";
		public const string COL_WINE_NAME					= "Nom du vin";

		/// <summary>
		/// Supplier fields of the purchase and consumption record, told apart from the producer
		/// fields above by the suffix in their labels.
		/// </summary>
		public const string COL_WINE_PURCHASE_PROVIDER_NAME = "Fournisseur (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_ADDRESS1 = "Fournisseur adresse 1 (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_ADDRESS2 = "Fournisseur adresse 2 (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_ZIP_CODE = "Fournisseur code postal (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_CITY	= "Fournisseur ville (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_PHONE	= "Fournisseur tél (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_FAX	= "Fournisseur fax (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_WEB	= "Fournisseur web (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_PROVIDER_EMAIL	= "Fournisseur email (fiche achats-consos)";
		public const string COL_WINE_PURCHASE_DATE           = "Date (fiche achats-consos)";
		/// <summary>
		/// Consumed and purchased bottle counts are separate columns of the purchase record.
		/// </summary>
		public const string COL_WINE_PURCHASE_CONSUMED		= "Nb bouteilles consommées (fiche achats)";
		public const string COL_WINE_PURCHASE_PURCHASED		= "Nb bouteilles achetées (fiche achats)";
		
		#endregion
		/// <summary>
		/// These two purchase labels sit outside the Colonnes region but follow the same COL_WINE_
		/// naming.
		/// </summary>
		public const string COL_WINE_PURCHASE_UNIT_PRICE = "Prix achat unitaire (fiche achats)";
		public const string COL_WINE_PURCHASE_COMMENT = "Commentaire (fiche achats)";
		
		#region Messages
		/// <summary>
		/// Message for an operation attempted on a read-only list.
		/// </summary>
		public const string LIST_READ_ONLY						= "Impossible d'effectuer l'opération, la liste est en lecture seule.";

		/// <summary>
		/// This is the same text as the warning OleDBLayer shows when validation fails.
		/// </summary>
		public const string UI_INVALID_ARGS						= "Les valeurs indiquées sont incorrectes.\nReportez-vous à l'aide en ligne pour plus d'informations.";
		/// <summary>
		/// This is the same text as the OleDBLayer message after a successful test.
		/// </summary>
		public const string UI_SUCCESS_TEST						= "Test réussi";

		/// <summary>
		/// Display names for the three kinds of data source.
		/// </summary>
		public const string CSV_FACTORY							= "Source de données CSV";
		public const string ACCESS_FACTORY						= "Base de données Microsoft Access";
		public const string OLEDB_FACTORY						= "Base de données compatible OLEDB";
		#endregion
		#endregion

	}
}
