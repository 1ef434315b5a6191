/*
 * Holds a position, value, depth and RepetitiveGroup as unchecked text, matching decoRow_tab apart
 * from tableId. The rg column there is NVARCHAR(2), so group text longer than two characters does
 * not fit.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for DecoRow.
	/// </summary>
	public class DecoRow
	{
		public DecoRow()
		{
		}

		private string m_pos;
		private string m_value;
		private string m_depth;
		private string m_rg;

		public string Pos
		{
			get{return m_pos;}
			set{m_pos = value;}
		}

		public string RepetitiveGroup
		{
			get{return m_rg;}
			set{m_rg = value;}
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
