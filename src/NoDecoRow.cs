/*
 * Holds a row's position and value as text. NoDecoTable.importRows fills it, and SaveRows writes
 * it to noDecoRow_tab, where Pos must parse as a number.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for NoDecoRow.
	/// </summary>
	public class NoDecoRow
    {
		private string m_pos;
		private string m_value;

		public NoDecoRow()
        {
		}

		#region Public methods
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
		#endregion
	}
}
