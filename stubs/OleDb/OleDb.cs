// Stands in for the System.Data.OleDb members that DataLib.DP5Database calls (OleDbConnection,
// OleDbCommand, OleDbDataAdapter, OleDbMetaDataCollectionNames). Mono has no OLE DB and no Jet
// provider, so the work is handed to SQLite through Mono.Data.Sqlite: the catalogue is an SQLite
// file (the connection string's Data Source) with the same tables and columns, and the SQL
// passes through unchanged. Compiled into DataLib only where the real provider is absent.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public static class OleDbMetaDataCollectionNames
    {
        public const string Tables = "Tables";
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var path = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
            // Like Jet, a missing file is an error rather than a new, empty catalogue.
            Sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true }.ToString());
        }

        public ConnectionState State => Sqlite.State;

        public void Open() => Sqlite.Open();

        public void Close() => Sqlite.Close();

        public void Dispose() => Sqlite.Dispose();

        // SQLite names the table type in lower case ("table"); Jet in upper case ("TABLE").
        public DataTable GetSchema(string collectionName)
        {
            var schema = Sqlite.GetSchema(collectionName);
            foreach (DataRow row in schema.Rows)
                row["TABLE_TYPE"] = ((string)row["TABLE_TYPE"]).ToUpperInvariant();
            return schema;
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand { CommandText = selectCommandText, Connection = selectConnection };
        }

        public OleDbCommand SelectCommand { get; set; }

        SqliteDataAdapter Sqlite() => new SqliteDataAdapter(SelectCommand.CommandText, SelectCommand.Connection.Sqlite);

        public int Fill(DataTable dataTable)
        {
            using (var da = Sqlite())
                return da.Fill(dataTable);
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
        {
            using (var da = Sqlite())
                return da.FillSchema(dataSet, schemaType, srcTable);
        }

        public void Dispose() { }
    }
}
