// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which only ran on the device.
// It keeps the same classes and members the program calls and hands the work to SQLite
// through Mono.Data.Sqlite. The program's SQL is taken as SQL Server reads it: "limit" is a
// plain name there, so it is quoted before SQLite sees it. A Windows path such as
// "\folder\tables.sdf" opens as the same path on this machine.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        private SqliteConnection m_conn;

        public SqlCeConnection(string connectionString)
        {
            m_conn = new SqliteConnection("Data Source=" + DataSource(connectionString));
        }

        /// <summary>
        /// Everything after the first '=' is taken as the file, so any further settings such as
        /// "Password=…" become part of the path; SqlCeConnection parses each key=value pair.
        /// </summary>
        internal static string DataSource(string connectionString)
        {
            string source = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim();
            return source.Replace('\\', Path.DirectorySeparatorChar);
        }

        public ConnectionState State
        {
            get { return m_conn.State; }
        }

        public void Open()
        {
            m_conn.Open();
        }

        public void Close()
        {
            m_conn.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(m_conn.CreateCommand());
        }
    }

    public class SqlCeEngine
    {
        private string m_file;

        public SqlCeEngine(string connectionString)
        {
            m_file = SqlCeConnection.DataSource(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(m_file))
                throw new IOException("The database file already exists: " + m_file);
            SqliteConnection.CreateFile(m_file);
        }
    }

    public class SqlCeParameter
    {
        internal SqliteParameter m_param;

        public SqlCeParameter(string name, object value)
        {
            m_param = new SqliteParameter(name, value);
        }
    }

    public class SqlCeParameterCollection
    {
        private SqliteParameterCollection m_params;

        internal SqlCeParameterCollection(SqliteParameterCollection parameters)
        {
            m_params = parameters;
        }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            m_params.Add(value.m_param);
            return value;
        }
    }

    public class SqlCeCommand
    {
        // SQL Server's plain name "limit" is a keyword in SQLite.
        private static Regex s_keyword = new Regex(@"\blimit\b", RegexOptions.IgnoreCase);

        private SqliteCommand m_cmd;

        internal SqlCeCommand(SqliteCommand cmd)
        {
            m_cmd = cmd;
        }

        public string CommandText
        {
            get { return m_cmd.CommandText; }
            set
            {
                // Even pieces lie outside string literals; '' inside a literal leaves an empty piece.
                string[] pieces = value.Split('\'');
                for (int i = 0; i < pieces.Length; i += 2)
                    pieces[i] = s_keyword.Replace(pieces[i], "[$0]");
                m_cmd.CommandText = String.Join("'", pieces);
            }
        }

        public SqlCeParameterCollection Parameters
        {
            get { return new SqlCeParameterCollection(m_cmd.Parameters); }
        }

        public int ExecuteNonQuery()
        {
            return m_cmd.ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(m_cmd.ExecuteReader());
        }
    }

    public class SqlCeDataReader
    {
        private SqliteDataReader m_reader;
        private bool m_onRow;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
        }

        public bool Read()
        {
            m_onRow = m_reader.Read();
            return m_onRow;
        }

        public bool IsDBNull(int i)
        {
            return m_reader.IsDBNull(i);
        }

        /// <summary>
        /// The typed getters convert the value rather than requiring a column of that type, so a
        /// number column reads as its text; SqlCeDataReader throws InvalidCastException there.
        /// </summary>
        public string GetString(int i)
        {
            return Convert.ToString(Value(i));
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(Value(i));
        }

        public long GetInt64(int i)
        {
            return Convert.ToInt64(Value(i));
        }

        public float GetFloat(int i)
        {
            return Convert.ToSingle(Value(i));
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(Value(i));
        }

        public bool GetBoolean(int i)
        {
            return Convert.ToBoolean(Value(i));
        }

        public object this[string name]
        {
            get { return Value(m_reader.GetOrdinal(name)); }
        }

        public void Close()
        {
            m_reader.Close();
        }

        private object Value(int i)
        {
            if (!m_onRow)
                throw new InvalidOperationException("No data exists for the row/column.");
            return m_reader.GetValue(i);
        }
    }
}
