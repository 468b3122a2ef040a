/*
 * Wine type item identified as ObjectType.TypeOfWine, with a shared Empty placeholder instance.
 */
using System.Xml.Serialization;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Represente un type de vin.
    /// </summary>
    public class TypeOfWine : BaseItem
    {
        internal TypeOfWine()
            : base()
        {

        }

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.TypeOfWine;
            }
        }

        internal static TypeOfWine Empty
        {
            get
            {
                // Each access resets the shared instance's uid and its one-space Name, which
                // overwrites any change a caller made to them.
                m_empty.SetSystemUID("0000");
                m_empty.Name = " ";
                return m_empty;
            }
        }

        private static TypeOfWine m_empty = new TypeOfWine();
    }
}
