/*
 * Reads a decompression table from XML into four lists and writes them out as SQL INSERT
 * statements. importDecoTable walks each part element and, through importColumns, importRows and
 * importItems, puts that part's depth text on every column, row and entry; that text is the only
 * thing linking them to the part. saveTable builds one statement per list entry, passing numbers
 * through SqlNumber and text through SqlText, and hands each statement to
 * PPCTableConnection.RunStatement. Lists are only appended to, so a second import adds to the
 * first and a second save inserts everything again.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;

namespace Selmerix.DiveTables.PocketPC
{
   public class DecoTable
   {
      private System.Collections.ArrayList DecoDepthList;
      private System.Collections.ArrayList DecoList;
      private System.Collections.ArrayList DecoRowList;
      private System.Collections.ArrayList DecoColumnList;

      public DecoTable()
      {
         DecoDepthList = new ArrayList();
	 DecoList = new ArrayList();
	 DecoRowList = new ArrayList();
	 DecoColumnList = new ArrayList();
      }

      /// <summary>
      /// Doubles each single quote so the value fits inside the quotes the save methods add, for
      /// example A'B becomes A''B; null stays null, and concatenation then puts nothing between the
      /// quotes.
      /// </summary>
      private static string SqlText(string value)
      {
         return value == null ? null : value.Replace("'", "''");
      }

      /// <summary>
      /// Accepts only text that parses as a finite number in the invariant culture and returns the
      /// original text unchanged, not the parsed value. Float style allows a sign, a decimal point,
      /// an exponent and surrounding spaces, so "4.5" and "1e3" pass while "4,5" throws
      /// FormatException; null throws ArgumentNullException.
      /// </summary>
      private static string SqlNumber(string value)
      {
         double number = Double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
         // The invariant culture parses its NaN and infinity symbols, so they are rejected here
         // explicitly.
         if (Double.IsNaN(number) || Double.IsInfinity(number))
            throw new FormatException();
         return value;
      }

      public void importDecoTable(XmlNode xmlTableNode)
      {

	XmlNodeList parts = xmlTableNode.ChildNodes;

         foreach (XmlNode partNode in parts)
         {
            // Das Kind soll "part" heißen
            if (partNode.Name == "part")
            {
               DecoDepth dDepth = new DecoDepth();
               // The indexer returns the first child element named depth or null, so a part
               // without one ends the import with a NullReferenceException; parts handled before
               // it stay in the lists.
               XmlNode detail  = partNode["depth"];
	       dDepth.Depth = detail.InnerText;

		// The depth is listed before its columns, rows and entries are read, so it stays listed
		// even if one of those imports throws.
		DecoDepthList.Add(dDepth);

		importColumns(partNode, dDepth);
		importRows(partNode, dDepth);
                importItems(partNode, dDepth);
            }
         }
      }

      private void importColumns(XmlNode depthNode, DecoDepth dDepth)
      {
	 // A part without a columns element makes ChildNodes throw a NullReferenceException; the same
	 // holds for a column missing pos or value.
	 XmlNode columnsNode  = depthNode["columns"];

         // Hole alle Kinder von columns
         XmlNodeList columns = columnsNode.ChildNodes;

         foreach (XmlNode columnNode in columns)
         {
            // Das Kind soll "column" heißen
            if (columnNode.Name == "column")
            {
               DecoColumn column = new DecoColumn();
	       // The depth text is the only value from dDepth that the column receives, and it is what
	       // ties the column to its part when saved.
	       column.Depth = dDepth.Depth;
             
	       XmlNode detail  = columnNode["pos"];
               column.Pos = detail.InnerText;
               detail = columnNode["value"];
               column.Value = detail.InnerText;

               DecoColumnList.Add(column);
            }
         }
      }

      private void importRows(XmlNode depthNode, DecoDepth dDepth)
      {
	 XmlNode rowsNode  = depthNode["rows"];

         // Hole alle Kinder von rows
         XmlNodeList rows = rowsNode.ChildNodes;

         foreach (XmlNode rowNode in rows)
         {
            // Das Kind soll "row" heißen
            if (rowNode.Name == "row")
            {
               DecoRow row = new DecoRow();
	       row.Depth = dDepth.Depth;
             
	       XmlNode detail  = rowNode["pos"];
               row.Pos = detail.InnerText;
               detail = rowNode["value"];
               row.Value = detail.InnerText;
	       // Only rows read an rg element, stored as RepetitiveGroup; it is required just like pos
	       // and value.
	       detail = rowNode["rg"];
               row.RepetitiveGroup = detail.InnerText;
             
               DecoRowList.Add(row);
            }
         }
      }

      private void importItems(XmlNode depthNode, DecoDepth dDepth)
      {
	 XmlNode entriesNode  = depthNode["entries"];

         XmlNodeList entries = entriesNode.ChildNodes;

         foreach (XmlNode entryNode in entries)
         {
            if (entryNode.Name == "entry")
            {
               DecoItem dItem = new DecoItem();
	       dItem.Depth = dDepth.Depth;

	       XmlNode detail  = entryNode["row"];
               dItem.Row = detail.InnerText;
               detail = entryNode["column"];
               dItem.Column = detail.InnerText;
               detail = entryNode["time"];
               dItem.Time = detail.InnerText;
               // All six values taken here must later pass SqlNumber, so non-numeric text fails at
               // save time, not during import.
               detail = entryNode["stop"];
               dItem.StopDepth = detail.InnerText;
	       detail = entryNode["stoptime"];
               dItem.StopTime = detail.InnerText;
 
               DecoList.Add(dItem);
            }
         }
      }

      /// <summary>
      /// Depths are saved last. A failing step passes its error on, so the steps after it are not
      /// run.
      /// </summary>
      public void saveTable(int tableId)
      {
         // Inserts made before a failure are not undone here, so calling again with the same
         // tableId repeats them.
         this.SaveColumns(tableId);
         this.SaveRows(tableId);
         this.SaveItems(tableId);
	 this.SaveDepths(tableId);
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
            foreach (DecoColumn column in DecoColumnList)
            {
              // Fields go in the order tableId, depth, pos, value, with only value quoted; with
              // tableId 5, depth "9", pos "2" and value "30" this gives VALUES(5, 9, 2, '30').
              sql = "INSERT INTO decoColumn_tab VALUES(" + tableId + ", " + SqlNumber(column.Depth) 
                        + ", " + SqlNumber(column.Pos) + ", '" + SqlText(column.Value) + "')";       

              PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
            // The full exception text is written first, then throw rethrows the same exception
            // with its stack trace.
            Console.WriteLine("Error: {0}", e.ToString());
            throw;
         }
      }

      private void SaveRows(int tableId)
      {
         try
         {
            string sql;
            foreach (DecoRow row in DecoRowList)
            {
              sql = "INSERT INTO decoRow_tab VALUES(" + tableId + ", " + SqlNumber(row.Depth) 
                        + ", " + SqlNumber(row.Pos) + ", '" + SqlText(row.Value) +"', '"+SqlText(row.RepetitiveGroup)+"')";       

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
            foreach (DecoItem item in DecoList)
            {
              sql = "INSERT INTO deco_tab VALUES(" + tableId + ", " + SqlNumber(item.Depth) 
                     + ", " + SqlNumber(item.Row) + ", " + SqlNumber(item.Column) + ", " + SqlNumber(item.Time) + ", " 
                     + SqlNumber(item.StopDepth) + ", " + SqlNumber(item.StopTime) + ")";

              PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
            Console.WriteLine("Error: {0}", e.ToString());
            throw;
         }
      }

      private void SaveDepths(int tableId)
      {
         try
         {
	    string sql;
            foreach (DecoDepth depth in DecoDepthList)
            {
		sql = "INSERT INTO decoDepth_tab VALUES(" + tableId + ", " + SqlNumber(depth.Depth) + ")";
                PPCTableConnection.RunStatement(sql);
            }
         }
         catch (Exception e)
         {
            Console.WriteLine("Error: {0}", e.ToString());
            throw;
         }
      }

   }
}
