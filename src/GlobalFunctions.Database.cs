using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// A command on a new connection to the database named "KYC" in App.config, made through
        /// the provider that its providerName registers under DbProviderFactories. The connection
        /// is opened when the command runs through GetDataTable or ExecuteNonQuery.
        /// </summary>
        public static IDbCommand CreateCommand()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["KYC"];
            DbConnection con = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            con.ConnectionString = settings.ConnectionString;
            return con.CreateCommand();
        }

        /// <summary>
        /// Binds a value by name; null goes as DBNull. A name the command already holds gets the
        /// new value instead of a second parameter.
        /// </summary>
        public static void AddParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter p;
            if (cmd.Parameters.Contains(name))
            {
                p = (IDbDataParameter)cmd.Parameters[name];
            }
            else
            {
                p = cmd.CreateParameter();
                p.ParameterName = name;
                cmd.Parameters.Add(p);
            }
            p.Value = value ?? DBNull.Value;
        }

        public static void AddParameter(IDbCommand cmd, string name, object value, DbType type)
        {
            AddParameter(cmd, name, value);
            ((IDbDataParameter)cmd.Parameters[name]).DbType = type;
        }

        public static DataTable GetDataTable(IDbCommand cmd)
        {
            DataTable dt = new DataTable();
            Run(cmd, () =>
            {
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        dt.Rows.Add(values);
                    }
                }
                return 0;
            });
            return dt;
        }

        public static int ExecuteNonQuery(IDbCommand cmd)
        {
            return Run(cmd, cmd.ExecuteNonQuery);
        }

        /// <summary>True when a connection to the configured database opens.</summary>
        public static bool IsDatabaseActive()
        {
            try
            {
                return Run(CreateCommand(), () => 1) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static int Run(IDbCommand cmd, Func<int> work)
        {
            cmd.Connection.Open();
            try
            {
                return work();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }
    }
}
