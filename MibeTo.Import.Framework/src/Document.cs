/*
 * Base for import sources: subclasses fill Rows in Open, and Process turns each row into a wine in
 * the Cellar. A static constructor finds the concrete IColumn types in this assembly, and each
 * document gets its own copies in AvailableColumns. The columns placed in Columns copy row cells
 * onto a new Wine. Process then saves that wine or merges it into a matching stored one, raising
 * BeginProcess, ProgressChanged for each row, and EndProcess.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using System.Collections;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Base class for all external Document.
	/// </summary>
	public class Document : IDocument
	{
		private static ColumnCollection __AvailableColumns;

		/// <summary>
		/// Types are matched by an interface named IColumn and built with their parameterless
		/// constructor; a type that fails to construct or be added is traced and left out, and the
		/// list is sorted once.
		/// </summary>
		static Document()
		{
			__AvailableColumns = new ColumnCollection(false);

			System.Reflection.Assembly assemb = System.Reflection.Assembly.GetExecutingAssembly();
			IEnumerator enu = assemb.GetTypes().GetEnumerator();

			while(enu.MoveNext())
			{
				Type type = (Type)enu.Current;
				if(type.GetInterface("IColumn") != null && type.IsAbstract == false)
				{
					IColumn column = null;
					try
					{
						column = (IColumn)System.Activator.CreateInstance(type);
						__AvailableColumns.Add(column);
					}
					catch(Exception e)
					{
						System.Diagnostics.Trace.WriteLine("static_ctor::Document");
						System.Diagnostics.Trace.WriteLine(e.ToString());
					}
					finally
					{
						column = null;
					}
				}
			}
			assemb = null;

			__AvailableColumns.Sort();
		}

		private Cellar cellar = null;
		private IRowCollection rows = new RowCollection();
		private IColumnCollection columns = new ColumnCollection(false);
		private IColumnCollection availableColumns = new ColumnCollection(true);
		private bool isOpen = false;
		private bool parseError = false;	

		protected Document(Cellar cellar)
		{
			if(cellar == null)
			{
				throw new ArgumentNullException("cellar");
			}
			this.cellar = cellar;
			this.__loadAvaibleColumns();
		}

		/// <summary>
		/// Each document gets new column objects from Clone rather than sharing the static
		/// instances.
		/// </summary>
		private void __loadAvaibleColumns()
		{
			for(int i = 0; i < __AvailableColumns.Count; i++)
			{
				((ColumnCollection)this.availableColumns).__Add(__AvailableColumns[i].Clone());
			}
		}

		/// <summary>
		/// Open a data-source.
		/// </summary>
		/// <returns>True = success, False =  failure.</returns>
		public virtual bool Open()
		{
			// The base has no source to read, so it always reports failure; subclasses override
			// it.
			return false;
		}
		
		/// <summary>
		/// Access to the cellar object.
		/// </summary>
		public Cellar Cellar
		{
			get
			{
				return this.cellar;
			}
		}

		public virtual string[] GetColumnNames()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Collection of all rows.
		/// </summary>
		public IRowCollection Rows
		{
			get
			{
				return this.rows;
			}
		}

		public IColumnCollection Columns
		{
			get
			{
				return this.columns;
			}
		}

		public IColumnCollection AvailableColumns
		{
			get
			{
				return this.availableColumns;
			}
		}

		/// <summary>
		/// Process all the datasource's rows.
		/// </summary>
		public virtual void Process()
		{			
			this.OnBeginProcess();

			((ColumnCollection)this.Columns).Sort();
			for(int indRow = 0; indRow < this.Rows.Count; indRow ++)
			{
				IRow row = this.Rows[indRow];
				// A fresh Wine is created for every row and is filled only by the columns' Process
				// calls.
				Wine newWine = (Wine)this.Cellar.CreateItem(ObjectType.Wine);
				
				int indCol;
				for(indCol = 0; indCol < this.Columns.Count; indCol++)
				{
					this.Columns[indCol].Process(newWine, row);
				}

				// With no match, the new wine is saved and its purchase, assembly and rack-item
				// workqueues applied; otherwise the match is updated and saved instead, and the
				// new wine is not saved.
				Wine wine = this.GetWine(newWine);
				if(wine == null)
				{
					newWine.Save();
					newWine.PurchaseWorkqueue.Apply();
					newWine.AssemblyWorkqueue.Apply();
					newWine.RackItemWorkqueue.Apply();
				}
				else
				{					
					// Arguments go imported-first, so inside Merge 'wine' is the imported record
					// and 'newWine' the stored match.
					this.Merge(newWine, wine);
					wine.Save();
					wine.PurchaseWorkqueue.Apply();
					wine.AssemblyWorkqueue.Apply();
					wine.RackItemWorkqueue.Apply();
				}
				// The row itself is the sender of ProgressChanged.
				this.OnProgressChanged(row);
			}
			
			this.OnEndProcess();
		}

		/// <summary>
		/// Copies only the first purchase and the first rack item from the first argument's
		/// workqueues into the second's as the Default entry; assembly items are not copied.
		/// </summary>
		protected virtual void Merge(Wine wine, Wine newWine)
		{
			if(wine.PurchaseWorkqueue.Count > 0)
			{
				newWine.PurchaseWorkqueue.Set(WorkqueueItemType.Default, wine.PurchaseWorkqueue[0].Item);
			}
			if(wine.RackItemWorkqueue.Count > 0)
			{
				newWine.RackItemWorkqueue.Set(WorkqueueItemType.Default, wine.RackItemWorkqueue[0].Item);
			}
		}

		/// <summary>
		/// Linear scan for the first stored wine with equal Year and WineColor, equal Reference
		/// after trimming, and Appellation name and Name equal after trimming and lowercasing;
		/// returns null when none matches.
		/// </summary>
		protected virtual Wine GetWine(Wine wine)
		{
			ObjectCollection wines = this.Cellar.GetCollection((ushort)ObjectType.Wine);
			for(int i = 0; i < wines.Count; i++)
			{
				Wine oldWine = (Wine)wines[i];
				if(	
					oldWine.Year == wine.Year && 
					oldWine.WineColor == wine.WineColor &&
					oldWine.Reference.Trim() == wine.Reference.Trim() && 
					oldWine.Appellation.Name.Trim().ToLower() == wine.Appellation.Name.Trim().ToLower() && 
					oldWine.Name.Trim().ToLower() == wine.Name.Trim().ToLower())
				{
					return oldWine;
				}
			}
			return null;
		}

		private EventHandler progressChanged;
		public event EventHandler ProgressChanged 
		{
			// Add and remove are synchronized on the instance.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				progressChanged = (EventHandler)Delegate.Combine(progressChanged, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove 
			{
				progressChanged = (EventHandler)Delegate.Remove(progressChanged, value);
			}
		}

		protected internal void OnProgressChanged(IRow sender)
		{
			if(progressChanged != null)
			{
				progressChanged(sender, EventArgs.Empty);
			}
		}

		private EventHandler beginProcess;
		public event EventHandler BeginProcess 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				beginProcess = (EventHandler)Delegate.Combine(beginProcess, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove 
			{
				beginProcess = (EventHandler)Delegate.Remove(beginProcess, value);
			}
		}

		protected virtual void OnBeginProcess()
		{
			if(beginProcess != null)
			{
				beginProcess(this, EventArgs.Empty);
			}
		}

		private EventHandler endProcess;
		public event EventHandler EndProcess 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
			{
				endProcess = (EventHandler)Delegate.Combine(endProcess, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove 
			{
				endProcess = (EventHandler)Delegate.Remove(endProcess, value);
			}
		}
		
		protected virtual void OnEndProcess()
		{
			if(endProcess != null)
			{
				endProcess(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Whether the document is open.
		/// </summary>
		protected bool IsOpen
		{
			get
			{
				return this.isOpen;
			}
			set
			{
				this.isOpen = value;
			}
		}

		/// <summary>
		/// Set together with IsOpen by the subclass Open methods; when true, their GetColumnNames
		/// throws.
		/// </summary>
		protected bool ParseError
		{
			get
			{
				return this.parseError;
			}
			set
			{
				this.parseError = value;
			}
		}
	}
}
