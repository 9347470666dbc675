// Stand-in for Devart's dotConnect for SQLite (Devart.Data.SQLite), which no registry serves. It
// forwards the few members the plug-in's Data class calls to Mono.Data.Sqlite, which Mono ships
// and which uses the system's libsqlite3.
using System;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Devart.Data.SQLite
{
    public class SQLiteConnectionStringBuilder
    {
        private SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();

        /// <summary>
        /// The data source is handed to the native library, which knows no backslash paths, so it
        /// is turned into this system's separators.
        /// </summary>
        public object this[string keyword]
        {
            get { return builder[keyword]; }
            set { builder[keyword] = keyword == "Data Source" ? value.ToString().Replace('\\', Path.DirectorySeparatorChar) : value; }
        }

        public string ConnectionString
        {
            get { return builder.ConnectionString; }
        }
    }

    public class SQLiteConnection
    {
        internal SqliteConnection Connection;

        public SQLiteConnection(string connectionString)
        {
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class SQLiteCommand
    {
        private SqliteCommand command;

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
            Parameters = new SQLiteParameterCollection(command);
        }

        public SQLiteParameterCollection Parameters { get; private set; }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(command.ExecuteReader());
        }
    }

    /// <summary>
    /// Parameters are named without their prefix, as in ":lang" / "lang".
    /// </summary>
    public class SQLiteParameterCollection
    {
        private SqliteCommand command;

        internal SQLiteParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public DbParameter AddWithValue(string parameterName, object value)
        {
            return command.Parameters.AddWithValue(":" + parameterName, value);
        }

        public DbParameter this[string parameterName]
        {
            get { return command.Parameters[":" + parameterName]; }
        }
    }

    public class SQLiteDataReader
    {
        private SqliteDataReader reader;

        internal SQLiteDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows
        {
            get { return reader.HasRows; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public string GetString(string name)
        {
            return reader.GetString(reader.GetOrdinal(name));
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
