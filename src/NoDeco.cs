/*
 * Holds one set of values for a table position: integer row and column, a numeric depth, text
 * pressure group and time, and three flags.
 */
namespace Selmerix.DiveTables.PocketPC
{
   public class NoDeco
   {
      private int row;
      private int col;
      private double depth;
      private string pressure_group;
      private string time;
      private bool limit;
      private bool safetyStop;
      private bool none;
 
      /// <summary>
      /// Leaves the numbers at zero, the strings null and all three flags false.
      /// </summary>
      public NoDeco()
      { }

      /// <summary>
      /// Copies all eight arguments in order; safetystop sets SafetyStop and none sets None.
      /// </summary>
      public NoDeco(int row, int col, double depth, string pressure_group, string time, bool limit, bool safetystop, bool none)
      {
	this.row = row;
	this.col = col;
	this.depth = depth;
	this.pressure_group = pressure_group;
	this.time = time;
	this.limit = limit;
	this.safetyStop = safetystop;
	this.none=none;
      }

      public int Row
      {
         get { return row; }
         set { row = value; }
      }

      public int Column
      {
         get { return col; }
         set { col = value; }
      }

      /// <summary>
      /// Depth is a double here, while RepetitiveDiveItem keeps its depth as text.
      /// </summary>
      public double Depth
      {
         get { return depth; }
         set { depth = value; }
      }

      public string PressureGroup
      {
         get { return pressure_group; }
         set { pressure_group = value; }
      }

      public string Time
      {
         get { return time; }
         set { time = value; }
      }

      public bool Limit
      {
         get { return limit; }
         set { limit = value; }
      }

      public bool SafetyStop
      {
         get { return safetyStop; }
         set { safetyStop = value; }
      }

      public bool None
      {
         get { return none; }
         set { none = value; }
      }
   }
}
