/*
 * Legend entry that tests a wine with Match and supplies a color and text, plus user name, value,
 * index, operator and a validity flag.
 */
using System;
using System.Drawing;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface ILegend
	{
		#region methods..

		bool Match(Wine w);
		
		Color GetColor();

		string GetLegend();

		#endregion

		#region properties..

		/// <summary> Nom defini par l'utilisateur
		/// 
		/// </summary>
		string UserName{get;set;}

		string Value{get;}
	
		int Index{get;set;}

		OperatorType Operator{get;set;}

		bool IsValid{get;}

		#endregion

	}
}
