namespace MibeTo.Application
{
    /// <summary>
    /// A proxy class used when working with no handling objects.
    /// </summary>
    public class EmptyMap
    {
        private string name;

        /// <summary>
        /// Sets the name of the proxy object.
        /// </summary>
        /// <param name="name">The name</param>
        internal EmptyMap(string name)
        {
            // Unlike the other placeholders, the display text comes from the caller and may be
            // null.
            this.name = name;
        }

        /// <summary>
        /// The name
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The UID (always "0000")
        /// </summary>
        public string SystemUID
        {
            // Shares the "0000" UID with the other placeholder classes, so a UID check cannot tell
            // them apart.
            get { return "0000"; }
        }
    }
}
