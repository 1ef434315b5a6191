using System;
using System.Xml;
using System.Collections;
using System.Globalization;

namespace Selmerix.DiveTables.PocketPC
{
   /// <summary>
   /// Holds one no-decompression table read from XML until saveTable writes it. Each import
   /// appends, so importing twice saves every entry twice.
   /// </summary>
   public class NoDecoTable
   {
      /// <summary>
      /// All three lists keep import order, which is also insert order: columns, then rows, then
      /// entries.
      /// </summary>
      private System.Collections.ArrayList noDecoList;
      private System.Collections.ArrayList noDecoRows;
      private System.Collections.ArrayList noDecoColumns;

      public NoDecoTable()
      {
         noDecoList = new ArrayList();
	 noDecoRows = new ArrayList();
	 noDecoColumns = new ArrayList();
      }

      /// <summary>
      /// Doubles each single quote so the value stays one SQL string literal: O'Neil becomes
      /// O''Neil. Null concatenates as empty, giving empty quotes.
      /// </summary>
      private static string SqlText(string value)
      {
         return value == null ? null : value.Replace("'", "''");
      }

      /// <summary>
      /// This only validates; the original text is inserted unchanged. With the invariant culture
      /// "12.5" passes, while "12,5" and null throw. "NaN" and "Infinity" parse as doubles, so they
      /// are refused here.
      /// </summary>
      private static string SqlNumber(string value)
      {
         double number = Double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
         if (Double.IsNaN(number) || Double.IsInfinity(number))
            throw new FormatException();
         return value;
      }

      /// <summary>
      /// Each step logs its own errors and passes them on, so a failure among the columns stops
      /// rows and items from being saved.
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
            foreach (NoDecoColumn noDecoColumn in noDecoColumns)
            {
              // Pos goes in unquoted after the number check, while Value is quoted. A null Value
              // becomes an empty literal.
              sql = "INSERT INTO noDecoColumn_tab VALUES(" + tableId + ", " + SqlNumber(noDecoColumn.Pos) + ", '" + SqlText(noDecoColumn.Value) + "')";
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
            foreach (NoDecoRow noDecoRow in noDecoRows)
            {
              // Row values go into a five-character text column.
              sql = "INSERT INTO noDecoRow_tab VALUES(" + tableId + ", " + SqlNumber(noDecoRow.Pos) + ", '" + SqlText(noDecoRow.Value) + "')";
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
            // Row and Column are integers and the flags are Bool2Int literals, so only the two
            // text fields need quoting.
            foreach (NoDeco noDeco in noDecoList)
            {


                // Pressure group and time are quoted text here. Depth is a double and goes in
                // through its invariant string form, so its decimal separator is always '.'.
                sql = "INSERT INTO noDeco_tab VALUES(" 
			+ tableId + ", " 
			+ noDeco.Row + ", " 
			+ noDeco.Column + ", " 
			+ noDeco.Depth.ToString(CultureInfo.InvariantCulture) + ", '"
                        + SqlText(noDeco.PressureGroup) + "', '" 
			+ SqlText(noDeco.Time) + "', " 
			+ PPCTableConnection.Bool2Int(noDeco.Limit) + ", "
			+ PPCTableConnection.Bool2Int(noDeco.SafetyStop)  + ", "
			+ PPCTableConnection.Bool2Int(noDeco.None) + ")";

                PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
              Console.WriteLine("Error: {0}", e.ToString());
              throw;
         }
      }

      /// <summary>
      /// Nothing is caught here. A missing element or a bad number stops the import, and entries
      /// read before it stay in the lists.
      /// </summary>
      public void importNoDeco(XmlNode xmlTableNode)
      {
	 // Columns, rows and entries are read in that order, and a failure in one leaves the later
	 // lists unchanged.
	 importColumns(xmlTableNode);
	 importRows(xmlTableNode);
         importItems(xmlTableNode);
      }

      public void importColumns(XmlNode xmlTableNode)
      {
	 // A missing columns element gives null here, and ChildNodes then throws a
	 // NullReferenceException.
	 XmlNode columnsNode  = xmlTableNode["columns"];

	 // Hole alle Kinder von columns
         XmlNodeList columns = columnsNode.ChildNodes;

         // Comment nodes and other elements are passed over by the name check.
         foreach (XmlNode columnNode in columns)
         {
            // Das Kind soll "column" heißen
            if (columnNode.Name == "column")
            {
               NoDecoColumn column = new NoDecoColumn();
               // Both pos and value are required; a missing one throws.
               XmlNode detail  = columnNode["pos"];
	       column.Pos = detail.InnerText;
               detail = columnNode["value"];
               column.Value = detail.InnerText;
 
               noDecoColumns.Add(column);
            }
         }
      }

      /// <summary>
      /// The same rules apply as in importColumns: rows must exist, and each row needs pos and
      /// value.
      /// </summary>
      public void importRows(XmlNode xmlTableNode)
      {
	 XmlNode rowsNode  = xmlTableNode["rows"];

	 // Hole alle Kinder von rows
         XmlNodeList rows = rowsNode.ChildNodes;

         foreach (XmlNode rowNode in rows)
         {
            // Das Kind soll "row" heißen
            if (rowNode.Name == "row")
            {
               NoDecoRow row = new NoDecoRow();
               XmlNode detail  = rowNode["pos"];
	       row.Pos = detail.InnerText;
               detail = rowNode["value"];
               row.Value = detail.InnerText;
 
               noDecoRows.Add(row);
            }
         }
      }

      /// <summary>
      /// Every entry needs all nine children. A missing one throws before the entry is added, so no
      /// half-read entry is kept.
      /// </summary>
      public void importItems(XmlNode xmlTableNode)
      {
	 XmlNode entriesNode  = xmlTableNode["entries"];

	 // Hole alle Kinder von entries
         XmlNodeList entries = entriesNode.ChildNodes;

         foreach (XmlNode entryNode in entries)
         {
            // Das Kind soll "entry" heißen
            if (entryNode.Name == "entry")
            {
               NoDeco noDeco = new NoDeco();
               XmlNode detail  = entryNode["row"];
	       // Row and column must be integers, and depth a number such as "12.5". The flags
	       // take "true" or "false" in any case; "1" throws.
	       noDeco.Row = Int32.Parse(detail.InnerText);
               detail = entryNode["column"];
               noDeco.Column = Int32.Parse(detail.InnerText);
               detail = entryNode["depth"];
               noDeco.Depth = Double.Parse(detail.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture);
               detail = entryNode["pressure_group"];
               // pressure_group is kept as text for a five-character column. time also stays text
               // and is never parsed.
               noDeco.PressureGroup = detail.InnerText;
               detail = entryNode["time"];
               noDeco.Time = detail.InnerText;
	       detail = entryNode["limit"];
               noDeco.Limit = Boolean.Parse(detail.InnerText);
	       detail = entryNode["safety_stop"];
               noDeco.SafetyStop = Boolean.Parse(detail.InnerText);
	       detail = entryNode["none"];
               noDeco.None = Boolean.Parse(detail.InnerText);
                       
               noDecoList.Add(noDeco);
            }
         }
      }


   }
}
