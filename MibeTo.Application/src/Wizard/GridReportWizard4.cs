using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MibeTo.Application.Wizard
{
	/// <summary>
	/// Dernière étape de l'assistant du rapport en grille : à son chargement, le rapport du
	/// wrapper (Params["Wrapper"]) est créé dans le dossier des rapports et ouvert, puis, si
	/// Params["CheckedScript"] est vrai, un script qui refait ce rapport est ajouté au menu des
	/// scripts. Il ne reste que Terminer.
	/// </summary>
	internal class GridReportWizard4 : BaseWizard
	{
		private const string SCRIPT_EXTENSION = ".ocs";

		private IWizardeable parent;
		private Label m_label = new Label();

		public GridReportWizard4(IWizardeable parent)
		{
			this.parent = parent;
			this.SetCancelButtonEnabled(false);
			this.SetCancelButtonVisible(true);
			this.SetNextButtonEnabled(false);
			this.SetNextButtonVisible(true);
			this.SetFinishButtonEnabled(true);
			this.SetFinishButtonVisible(true);
			this.SetPreviousButtonEnabled(false);
			this.SetPreviousButtonVisible(true);

			m_label.Dock = DockStyle.Fill;
			this.IsInit = false;
		}

		#region IWizard Membres

		public override string Name
		{
			get
			{
				return Utility.Format(this.parent.Application.GetResourceString("WZD_GRW_STEP"), "4");
			}
		}

		public override Control GetControl()
		{
			return m_label;
		}

		/// <summary>
		/// Crée le rapport, et le script s'il est demandé ; une erreur est écrite dans le journal
		/// et dite dans l'étape.
		/// </summary>
		public override void OnWizardLoad()
		{
			IApplication application = this.parent.Application;
			GridReportWrapper wrapper = (GridReportWrapper)this.parent.Params["Wrapper"];
			string text;
			try
			{
				string fileName = wrapper.Print();
				text = Utility.Format(application.GetResourceString("WZD_GRW_STEP4"), Path.GetFileName(fileName));
			}
			catch (Exception e)
			{
				EventLog.Write(e);
				text = application.GetResourceString("MSG_REPORT_ERROR");
				wrapper = null;
			}

			if (wrapper != null && this.parent.Params["CheckedScript"] != null && (bool)this.parent.Params["CheckedScript"])
			{
				try
				{
					string scriptName = WriteScript(wrapper);
					text += Environment.NewLine + Environment.NewLine
						+ Utility.Format(application.GetResourceString("WZD_GRW_SCRIPT"), Path.GetFileNameWithoutExtension(scriptName));
				}
				catch (Exception e)
				{
					EventLog.Write(e);
					text += Environment.NewLine + Environment.NewLine + application.GetResourceString("MSG_ERROR");
				}
			}
			m_label.Text = text;
			base.OnWizardLoad();
		}

		#endregion

		/// <summary>
		/// Écrit dans le dossier des scripts un script qui rebâtit la table de la fenêtre (vins ou
		/// notes), lui redonne son filtre et son tri, puis crée le rapport avec les mêmes colonnes ;
		/// recharge ensuite le menu des scripts. Rend le chemin du script.
		/// </summary>
		private string WriteScript(GridReportWrapper wrapper)
		{
			IApplication application = this.parent.Application;
			System.Data.DataTable table = wrapper.Table.DataSource;
			string helper = (wrapper.SelectedWindow != null && wrapper.SelectedWindow.Type == WindowType.Notes)
				? "CreateDefaultNotesTable" : "CreateDefaultTable";
			string name = (wrapper.Name == string.Empty ? table.TableName : wrapper.Name);

			StringBuilder script = new StringBuilder();
			script.Append("TableManager table = new TableManager(App);\r\n");
			script.Append("GridHelper." + helper + "(table, " + ToLiteral(table.TableName) + ");\r\n");
			script.Append("table.DataSource.DefaultView.RowFilter = " + ToLiteral(table.DefaultView.RowFilter) + ";\r\n");
			script.Append("table.DataSource.DefaultView.Sort = " + ToLiteral(table.DefaultView.Sort) + ";\r\n");
			script.Append("GridReportWrapper report = new GridReportWrapper(App);\r\n");
			script.Append("report.Table = table;\r\n");
			script.Append("report.Name = " + ToLiteral(name) + ";\r\n");
			for (int i = 0; i < wrapper.SelectedColumns.Count; i++)
			{
				GridColumnPref column = wrapper.SelectedColumns[i];
				script.Append("report.SelectedColumns.Add(new GridColumnPref(" + ToLiteral(column.Name) + ", " + column.Percent.ToString() + "));\r\n");
			}
			script.Append("report.SortBy = " + ToLiteral(wrapper.SortBy) + ";\r\n");
			script.Append("report.Print();\r\n");

			string folder = application.Path + "Scripts\\";
			if (!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			string fileName = Utility.GetUniqueFileName(folder, name, SCRIPT_EXTENSION);
			using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				writer.Write(script.ToString());
			}

			application.Commands["RefreshScriptsCommand"].Execute();
			return fileName;
		}

		/// <summary>
		/// Chaîne C# verbatim du texte : @"..." avec les guillemets doublés
		/// </summary>
		private static string ToLiteral(string text)
		{
			return "@\"" + (text == null ? string.Empty : text.Replace("\"", "\"\"")) + "\"";
		}
	}
}
