/*
 * Wraps a SQL Server CE database of dive tables. Connection supplies quote escaping and a
 * date-to-text format. PPCTableConnection keeps one static connection, which getLogConnection
 * opens on first use and which RunStatement and RunQuery share. It also has get helpers that turn
 * database nulls into fixed defaults. SetupDatabase creates the file and the empty tables from
 * sConn, so the tableConnection setter must run before it, or the data source is empty.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using OpenNETCF.Win32;


namespace Selmerix.DiveTables.PocketPC
{
  	public class Connection
	{
        public Connection()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, so it's
		/// becomes it''s. A null input becomes an empty string.
		/// </summary>
		public static string SQLFix(string inString)
		{
			//
			// replaces ' with '' so that strings can be entered into sql
			//
			if (inString == null)
				return "";

			return inString.Replace("'", "''");
		}

		/// <summary>
		/// The month is three lowercase letters and nothing is zero padded: Day 5, Month 3, Hour 9,
		/// Minute 7 and Second 3 give 5-mar-YYYY 9:7:3, with YYYY the year.
		/// </summary>
		public static string DateString(DateTime aDate)
		{
			string retVal;
			string month = "";
			switch (aDate.Month)
			{
				case 1:
					month = "jan";
					break;
				case 2:
					month = "feb";
					break;
				case 3:
					month = "mar";
					break;
				case 4:
					month = "apr";
					break;
				case 5:
					month = "may";
					break;
				case 6:
					month = "jun";
					break;
				case 7:
					month = "jul";
					break;
				case 8:
					month = "aug";
					break;
				case 9:
					month = "sep";
					break;
				case 10:
					month = "oct";
					break;
				case 11:
					month = "nov";
					break;
				case 12:
					month = "dec";
					break;
			}

			retVal = aDate.Day + "-" + month + "-" + aDate.Year + " " + aDate.Hour + ":" + aDate.Minute + ":" + aDate.Second;

			return retVal;
		}

	}

	public class PPCTableConnection : Connection
	{
		static string sConn;
		
		public PPCTableConnection()
		{
			
		}
		
		/// <summary>
		/// Every RunStatement and RunQuery call uses this connection. It first points at tables.sdf
		/// under Program.Path and is replaced by a new, unopened object each time tableConnection
		/// is set.
		/// </summary>
		private static SqlCeConnection ssceconnLog = new SqlCeConnection("Data Source = " + Program.Path + "tables.sdf");

		public static string tableConnection
		{
			get
			{
				return sConn;
			}
			set
			{
				// Appends the file name to the given folder, so folder A gives A\tables.sdf. The
				// next getLogConnection call opens the new connection.
				sConn = value + "\\tables.sdf";
				ssceconnLog = new SqlCeConnection("Data Source = " + sConn);
			}
		}
		
		/// <summary>
		/// Opens the connection only when its state is not Open, so repeated calls reuse one open
		/// connection. An Open failure reaches the caller.
		/// </summary>
		public static SqlCeConnection getLogConnection()
        {
            if (ssceconnLog.State != System.Data.ConnectionState.Open)
            {
                ssceconnLog.Open();
            }
            return ssceconnLog; 
        }
		
		/// <summary>
		/// Errors propagate from here, which lets the table savers log them and rethrow them.
		/// </summary>
		public static void RunStatement(string strSQL)
		{
            SqlCeConnection myconn = getLogConnection();
            SqlCeCommand oCmd = myconn.CreateCommand();

			oCmd.CommandText = strSQL;
			oCmd.ExecuteNonQuery();

		}

		/// <summary>
		/// On failure the error is logged and null is returned instead of an exception. A caller
		/// that calls Read on the result without a null check gets a NullReferenceException.
		/// </summary>
		public static SqlCeDataReader RunQuery(string strSQL)
        {
            try 
			{
                SqlCeConnection myconn = getLogConnection();
                SqlCeCommand oCmd = myconn.CreateCommand();

                oCmd.CommandText = strSQL;
                return oCmd.ExecuteReader();
			} 
            catch(System.Exception e) 
			{
				System.Console.WriteLine("Error: {0}",e.ToString());
				return null;
			}
		}

		public static string getString(SqlCeDataReader aReader, int pos)
		{
			if (!aReader.IsDBNull(pos))
			{
				return aReader.GetString(pos);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// A database null, such as max() over an empty table, becomes 0. getNextTableId relies on
		/// this to start ids at 1.
		/// </summary>
		public static int getInt(SqlCeDataReader aReader, int pos)
		{
			if (!aReader.IsDBNull(pos))
			{
				return aReader.GetInt32(pos);
			}
			else
			{
				return 0;
			}
		}

		public static float getFloat(SqlCeDataReader aReader, int pos)
		{
			if (!aReader.IsDBNull(pos))
			{
				return aReader.GetFloat(pos);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// A null column yields the clock time at the moment of the call, so two reads of the same
		/// null row can differ.
		/// </summary>
		public static DateTime getDate(SqlCeDataReader aReader, int pos)
		{
			if (!aReader.IsDBNull(pos))
			{
				return aReader.GetDateTime(pos);
			}
			else
			{
				return DateTime.Now;
			}
		}

		public static bool getBool(SqlCeDataReader aReader, int pos)
		{
			if (!aReader.IsDBNull(pos))
				return aReader.GetBoolean(pos);
			else
				return false;
		}

		/// <summary>
		/// Any failure, such as the file already existing, is only logged, so SetupDatabase still
		/// goes on to create the tables.
		/// </summary>
		private static void CreateDatabase()
		{
			
            try 
			{
                SqlCeEngine engine = new SqlCeEngine("Data Source = " + sConn);
                engine.CreateDatabase();
			} 
            catch(System.Exception e) 
			{
				System.Console.WriteLine("Error: {0}", e.ToString());
			}
            
		}

		/// <summary>
		/// Uses its own connection, closed at the end, instead of the shared one. The CREATE TABLE
		/// statements run in sequence on one command, so the first failure, for instance a table
		/// that already exists, skips all later ones. The error is only logged.
		/// </summary>
		public static void SetupDatabase()
		{
			CreateDatabase();
			SqlCeConnection conn = new SqlCeConnection("Data Source = " + sConn);
            try 
			{
                conn.Open();
                SqlCeCommand oCmd = conn.CreateCommand();

                oCmd.CommandText = "CREATE TABLE decoColumn_tab(tableId INT, depth FLOAT"
					+ ", position INT, value nvarchar(255))";
                oCmd.ExecuteNonQuery();
                
                oCmd.CommandText = "CREATE TABLE decoDepth_tab(tableId INT, depth FLOAT)";
                oCmd.ExecuteNonQuery();
                
                oCmd.CommandText = "CREATE TABLE decoRow_tab(tableId INT, depth FLOAT"
					+ ", position INT, value NVARCHAR(50)"
					+ ", rg NVARCHAR(2))";
                oCmd.ExecuteNonQuery();

                oCmd.CommandText = "CREATE TABLE deco_tab(tableId INT, depth FLOAT, rowPos INT"
					+ ", colPos INT, time INT, Stop INT, stopTime INT)";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE DiveTables_tab(tableId INT"
					+ ", Name NVARCHAR(255), Unit NVARCHAR(20)"
					+ ", Version NVARCHAR(10), Type NVARCHAR(30), NoDeco BIT"
					+ ", SI BIT, Repetitive BIT, Deco BIT)";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE noDecoColumn_tab(tableId INT, position INT"
					+ ", value INT)";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE noDecoRow_tab(tableId INT, position INT" 
					+ ", value NVARCHAR(5))";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE NoDeco_tab(tableId INT, rowPos INT, colPos INT"
 					+ ", depth FLOAT, pressure_group NVARCHAR(5), time NVARCHAR(10)"
					+ ", limit BIT, safetystop BIT, none BIT)";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE RDColumn_tab(tableId INT, position INT, value NVARCHAR(20))";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE RDRow_tab(tableId INT, position INT, "
					+ "value NVARCHAR(20))";
                oCmd.ExecuteNonQuery();

                oCmd.CommandText = "CREATE TABLE RD_tab(tableId INT, rowPos INT, colPos INT"
					+ ", depth FLOAT, pressure_group NVARCHAR(5), time INT)";
                oCmd.ExecuteNonQuery();

                
				oCmd.CommandText = "CREATE TABLE SIColumn_tab(tableId INT, position INT"
					+ ", value NVARCHAR(10))";
                oCmd.ExecuteNonQuery();

                
                oCmd.CommandText = "CREATE TABLE SIRow_tab(tableId INT, position INT, value NVARCHAR(10))";
                oCmd.ExecuteNonQuery();

                oCmd.CommandText = "CREATE TABLE SI_tab(tableId INT, rowPos INT, colPos INT"
					+ ", start_pg NVARCHAR(2), end_pg NVARCHAR(5), s_time_hrs INT"
					+ ", s_time_mins INT, e_time_hrs INT, e_time_mins INT)";
                oCmd.ExecuteNonQuery();
				
                oCmd.CommandText = "CREATE TABLE Technical_tab(tableId INT, type NVARCHAR(50)"
                    + ", MixO2 NVARCHAR(5), MixN2 NVARCHAR(5), MixH2 NVARCHAR(5))";
                oCmd.ExecuteNonQuery();

			} 
            catch(System.Exception e) 
			{
				System.Console.WriteLine("Error: {0}", e.ToString());
			}
            conn.Close();
			
		}

        /// <summary>
        /// Turns a flag into 1 or 0 for BIT columns written into SQL text.
        /// </summary>
        public static int Bool2Int(bool val)
        {
            if (val) 
                return 1;
            return 0;
        }
	}
}
