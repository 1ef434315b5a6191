namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// One cell of the surface interval credit table: the start and end pressure groups and the
	/// surface interval from start time to end time.
	/// </summary>
	public class SurfaceIntervalItem
	{
		public SurfaceIntervalItem()
		{
		}

		/// <summary>
		/// Takes minutes before hours for both times.
		/// </summary>
		public SurfaceIntervalItem(int row, int col, string startPG, string endPG, int startMinutes, int startHours, int endMinutes, int endHours)
		{
			m_row = row;
			m_col = col;
			m_startPG = startPG;
			m_endPG = endPG;
			m_startMinutes = startMinutes;
			m_startHours = startHours;
			m_endMinutes = endMinutes;
			m_endHours = endHours;
		}

		private int m_row;
		private int m_col;
		private string m_startPG;
		private string m_endPG;
		private int m_startHours;
		private int m_startMinutes;
		private int m_endHours;
		private int m_endMinutes;

		public int Row
		{
			get{return m_row;}
			set{m_row = value;}
		}

		public int Column
		{
			get{return m_col;}
			set{m_col = value;}
		}

		public string StartPressureGroup
		{
			get{return m_startPG;}
			set{m_startPG = value;}
		}

		public string EndPressureGroup
		{
			get{return m_endPG;}
			set{m_endPG = value;}
		}

		public int StartHours
		{
			get{return m_startHours;}
			set{m_startHours = value;}
		}

		public int StartMinutes
		{
			get{return m_startMinutes;}
			set{m_startMinutes = value;}
		}

		public int EndHours
		{
			get{return m_endHours;}
			set{m_endHours = value;}
		}

		public int EndMinutes
		{
			get{return m_endMinutes;}
			set{m_endMinutes = value;}
		}
	}
}
