/*
 * Loads one dive table set from an XML file and stores it under a new table id. import reads the
 * root element. importDetails then fills the header fields, the technical mix when the type is
 * technical, and one sub-table per recognised table element, raising that sub-table's flag.
 * saveTable must follow import: it takes max(tableId)+1, inserts the header and technical rows,
 * then saves each flagged sub-table. If a step throws, DeleteTable clears the rows carrying that
 * id.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.SqlServerCe; 
using System.Windows.Forms; 


namespace Selmerix.DiveTables.PocketPC
{
    /// <summary>
    /// Summary description for DiveTable.
    /// </summary>
    public class DiveTable
    {
		private string m_name;
		private string m_unit;
		private string m_version;
		private string m_type;
		private bool m_noDeco;
		private bool m_si;
		private bool m_repetitive;
		private bool m_deco;

		private Technical			m_technical;

		private NoDecoTable			m_noDecoTable;
		private SurfaceIntervalTable m_SurfaceIntervalTable; 
		private RepetitiveDiveTable m_RepetitiveDiveTable;
		private DecoTable			m_DecoTable;

		public DiveTable()
        {
		}

		/// <summary>
		/// All the deletes share one try block, so the first failing statement skips the rest. The
		/// error is only logged.
		/// </summary>
		public static void DeleteTable(int tableId)
		{
			try
			{
				string strSQL = "DELETE FROM DiveTables_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM Technical_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);

				strSQL = "DELETE FROM Technical_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM noDecoColumn_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM noDecoRow_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM noDeco_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);

				strSQL = "DELETE FROM RDColumn_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM RDRow_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM RD_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);

				strSQL = "DELETE FROM SIColumn_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM SIRow_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM SI_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);

				strSQL = "DELETE FROM decoColumn_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM decoDepth_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM decoRow_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);
				strSQL = "DELETE FROM deco_tab WHERE tableId=" + tableId;
				PPCTableConnection.RunStatement(strSQL);

			}
            catch (System.Exception e)
			{
				System.Console.WriteLine("Error: {0}", e.ToString());
			}
		}

		/// <summary>
		/// Always returns true. A file that fails to load, or that lacks the elements importDetails
		/// expects, surfaces as an exception from Load or importDetails.
		/// </summary>
		public bool import(string filename)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(filename);
			XmlNode xmlTableSetNode = xmlDoc["dive_table_set"];
			importDetails(xmlTableSetNode);
			return true;

		}

		public string Name 
		{
			get
			{
				return m_name;
			}
		}

		public string Unit 
		{
			get
			{
				return m_unit;
			}
		}

		/// <summary>
		/// The id is fetched before the try so that the catch can delete by it. The header insert
		/// runs first. A sub-table is saved only when importDetails set its flag, and setting the
		/// flag also means its object was created.
		/// </summary>
		public bool saveTable()
		{
			int tableId = getNextTableId();

			try
			{
				string strSQL;
				strSQL  = "INSERT INTO DiveTables_tab VALUES("  + tableId;
				strSQL += ", '" + Connection.SQLFix(m_name);
				strSQL += "', '" + Connection.SQLFix(m_unit);
				strSQL += "', '" + Connection.SQLFix(m_version);
				strSQL += "', '" + Connection.SQLFix(m_type); 
				strSQL += "', " + PPCTableConnection.Bool2Int(m_noDeco);
				strSQL += ", " + PPCTableConnection.Bool2Int(m_si);
				strSQL += ", " + PPCTableConnection.Bool2Int(m_repetitive);
				strSQL += ", " + PPCTableConnection.Bool2Int(m_deco) + ")";
				PPCTableConnection.RunStatement(strSQL);

				// m_technical is created only for this same type value, so the two checks keep it
				// non-null here.
				if (m_type == "technical")
				{
					strSQL = "INSERT INTO Technical_tab VALUES(" + tableId;
					strSQL += ", '" + Connection.SQLFix(m_technical.Type);
					strSQL += "', '" + Connection.SQLFix(m_technical.MixO2);
					strSQL += "', '" + Connection.SQLFix(m_technical.MixN2);
					strSQL += "', '" + Connection.SQLFix(m_technical.MixHe) + "')";
					PPCTableConnection.RunStatement(strSQL);
				}

				if (m_noDeco)
				{
					m_noDecoTable.saveTable(tableId);
				}

				if (m_si)
				{
					m_SurfaceIntervalTable.saveTable(tableId);
				}
				if (m_repetitive)
				{
					m_RepetitiveDiveTable.saveTable(tableId);
				}
				if (m_deco)
				{
					m_DecoTable.saveTable(tableId);
				}
			} 
            catch(System.Exception e) 
			{
				System.Console.WriteLine("Error: {0}", e.ToString());
				// Nothing of a table set that failed is kept.
				DeleteTable(tableId);
				return false;
			}
			return true;
		}


		/// <summary>
		/// max(tableId) on an empty table is null, which getInt turns into 0, so the first set gets
		/// id 1. With ids 1 and 4 stored, the next id is 5. If RunQuery fails it returns null and
		/// Read throws. The fallback below then returns one more than whatever id held.
		/// </summary>
		private int getNextTableId()
		{
			int id = 0;
			try
			{
				string query;

				query = "SELECT max(tableId) from DiveTables_tab";
				SqlCeDataReader oDr = PPCTableConnection.RunQuery(query);
				oDr.Read();
				id = PPCTableConnection.getInt(oDr, 0);
				oDr.Close();

				id = id + 1;
				return id;
			} 
            catch(System.Exception e) 
			{
				System.Console.WriteLine("Error: {0}",e.ToString());
			}
			id = id + 1;
			return id;
		}


		/// <summary>
		/// The type, mix, oxygen and nitrogen elements are required, and a missing one throws
		/// NullReferenceException. The helium element is optional; when it is missing, MixHe is
		/// left as it was.
		/// </summary>
		private void loadTechnical(XmlNode xmlTechnicalNode)
		{
			XmlNode xmlTableNode = xmlTechnicalNode["type"];
			m_technical.Type = xmlTableNode.InnerText;

			XmlNode xmlMixNode = xmlTechnicalNode["mix"];
			xmlTableNode = xmlMixNode["oxygen"];
			m_technical.MixO2 = xmlTableNode.InnerText;
			xmlTableNode = xmlMixNode["nitrogen"];
			m_technical.MixN2 = xmlTableNode.InnerText;
			xmlTableNode = xmlMixNode["helium"];
			if (xmlTableNode != null)
				m_technical.MixHe = xmlTableNode.InnerText;
		}

		/// <summary>
		/// Resets the flags and header strings first, so a reused DiveTable never saves sub-tables
		/// from an earlier import. The name, type, unit and version elements are required.
		/// </summary>
		private void importDetails(XmlNode xmlTableSetNode)
		{
			m_noDeco = false;
			m_si = false;
			m_repetitive = false;
			m_deco  = false;
			m_name = "";
			m_unit = "";
			m_version = "";
			m_type = "";

			XmlNode xmlTableNode = xmlTableSetNode["name"];
			m_name = xmlTableNode.InnerText;
			xmlTableNode = null;

			xmlTableNode = xmlTableSetNode["type"];
			m_type = xmlTableNode.InnerText;
			xmlTableNode = null;

			xmlTableNode = xmlTableSetNode["unit"];
			m_unit = xmlTableNode.InnerText;
			xmlTableNode = null;

			xmlTableNode = xmlTableSetNode["version"];
			m_version = xmlTableNode.InnerText;
			xmlTableNode = null;

			if (m_type == "technical")
			{
				m_technical = new Technical();
				XmlNode xmlTechnicalNode = xmlTableSetNode["technical"];
				loadTechnical(xmlTechnicalNode);
			}

			XmlNodeList xmlTableNodeList = xmlTableSetNode.ChildNodes;
			XmlNode xmlNodeName = null;
			// Only direct children named table count. Their name text picks the sub-table: unknown
			// names are ignored, and a repeated name replaces the earlier object. A table element
			// without a name child throws.
			foreach (XmlNode tableNode in xmlTableNodeList)
			{
				if (tableNode.Name == "table")
				{
					xmlNodeName = tableNode["name"];
					switch (xmlNodeName.InnerText)
					{
						case "No decompression limits":
							m_noDecoTable = new NoDecoTable();
							m_noDecoTable.importNoDeco(tableNode);
							m_noDeco = true;
							break;
						case "Surface Interval Credit Table":
							m_SurfaceIntervalTable = new SurfaceIntervalTable();
							m_SurfaceIntervalTable.importSurfaceInterval(tableNode);
							m_si = true;
							break;
						case "Repetitive Dive Table":
							m_RepetitiveDiveTable = new RepetitiveDiveTable();
							m_RepetitiveDiveTable.importRepetitiveDiveTable(tableNode);
							m_repetitive = true;
							break;
						case "Decompression table":
							m_DecoTable = new DecoTable();
							m_DecoTable.importDecoTable(tableNode);
							m_deco = true;
							break;
					}
				}
			}
			xmlTableNode = null;
			xmlTableNodeList = null;
			xmlNodeName = null;
		}
    }
}
