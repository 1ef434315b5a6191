/*
 * Technical only stores three mix strings, a type string and a timestamp. RepetitiveDiveTable
 * reads the columns, rows and entries elements found directly under a node into three lists, in
 * that order, and saveTable writes them in the same order through PPCTableConnection.RunStatement.
 * Unlike DecoTable, it has no parts or depth key, and entries get Row and Column parsed as
 * integers during import, so bad values there fail the import. Depth and Time stay text and are
 * checked by SqlNumber only on save. The lists are only appended to.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using Selmerix.DiveAssistant.PocketPC;

namespace Selmerix.DiveTables.PocketPC
{
    public class Technical
    {
        private string m_mixO2;
        private string m_mixN2;
        private string m_mixHe;
        private string m_type;
	/// <summary>
	/// Stays DateTime.MinValue until set; nothing in this class updates it when other properties
	/// change.
	/// </summary>
	private DateTime m_LastUpdated;

        public Technical()
        {
        }

        public string MixO2
        {
            get { return m_mixO2; }
            set { m_mixO2 = value; }
        }

        public string MixN2
        {
            get { return m_mixN2; }
            set { m_mixN2 = value; }
        }

        public string MixHe
        {
            get { return m_mixHe; }
            set { m_mixHe = value; }
        }

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public DateTime LastUpdated
        {
             get { return m_LastUpdated; }
             set { m_LastUpdated = value; }
        }
    }

    public class RepetitiveDiveTable
    {
        private System.Collections.ArrayList RepetitiveDiveList;
        private System.Collections.ArrayList RepetitiveDiveRowList;
        private System.Collections.ArrayList RepetitiveDiveColumnList;

        public RepetitiveDiveTable()
        {
            RepetitiveDiveList = new ArrayList();
	    RepetitiveDiveRowList = new ArrayList();
	    RepetitiveDiveColumnList = new ArrayList();
        }

        /// <summary>
        /// Same quoting as in DecoTable: single quotes are doubled, so A'B becomes A''B, and null
        /// stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the original text once it parses as a finite invariant-culture number, for
        /// example "12.5" passes unchanged while "12,5" throws FormatException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            double number = Double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
            if (Double.IsNaN(number) || Double.IsInfinity(number))
                throw new FormatException();
            return value;
        }

        /// <summary>
        /// All three elements must be present; if rows is missing, the columns already read stay in
        /// their list when the NullReferenceException leaves this method.
        /// </summary>
        public void importRepetitiveDiveTable(XmlNode xmlTableNode)
        {
	    importColumns(xmlTableNode);
	    importRows(xmlTableNode);
            importItems(xmlTableNode);
        }

      private void importColumns(XmlNode xmlTableNode)
      {
	 XmlNode columnsNode  = xmlTableNode["columns"];

	 // Hole alle Kinder von columns
         XmlNodeList columns = columnsNode.ChildNodes;

         foreach (XmlNode columnNode in columns)
         {
            // Das Kind soll "column" heißen
            if (columnNode.Name == "column")
            {
               RepetitiveDiveColumn column = new RepetitiveDiveColumn();
               // A column missing pos or value makes InnerText throw a NullReferenceException.
               XmlNode detail  = columnNode["pos"];
	       column.Pos = detail.InnerText;
               detail = columnNode["value"];
               column.Value = detail.InnerText;
 
               RepetitiveDiveColumnList.Add(column);
            }
         }
      }

      private void importRows(XmlNode xmlTableNode)
      {
	 XmlNode rowsNode  = xmlTableNode["rows"];

	 // Hole alle Kinder von rows
         XmlNodeList rows = rowsNode.ChildNodes;

         // Children with other names, including whitespace and comment nodes, are passed over
         // without error.
         foreach (XmlNode rowNode in rows)
         {
            // Das Kind soll "row" heißen
            if (rowNode.Name == "row")
            {
               RepetitiveDiveRow row = new RepetitiveDiveRow();
               XmlNode detail  = rowNode["pos"];
	       row.Pos = detail.InnerText;
               detail = rowNode["value"];
               row.Value = detail.InnerText;
 
               RepetitiveDiveRowList.Add(row);
            }
         }
      }

        private void importItems(XmlNode xmlTableNode)
        {
	   XmlNode entriesNode  = xmlTableNode["entries"];

	   // Hole alle Kinder von entries
           XmlNodeList entries = entriesNode.ChildNodes;

           foreach (XmlNode entryNode in entries)
           {
              // Das Kind soll "entry" heißen
              if (entryNode.Name == "entry")
              {
                 RepetitiveDiveItem item = new RepetitiveDiveItem();
                 XmlNode detail  = entryNode["row"];
	         // Int32.Parse uses the current culture and accepts surrounding spaces and a sign, so
	         // "3" gives 3, while "3.0" throws FormatException and a value beyond Int32 range
	         // throws OverflowException.
	         item.Row = Int32.Parse(detail.InnerText);
                 detail = entryNode["column"];
                 item.Column = Int32.Parse(detail.InnerText);
                 // Depth and pressure_group stay text here; Depth and Time are only checked as
                 // numbers when saved.
                 detail = entryNode["depth"];
                 item.Depth = detail.InnerText;
                 detail = entryNode["pressure_group"];
                 item.PressureGroup = detail.InnerText;
                 detail = entryNode["time"];
                 item.Time = detail.InnerText;
                       
                 RepetitiveDiveList.Add(item);
              }
           }
        }

      /// <summary>
      /// Each step logs its own errors and passes them on, so a failing step stops the ones after
      /// it.
      /// </summary>
      public void saveTable(int tableId)
      {
         this.SaveColumns(tableId);
         this.SaveRows(tableId);
         this.SaveItems(tableId);
      }

      /// <summary>
      /// The first failing insert ends the loop. Its error is written to the console and passed on
      /// to the caller.
      /// </summary>
      private void SaveColumns(int tableId)
      {
         try
         {
            string sql;
            foreach (RepetitiveDiveColumn repDiveColumn in RepetitiveDiveColumnList)
            {
              // Inserts tableId, the position unquoted and the heading value quoted, so pos "1"
              // and value "A" give VALUES(tableId, 1, 'A').
              sql = "INSERT INTO RDColumn_tab VALUES(" + tableId + ", " + SqlNumber(repDiveColumn.Pos) + ", '" + SqlText(repDiveColumn.Value) + "')";
              PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
            Console.WriteLine("Error: {0}", e.ToString());
            throw;
         }
      }

      private void SaveRows(int tableId)
      {
         try
         {
            string sql;
            foreach (RepetitiveDiveRow repDiveRow in RepetitiveDiveRowList)
            {
              // Rows use the same three-field layout as columns, but in their own table.
              sql = "INSERT INTO RDRow_tab VALUES(" + tableId + ", " + SqlNumber(repDiveRow.Pos) + ", '" + SqlText(repDiveRow.Value) + "')";
              PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
            Console.WriteLine("Error: {0}", e.ToString());
            throw;
         }
      }

        private void SaveItems(int tableId)
        {
            try
            {
                string sql;
                foreach (RepetitiveDiveItem item in RepetitiveDiveList)
                {
                    // Row and Column are already integers, so they are concatenated without
                    // SqlNumber; with Row 2, Column 3, Depth "12", group "C" and Time "40" the
                    // statement ends VALUES(tableId, 2, 3, 12, 'C', 40).
                    sql = "INSERT INTO RD_tab VALUES(" + tableId + ", " + item.Row + ", " + item.Column + ", " + SqlNumber(item.Depth) + ", '"
                          + SqlText(item.PressureGroup) + "', " + SqlNumber(item.Time) + ")";
                    PPCTableConnection.RunStatement(sql);
                }
            }
            catch (Exception e)
            {
                // Writes the whole exception before rethrowing it unchanged to saveTable.
                Console.WriteLine("Error: {0}", e.ToString());
                throw;
            }
        }

    }
}
