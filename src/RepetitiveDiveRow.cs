/*
 * Holds a position and a value as unchecked text, with no behaviour beyond the two properties.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for RepetitiveDiveRow.
	/// </summary>
	public class RepetitiveDiveRow
	{
		public RepetitiveDiveRow()
		{
		}

		private string m_pos;
		private string m_value;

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
