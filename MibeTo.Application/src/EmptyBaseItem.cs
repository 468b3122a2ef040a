namespace MibeTo.Application
{
    /// <summary>
    /// Proxy class used for when there isn't a selected
    /// item in a combobox.
    /// </summary>
    internal class EmptyBaseItem
    {
        /// <summary>
        /// Accessor for the name (always "(Vide)")
        /// </summary>
        public string Name
        {
            // Shown as the placeholder entry when a combobox has no real selection.
            get { return "(Vide)"; }
        }

        /// <summary>
        /// Accessor for the UID (always "0000")
        /// </summary>
        public string SystemUID
        {
            get { return "0000"; }
        }

        /// <summary>
        /// Returns the name of the item.
        /// </summary>
        /// <returns>The name</returns>
        public override string ToString()
        {
            // Returns the same text as Name so a control that lists items by ToString shows the
            // placeholder.
            return "(Vide)";
        }
    }
}
