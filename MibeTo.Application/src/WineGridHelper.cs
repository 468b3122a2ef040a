using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Classe permettant de sauvegarder et de charger le layout des colonnes d'une grille.
	/// </summary>
	public class WineGridHelper
	{
		private DataGrid m_grid = null;
		
		internal WineGridHelper(DataGrid grid)
		{
			m_grid = grid;
		}

		/// <summary>
		/// Sauvegarde le layout du grid dans un fichier.
		/// </summary>
		public void Save(string filePath)
		{
			bool error = false;
			
			// vérifie que le fichier ne soit pas read-only
			if (File.Exists(filePath))
			{
				try
				{
					File.Delete(filePath);
				}
				catch
				{
					error = true;
				}  
			}
		
			// on sauvegarde le layout si le fichier est autorisé en écriture
			if (!error)
			{
				XmlTextWriter xmlWriter = null;
				// Requires at least one table style; with none, this index throws.
				GridColumnStylesCollection styles = m_grid.TableStyles[0].GridColumnStyles;
				
				// sauvegarde du layout des colonnes du datagrid
				try
				{
					// The file is written with the system default ANSI encoding, so Load must read
					// it on a machine with a compatible code page.
					xmlWriter = new XmlTextWriter(filePath, System.Text.Encoding.Default);
					xmlWriter.Formatting = Formatting.Indented;
					
					xmlWriter.WriteStartDocument();
					xmlWriter.WriteStartElement("Columns");
					
					if (styles != null && styles.Count > 0)
					{
						for(int index = 0; index < styles.Count; index++)
						{
							xmlWriter.WriteStartElement("Column");
							// Index is written for information only; Load validates it but
							// restores columns in file order.
							xmlWriter.WriteAttributeString("Index", index.ToString());
							xmlWriter.WriteAttributeString("Name", styles[index].MappingName);
							xmlWriter.WriteAttributeString("Width", styles[index].Width.ToString());
							xmlWriter.WriteEndElement();
						}
					}
					
					xmlWriter.WriteEndElement();
					xmlWriter.WriteEndDocument();
				}
				finally 
				{
					if (xmlWriter != null)
					{
						xmlWriter.Close();
					}
				}  
			}
		}

		/// <summary>
		/// Charge un layout de grid depuis un fichier.
		/// </summary>
		public void Load(string filePath)
		{
			if (File.Exists(filePath))
			{
				XmlTextReader xmlReader = null;
			
				try 
				{
					ArrayList array = new ArrayList();
					xmlReader = new XmlTextReader(filePath);
					// A null resolver stops the reader from fetching external entities or DTDs
					// referenced by the file.
					xmlReader.XmlResolver = null;
					xmlReader.WhitespaceHandling = WhitespaceHandling.None;
				
					// recherche les items enfants
					while (xmlReader.Read()) 
					{ 
						if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "Column")   
						{
							// détermine l'index, le nom et la taille de la colonné recherchée
							bool errorFound = false;
							int width = 0;
							string name = string.Empty;
						
							try
							{
								// The value is parsed only to reject a malformed column; a missing
								// attribute converts to 0 rather than failing.
								Convert.ToInt32(xmlReader.GetAttribute("Index"));
							}
							catch
							{
								errorFound = true;
							}
									
							try
							{
								width = Convert.ToInt32(xmlReader.GetAttribute("Width"));
							}
							catch
							{
								errorFound = true;
							}
						
							// A column whose name no longer matches any style is dropped here and
							// re-added later by EnsureColumns with its current width.
							name = xmlReader.GetAttribute("Name");
						
							if (!errorFound)
							{
								// ajoutes les colonnes à l'array pour permettre de ne pas
								// faire une réinitialisation systématique du style de la grid ...
								DataGridColumnStyle column = GetColumn(name);
								if (column != null)
								{
									// The width is set on the existing style object, so the grid
									// keeps the same column instances.
									column.Width = width;
									array.Add(column);
								}
							}
						}
					}
						
					m_grid.BeginInit();
					// Columns absent from the file are appended after the saved ones, so no column
					// is lost when the layout file is older than the grid.
					EnsureColumns(array);
					// Styles are cleared and re-added in the collected order; BeginInit/EndInit
					// wraps this so the grid does not redraw between steps.
					m_grid.TableStyles[0].GridColumnStyles.Clear();
					for(int index = 0; index < array.Count; index++)
					{
						m_grid.TableStyles[0].GridColumnStyles.Add((DataGridColumnStyle)array[index]);
					}	
					m_grid.EndInit();
				}
				finally 
				{ 
					if (xmlReader != null) 
					{ 
						xmlReader.Close(); 
					} 
				}  
			}
		}

		/// <summary>
		/// S'assure que toutes les colonnes soient présentes dans l'array.
		/// </summary>
		private void EnsureColumns(ArrayList array)
		{
			for(int index = 0; index < m_grid.TableStyles[0].GridColumnStyles.Count; index++)
			{
				// Contains compares references, so only styles not already moved into the array
				// are appended.
				if (!array.Contains(m_grid.TableStyles[0].GridColumnStyles[index]))
				{
					array.Add(m_grid.TableStyles[0].GridColumnStyles[index]);
				}
			}
		}

		/// <summary>
		/// Obtient une colonne à partir de son nom.
		/// </summary>
		private DataGridColumnStyle GetColumn(string name)
		{
			DataGridColumnStyle column = null;
			
			for(int index = 0; index < m_grid.TableStyles[0].GridColumnStyles.Count; index++)
			{
				if (m_grid.TableStyles[0].GridColumnStyles[index].MappingName == name)
				{
					column = m_grid.TableStyles[0].GridColumnStyles[index];
					break;
				}
			}
			
			return column;
		}
	}
}
