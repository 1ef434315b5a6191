/*
 * Holds a position, a value and a depth as unchecked text. The fields mirror the decoColumn_tab
 * columns apart from tableId.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for DecoColumn.
	/// </summary>
	public class DecoColumn
	{
		public DecoColumn()
		{
		}

		private string m_pos;
		private string m_value;
		private string m_depth;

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

		public string Depth
		{
			get{return m_depth;}
			set{m_depth = value;}
		}
	}
}
