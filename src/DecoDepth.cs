/*
 * Holds one part's depth text, which DecoTable also copies onto that part's columns, rows and
 * entries.
 */
namespace Selmerix.DiveTables.PocketPC
{
    public class DecoDepth
    {
        private string m_depth;

        public DecoDepth()
        { }

        public string Depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }
    }
}
