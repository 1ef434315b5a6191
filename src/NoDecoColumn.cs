/*
 * Holds two strings, Pos and Value, with no checks. Both stay null until set.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for NoDecoColumn.
	/// </summary>
	public class NoDecoColumn
    {
		private string m_pos;
		private string m_value;

		public NoDecoColumn()
        {

		}

		public string Pos
        {
			get{return m_pos;}
			set{m_pos = value;}
		}

		public string Value
        {
			get{return m_value;}
			set{m_value = value;}
		}
	}

}
