
/*
 * Immutable pair of a record code and a length, each a 16-bit unsigned value set once by the
 * constructor.
 */
namespace MibeTo.Framework.Core
{
    public struct RecordHeader
    {
        private ushort m_code;
        private ushort m_length;

        public RecordHeader(ushort code, ushort length)
        {
            m_code = code;
            m_length = length;
        }

        public ushort Code
        {
            get { return m_code; }
        }

        public ushort Length
        {
            get { return m_length; }
        }
    }
}
