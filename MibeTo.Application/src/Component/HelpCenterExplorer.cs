using System;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Arbre des rubriques du volet d'aide, construit à partir du fichier HelpCenter\Help.xml ;
	/// choisir une page le signale par Change.
	/// </summary>
	public class HelpCenterExplorer : UserControl
	{
		/// <summary>
		/// Construction de l'arbre, appelée sur le fil de l'interface depuis celui qui lit le
		/// fichier.
		/// </summary>
		public delegate void BackgroundWorker(HelpComponent root);

		public event EventHandler Change;

		private IApplication m_application = null;
		private System.Windows.Forms.TreeView tvTopics;
		private System.ComponentModel.Container components = null;

		public HelpCenterExplorer()
		{
			InitializeComponent();
			this.tvTopics.AfterSelect += new TreeViewEventHandler(tvTopics_AfterSelect);
		}

		internal void SetApplication(IApplication application)
		{
			m_application = application;
		}

		/// <summary>
		/// Rubrique ou page choisie, null sans choix.
		/// </summary>
		public HelpComponent Selected
		{
			get
			{
				TreeNode node = this.tvTopics.SelectedNode;
				return (node == null ? null : (HelpComponent)node.Tag);
			}
		}

		/// <summary>
		/// Remplace l'arbre par les rubriques de la racine lue ; la racine porte le titre du
		/// centre d'aide dans la langue du programme et reste dépliée.
		/// </summary>
		public void Process(HelpComponent root)
		{
			this.tvTopics.BeginUpdate();
			this.tvTopics.Nodes.Clear();
			TreeNode rootNode = new TreeNode(m_application != null ? m_application.GetResourceString("MNU_HELP_CENTER") : root.Name);
			rootNode.Tag = root;
			this.tvTopics.Nodes.Add(rootNode);
			AddChildren(rootNode, root);
			rootNode.Expand();
			this.tvTopics.EndUpdate();
		}

		private void AddChildren(TreeNode parent, HelpComponent component)
		{
			IHelpIterator iterator = component.GetIterator();
			iterator.Reset();
			while (iterator.MoveNext())
			{
				HelpComponent child = iterator.Current;
				TreeNode node = new TreeNode(child.Name);
				node.Tag = child;
				parent.Nodes.Add(node);
				AddChildren(node, child);
			}
		}

		private void tvTopics_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (Change != null)
				Change(this, EventArgs.Empty);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tvTopics = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// tvTopics
			// 
			this.tvTopics.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvTopics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvTopics.HideSelection = false;
			this.tvTopics.Name = "tvTopics";
			this.tvTopics.TabIndex = 0;
			// 
			// HelpCenterExplorer
			// 
			this.Controls.Add(this.tvTopics);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "HelpCenterExplorer";
			this.Size = new System.Drawing.Size(200, 200);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
