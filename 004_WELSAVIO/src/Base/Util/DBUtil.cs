/*
 * Provides one process-wide SqlSugar client over a password-protected SQLite file data.dat in the
 * application's startup folder. The client is created under a lock on first access of Client and
 * then reused. Creation keeps the connection open between operations and makes sure the table for
 * Property exists. Failures are logged and rethrown to the caller.
 */
using log4net;
using SqlSugar;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace WELSAVIO.Base.Util
{

    public class DBUtil
    {
        private static readonly ILog Log = LogManager.GetLogger("DBUtil");
        public static SqlSugarClient Client { 
            get {
                // The second null check inside the lock stops two threads that both saw null from
                // creating two clients.
                if (_client == null) {
                    lock (typeof(DBUtil)) {
                        if (_client == null) {
                            try
                            {
                                CreateSqlClient();
                            }
                            catch (System.Exception e)
                            {
                                Log.Warn(e);
                                throw;
                            }
                        }
                    }
                }
                return _client;
            }
        }
        private static SqlSugarClient _client;

        private static void CreateSqlClient() {
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = Application.StartupPath + "/data.dat",
                Password = "<DB_PASSWORD>"
            };
            _client = new SqlSugarClient(
                new ConnectionConfig()
                {
                    ConnectionString = builder.ConnectionString,
                    DbType = DbType.Sqlite,        
                    IsAutoCloseConnection = false,
                    InitKeyType = InitKeyType.Attribute
                });
             // Runs after _client is assigned, because SafeInitTable reaches the database through
             // Client and would otherwise re-enter creation on this thread.
             InitTablesIfNeed();
        }

        private static void Debug() {
            // Logs each SQL statement, then its parameters as a name-to-value JSON object.
            Client.Aop.OnLogExecuting = (sql, pars) =>
            {
                Log.Debug(sql);
                Log.Debug(Client.Utilities.SerializeObject(
                    pars.ToDictionary(it => it.ParameterName, it => it.Value)));
            };
        }

        private static void SafeInitTable(System.Type type) {
            try {
                Client.CodeFirst.InitTables(type);
            } catch(System.Exception e) {
                Log.Error(e);
                throw;
            }
        }

        private static void InitTablesIfNeed() {
            SafeInitTable(typeof(Base.Property));
        }
    }
}
