namespace MibeTo.Application.Component
{
	using System;
	using System.Windows.Forms;

	using MibeTo.Controls;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Editeur des propriétaires et des fournisseurs : celui des listes de référence, avec
	/// l'adresse et les moyens de joindre le contact. BindToObject recopie les champs dans un
	/// contact, que ContactEditControl enregistre ensuite.
	/// </summary>
	public class ContactControlEditor : BaseItemControlEditor
	{
		#region Variables
		private OCTextBox txtAddress1 = new OCTextBox();
		private OCTextBox txtAddress2 = new OCTextBox();
		private OCTextBox txtZipCode = new OCTextBox();
		private OCTextBox txtCity = new OCTextBox();
		private OCTextBox txtPhone = new OCTextBox();
		private OCTextBox txtFax = new OCTextBox();
		private OCTextBox txtEmail = new OCTextBox();
		private OCTextBox txtWeb = new OCTextBox();
		#endregion

		#region Constructeur
		internal ContactControlEditor(IApplication application) : base(application)
		{
			// Les longueurs sont celles des champs du contact dans la cave.
			txtAddress1.MaxLength = 100;
			txtAddress2.MaxLength = 100;
			txtZipCode.MaxLength = 10;
			txtCity.MaxLength = 50;
			txtPhone.MaxLength = 20;
			txtFax.MaxLength = 20;
			txtEmail.MaxLength = 50;
			txtWeb.MaxLength = 100;

			AddRow("LST_ADDRESS", txtAddress1);
			AddRow("LST_ADDRESS", txtAddress2);
			AddRow("LST_ZIP", txtZipCode);
			AddRow("LST_CITY", txtCity);
			AddRow("LST_PHONE", txtPhone);
			AddRow("LST_FAX", txtFax);
			AddRow("LST_EMAIL", txtEmail);
			AddRow("LST_WEB", txtWeb);

			this.ItemShown += new EventHandler(ContactControlEditor_ItemShown);
		}
		#endregion

		/// <summary>
		/// Contact choisi dans la liste ; null sans choix.
		/// </summary>
		public new Contact SelectedItem
		{
			get { return base.SelectedItem as Contact; }
		}

		/// <summary>
		/// Recopie le nom et les champs saisis dans le contact (sans l'enregistrer).
		/// </summary>
		public void BindToObject(Contact contact)
		{
			if (contact == null)
				throw new ArgumentNullException("contact");

			contact.Name = this.Text;
			contact.Address1 = txtAddress1.Text.Trim();
			contact.Address2 = txtAddress2.Text.Trim();
			contact.ZipCode = txtZipCode.Text.Trim();
			contact.City = txtCity.Text.Trim();
			contact.Phone = txtPhone.Text.Trim();
			contact.Fax = txtFax.Text.Trim();
			contact.Email = txtEmail.Text.Trim();
			contact.Web = txtWeb.Text.Trim();
		}

		/// <summary>
		/// Affiche les champs du contact choisi, ou des champs vides pour un nouveau contact.
		/// </summary>
		private void ContactControlEditor_ItemShown(object sender, EventArgs e)
		{
			Contact contact = SelectedItem;
			txtAddress1.Text = contact == null ? string.Empty : contact.Address1.Trim();
			txtAddress2.Text = contact == null ? string.Empty : contact.Address2.Trim();
			txtZipCode.Text = contact == null ? string.Empty : contact.ZipCode.Trim();
			txtCity.Text = contact == null ? string.Empty : contact.City.Trim();
			txtPhone.Text = contact == null ? string.Empty : contact.Phone.Trim();
			txtFax.Text = contact == null ? string.Empty : contact.Fax.Trim();
			txtEmail.Text = contact == null ? string.Empty : contact.Email.Trim();
			txtWeb.Text = contact == null ? string.Empty : contact.Web.Trim();
		}
	}
}
