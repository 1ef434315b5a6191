/*
 * Holds one surface interval table from the XML import as three lists (columns, rows and entries)
 * and writes them under a table id. importSurfaceInterval fills the lists in that order from the
 * columns, rows and entries elements, and saveTable inserts them in the same order. Columns and
 * rows go in through a parameterised command on the shared connection, and entries go in through
 * SQL text. Each save step logs and rethrows, so DiveTable.saveTable can delete the partial set.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml;                                         
using System.Data.SqlServerCe;

namespace Selmerix.DiveTables.PocketPC
{
	/// <summary>
	/// Summary description for SurfaceIntervalTable.
	/// </summary>
	/// 
	public class SurfaceIntervalTable
	{
		/// <summary>
		/// Filled by import and read by save. The lists are created empty in the constructor, so
		/// saving without an import inserts nothing.
		/// </summary>
		private ArrayList SurfaceIntervalList;
		private ArrayList SurfaceIntervalRowList;
		private ArrayList SurfaceIntervalColumnList;

		// 
		// Constructor
		//
		public SurfaceIntervalTable()
        {
			SurfaceIntervalList = new ArrayList();
			SurfaceIntervalRowList = new ArrayList();
			SurfaceIntervalColumnList = new ArrayList();
		}

		public void importSurfaceInterval(XmlNode xmlTableNode) 
		{						
			importColumns(xmlTableNode);
			importRows(xmlTableNode);
			importItems(xmlTableNode);
		}

		private void importColumns(XmlNode xmlTableNode)
		{
			SurfaceIntervalColumn siColumn;
			// A missing columns element throws here. Child nodes not named column, such as
			// whitespace or comments, are skipped, and each column needs pos and value children.
			XmlNode xmlNode = xmlTableNode["columns"];
			XmlNodeList xmlColumnListNode = xmlNode.ChildNodes;

			XmlNode xmlColumnElementNode;
			foreach (XmlNode xmlColumnNode in xmlColumnListNode)
			{
				if (xmlColumnNode.Name == "column")
				{
					siColumn = new SurfaceIntervalColumn();
					xmlColumnElementNode = xmlColumnNode["pos"];
					siColumn.Pos = xmlColumnElementNode.InnerText;
					xmlColumnElementNode = xmlColumnNode["value"];
					siColumn.Value = xmlColumnElementNode.InnerText;
					SurfaceIntervalColumnList.Add(siColumn);
				}
			}
		}

		private void importRows(XmlNode xmlTableNode)
		{
			SurfaceIntervalRow siRow;
			XmlNode xmlNode = xmlTableNode["rows"];
			XmlNodeList xmlRowListNode = xmlNode.ChildNodes;

			XmlNode xmlRowElementNode;
			foreach (XmlNode xmlRowNode in xmlRowListNode)
			{
				if (xmlRowNode.Name == "row")
				{
					siRow = new SurfaceIntervalRow();
					xmlRowElementNode = xmlRowNode["pos"];
					siRow.Pos = xmlRowElementNode.InnerText;
					xmlRowElementNode = xmlRowNode["value"];
					siRow.Value = xmlRowElementNode.InnerText;
					SurfaceIntervalRowList.Add(siRow);
				}
			}
		}

		/// <summary>
		/// Every entry needs all eight child elements. Row, column and the four time parts must
		/// parse as integers, or int.Parse throws FormatException and the import stops.
		/// </summary>
		private void importItems(XmlNode xmlTableNode)
		{
			SurfaceIntervalItem siItem;
			XmlNode xmlNode = xmlTableNode["entries"];
			XmlNodeList xmlItemListNode = xmlNode.ChildNodes;

			XmlNode xmlItemElementNode;
			foreach (XmlNode xmlItemNode in xmlItemListNode)
			{
				if (xmlItemNode.Name == "entry")
				{
					siItem = new SurfaceIntervalItem();
					xmlItemElementNode = xmlItemNode["row"];
					siItem.Row = int.Parse(xmlItemElementNode.InnerText);
					xmlItemElementNode = xmlItemNode["column"];
					siItem.Column = int.Parse(xmlItemElementNode.InnerText);
					xmlItemElementNode = xmlItemNode["start_pg"];
					siItem.StartPressureGroup = xmlItemElementNode.InnerText;
					xmlItemElementNode = xmlItemNode["end_pg"];
					siItem.EndPressureGroup = xmlItemElementNode.InnerText;
					xmlItemElementNode = xmlItemNode["s_time_hrs"];
					siItem.StartHours = int.Parse(xmlItemElementNode.InnerText);
					xmlItemElementNode = xmlItemNode["s_time_mins"];
					siItem.StartMinutes = int.Parse(xmlItemElementNode.InnerText);
					xmlItemElementNode = xmlItemNode["e_time_hrs"];
					siItem.EndHours = int.Parse(xmlItemElementNode.InnerText);
					xmlItemElementNode = xmlItemNode["e_time_mins"];
					siItem.EndMinutes = int.Parse(xmlItemElementNode.InnerText);
					SurfaceIntervalList.Add(siItem);
				}
			}
		}

		/// <summary>
		/// The first failing step throws out, so the later steps are skipped.
		/// </summary>
		public void saveTable(int tableId)
		{
			SaveColumns(tableId);
			SaveRows(tableId);
			SaveItems(tableId);
		}

		private void SaveColumns(int tableId)
		{
				try
				{
					foreach (SurfaceIntervalColumn siColumn in SurfaceIntervalColumnList)
					{
						string strSQL =  "INSERT INTO SIColumn_tab VALUES(@tableId, @pos, @value)";
						RunPositionInsert(strSQL, tableId, siColumn.Pos, siColumn.Value);
					}
				}
				catch(System.Exception e)
				{
					Console.WriteLine("Error: {0}", e.ToString());
					// Rethrowing after logging lets DiveTable.saveTable catch the failure and
					// delete the partial set.
					throw;
				}
		}

		private void SaveRows(int tableId)
		{
				try
				{
					foreach (SurfaceIntervalRow siRow in SurfaceIntervalRowList)
					{						
						string strSQL =  "INSERT INTO siRow_tab VALUES(@tableId, @pos, @value)";
						RunPositionInsert(strSQL, tableId, siRow.Pos, siRow.Value);
					}
				}
				catch(System.Exception e)
				{
					Console.WriteLine("Error: {0}", e.ToString());
					throw;
				}
		}

		/// <summary>
		/// Builds a fresh command per row on the shared connection, which getLogConnection opens if
		/// needed. A null value is sent as an empty string, while pos is passed unchanged.
		/// </summary>
		private static void RunPositionInsert(string strSQL, int tableId, string pos, string value)
		{
			SqlCeCommand oCmd = PPCTableConnection.getLogConnection().CreateCommand();
			oCmd.CommandText = strSQL;
			oCmd.Parameters.Add(new SqlCeParameter("@tableId", tableId));
			oCmd.Parameters.Add(new SqlCeParameter("@pos", pos));
			oCmd.Parameters.Add(new SqlCeParameter("@value", value == null ? "" : value));
			oCmd.ExecuteNonQuery();
		}

		private void SaveItems(int tableId)
		{
				try
				{
					foreach (SurfaceIntervalItem siItem in SurfaceIntervalList)
					{                                  
						// Pressure groups are quoted and escaped by SQLFix, and integers are
						// written in directly. For row 2, column 3, groups A and B, and times 0,
						// 10, 1 and 30 under id 7, this gives INSERT INTO SI_tab VALUES(7, 2, 3,
						// 'A', 'B', 0, 10, 1, 30).
						string strSQL =  "INSERT INTO SI_tab VALUES(" + tableId;
						strSQL += ", " + siItem.Row;
						strSQL += ", " + siItem.Column;
						strSQL += ", '" + Connection.SQLFix(siItem.StartPressureGroup);
						strSQL += "', '" + Connection.SQLFix(siItem.EndPressureGroup);
						strSQL += "', " + siItem.StartHours;
						strSQL += ", " + siItem.StartMinutes;
						strSQL += ", " + siItem.EndHours;
						strSQL += ", " + siItem.EndMinutes + ")";
						PPCTableConnection.RunStatement(strSQL);
					}
				}
				catch(System.Exception e)
				{
					Console.WriteLine("Error: {0}", e.ToString());
					throw;
				}
		}
	}
}
