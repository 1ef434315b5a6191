/*
 * Holds one decompression entry as six strings filled by DecoTable.importItems. Depth comes from
 * the enclosing part, and every field must parse as a finite number when DecoTable saves it.
 */
namespace Selmerix.DiveTables.PocketPC
{
   public class DecoItem
   {
      private string m_depth;
      private string m_row;
      private string m_col;
      private string m_time;
      /// <summary>
      /// Filled from the entry's stop element.
      /// </summary>
      private string m_stopdepth;
      private string m_stoptime;

      public DecoItem()
      { }

      public string Depth
      {
         get { return m_depth; }
         set { m_depth = value; }
      }
      public string Row
      {
         get { return m_row; }
         set { m_row = value; }
      }
      public string Column
      {
         get { return m_col; }
         set { m_col = value; }
      }
      public string Time
      {
         get { return m_time; }
         set { m_time = value; }
      }
      public string StopDepth
      {
         get { return m_stopdepth; }
         set { m_stopdepth = value; }
      }
      public string StopTime
      {
         get { return m_stoptime; }
         set { m_stoptime = value; }
      }
   }
}
