/*
 * Holds a position and a value as text, filled by SurfaceIntervalTable.importRows and written by
 * SaveRows through parameters.
 */
namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for SurfaceIntervalRow.
	/// </summary>
	public class SurfaceIntervalRow
	{
		public SurfaceIntervalRow()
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
