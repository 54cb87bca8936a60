// Stand-in for the Oracle server's ADO.NET provider (not the real thing): a factory, connection
// and command over Npgsql that send the program's Oracle SQL, adapted by OracleSql, to the local
// PostgreSQL that stubs/start-db.sh runs. App.config registers it under DbProviderFactories.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;

namespace OracleStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class StandInCommand : DbCommand
    {
        private readonly NpgsqlParameterCollection parameters = new NpgsqlCommand().Parameters;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// Cancel does nothing in this stub, whereas a real provider's Cancel asks the server to
        /// stop the command running on the connection.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new NpgsqlParameter(); }
        public override int ExecuteNonQuery() { using (NpgsqlCommand c = ToNpgsql()) return c.ExecuteNonQuery(); }
        public override object ExecuteScalar() { using (NpgsqlCommand c = ToNpgsql()) return c.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ToNpgsql().ExecuteReader(behavior); }

        // Oracle binds an empty string as NULL, and converts text to the column's type: strings go
        // as PostgreSQL's "unknown" type so that the server does the same.
        private NpgsqlCommand ToNpgsql()
        {
            NpgsqlCommand c = new NpgsqlCommand(OracleSql.Translate(CommandText), ((StandInConnection)DbConnection).Inner,
                                                (NpgsqlTransaction)DbTransaction) { CommandTimeout = CommandTimeout };
            foreach (NpgsqlParameter p in parameters)
            {
                NpgsqlParameter q = new NpgsqlParameter { ParameterName = p.ParameterName.TrimStart(':'), Direction = p.Direction };
                object value = p.Value;
                if (value == null || value is DBNull || value is string)
                {
                    q.NpgsqlDbType = NpgsqlDbType.Unknown;
                    q.Value = value == null || "".Equals(value) ? DBNull.Value : value;
                }
                else
                {
                    q.Value = value;
                }
                c.Parameters.Add(q);
            }
            return c;
        }
    }
}
