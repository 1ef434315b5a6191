/*
 * Holds one repetitive-dive entry. RepetitiveDiveTable parses Row and Column to integers on
 * import, while Depth, PressureGroup and Time stay text, and Depth and Time must parse as numbers
 * when saved.
 */
namespace Selmerix.DiveTables.PocketPC
{
   public class RepetitiveDiveItem
   {
      private int m_row;
      private int m_col;
      private string m_depth;
      private string m_pressure_group;
      private string m_time;

      public RepetitiveDiveItem()
      { }

      public int Row
      {
         get { return m_row; }
         set { m_row = value; }
      }

      public int Column
      {
         get { return m_col; }
         set { m_col = value; }
      }

      public string Depth
      {
         get { return m_depth; }
         set { m_depth = value; }
      }

      public string PressureGroup
      {
         get { return m_pressure_group; }
         set { m_pressure_group = value; }
      }

      public string Time
      {
         get { return m_time; }
         set { m_time = value; }
      }
   }
}
