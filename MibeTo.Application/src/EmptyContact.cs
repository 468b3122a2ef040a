namespace MibeTo.Application
{
    /// <summary>
    /// Proxy object used for controls that require an object.
    /// </summary>
    internal class EmptyContact
    {
        /// <summary>
        /// Returns the name of the contact. In this case it is
        /// always "(Vide)"
        /// </summary>
        public string Name
        {
            // Lets a control bound to Name show a placeholder where an object is required.
            get { return "(Vide)"; }
        }

        /// <summary>
        /// Returns the unique Id. Always "0000"
        /// </summary>
        public string SystemUID
        {
            get { return "0000"; }
        }

        /// <summary>
        /// Returns the name
        /// </summary>
        /// <returns>The name</returns>
        public override string ToString()
        {
            // Kept equal to Name so display by ToString matches display by Name.
            return "(Vide)";
        }
    }
}
