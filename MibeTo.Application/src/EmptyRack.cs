namespace MibeTo.Application
{
    /// <summary>
    /// A proxy object used by controls
    /// </summary>
    public class EmptyRack
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        internal EmptyRack()
        {
        }

        /// <summary>
        /// The name of the object.
        /// </summary>
        public string Name
        {
            // The text includes literal double quotes, which appear in the displayed name.
            get { return "\"Nouvel emplacement\""; }
        }

        /// <summary>
        /// The object's Unique Id. (always "0000")
        /// </summary>
        public string SystemUID
        {
            // "0000" marks this as a placeholder rather than a stored rack.
            get { return "0000"; }
        }
    }
}
