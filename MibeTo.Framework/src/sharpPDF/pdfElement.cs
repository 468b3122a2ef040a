/*
 * Abstract base for PDF elements that holds a position, an object number and stroke and fill
 * colours, and leaves each subclass to build its text through getText.
 */
using MibeTo.Framework.Interface;
using MibeTo.Framework.sharpPDF.Enumerators;

namespace MibeTo.Framework.sharpPDF
{
	internal abstract class pdfElement : IWritable
	{
		#region Fields
		protected int _coordX;
		protected int _coordY;
		protected int _objectID;
		/// <summary>
		/// Both colours start as the no-colour preset instead of null, so the getters only return
		/// null after a setter stores null.
		/// </summary>
		protected pdfColor _strokeColor = new pdfColor(predefinedColor.csNoColor);
		protected pdfColor _fillColor = new pdfColor(predefinedColor.csNoColor);
		#endregion

		#region Properties
		public pdfColor strokeColor
		{
			get
			{
				return this._strokeColor;
			}
			set
			{
				this._strokeColor = value;
			}
		}

		public pdfColor fillColor
		{
			get
			{
				return this._fillColor;
			}
			set
			{
				this._fillColor = value;
			}
		}

		public int coordX
		{
			get
			{
				return this._coordX;
			}
			set
			{
				this._coordX = value;
			}
		}

		public int coordY
		{
			get
			{
				return this._coordY;
			}
			set
			{
				this._coordY = value;
			}
		}

		public int objectID
		{
			get
			{
				return this._objectID;
			}
			set
			{
				this._objectID = value;
			}
		}		
		#endregion

		#region Methods
		/// <summary>
		/// The base keeps no text of its own; each subclass builds its output here.
		/// </summary>
		public abstract string getText();
		#endregion
	}
}
