/*
 * Builds an empty domain object for a given ObjectType and binds it to the cellar it belongs to
 * before returning it. Ordinary kinds are constructed here directly, each followed by SetCellar
 * with the cellar passed in. Racks, rack items, trackers and headers are refused with an exception
 * instead.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Framework.Factory
{
	/// <summary>
	/// Description résumée de ObjectCreator.
	/// </summary>
	internal class ObjectCreator
	{
        /// <summary>
        /// Cette classe sert à créer les objets à partir d'un type
        /// </summary>
        /// <param name="type">Le type de l'objet</param>
        /// <param name="c">La cave qui contient cet objet</param>
        /// <returns>L'objet instancié</returns>
        public static BaseObject CreateItem(ObjectType type, Cellar c)
		{
			// Every case either assigns obj or throws, so the method never returns null.
			BaseObject obj = null;

			switch(type)
			{
				case ObjectType.Wine:
				{
					// Each object is bound to c before it leaves this method, and every kind built
					// below repeats these same two steps.
					obj = new Wine();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Header:
				{
                    // Header is refused with a NotSupportedException that carries no message.
                    throw new NotSupportedException();
				}
				// Racks and their items are refused, and the exception text points callers to
				// RackBuilder, as it points them to TrackerBuilder for trackers further down.
				case ObjectType.Rack:
				{
                    throw new NotSupportedException("Impossible de créer un objet Rack, utilisez la classe RackBuilder.");
				}
				case ObjectType.RackItem:
				{
                    throw new NotSupportedException("Impossible de créer un objet RackItem, utilisez la classe RackBuilder.");
				}
				case ObjectType.Owner:
				{
					obj = new Owner();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Provider:
				{
					obj = new Provider();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Country:
				{
					obj = new Country();
                    obj.SetCellar(c);
					break;
				}
                case ObjectType.Map:
                {
                    obj = new Map();
                    obj.SetCellar(c);
                    break;
                }
				case ObjectType.Name:
				{
                    obj = new Name();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Category:
				{
					obj = new Category();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Area:
				{
					obj = new Area();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.BottleType:
				{
					obj = new BottleType();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Classification:
				{
					obj = new Classification();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.TypeOfWine:
				{
					obj = new TypeOfWine();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Note:
				{
					obj = new Note();
                    obj.SetCellar(c);
					break;
				}
				case ObjectType.Image:
				{
					obj = new Image();
                    obj.SetCellar(c);
					break;
				}
                case ObjectType.PurchaseSales:
                {
                    obj = new PurchaseSales();
                    obj.SetCellar(c);
                    break;
                }
                case ObjectType.Assembly:
                {
                    obj = new Assembly();
                    obj.SetCellar(c);
                    break;
                }
                case ObjectType.Tracker:
                {
                    throw new NotSupportedException("Impossible de créer un objet Tracker, utilisez la classe TrackerBuilder.");
                }
			    // Any ObjectType value without its own case ends up here and throws
			    // NotImplementedException, so a new object kind needs a case above.
			    default:
				{
                    throw new NotImplementedException();
				}
			}

			// Reached only through the break of a constructing case, so obj is a new instance
			// bound to c.
			return obj;
		}
	}
}
