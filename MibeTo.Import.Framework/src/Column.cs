/*
 * Base for the import columns. It holds a display name, a priority and the column's position in
 * the row, and subclasses override Process to write one cell onto a wine and report success.
 */
namespace MibeTo.Import.Framework
{
    public abstract class Column : IColumn
    {
        private string name = null;
        private int priority = 0;
        /// <summary>
        /// Stays -1 until a caller assigns the position; no shown Clone copies it.
        /// </summary>
        private int index = -1;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a negative priority and ArgumentNullException for
        /// a null or empty name.
        /// </summary>
        protected Column(string name, int priority)
            : base()
        {
            if (priority < 0)
            {
                throw new System.ArgumentOutOfRangeException("priority");
            }
            if (name == null || name == string.Empty)
            {
                throw new System.ArgumentNullException("name");
            }
            this.priority = priority;
            this.name = name;
        }

        /// <summary>
        /// The default priority is 1000, while the owner and provider name columns pass 100.
        /// </summary>
        protected Column(string name) : this(name, 1000)
        {
        }

        /// <summary>
        /// The base reports every row as not processed.
        /// </summary>
        public virtual bool Process(MibeTo.Framework.Core.Wine wine, IRow row)
        {
            return false;
        }

        public abstract IColumn Clone();

        public virtual string Name
        {
            get
            {
                return name;
            }
        }

        public virtual int Priority
        {
            get
            {
                return priority;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
