// Stands in for System.Data.SQLite's SQLiteConnectionStringBuilder (used by DBUtil). It hands on to the
// builder of Mono.Data.Sqlite, the provider the SqlSugar replacement opens.
namespace System.Data.SQLite
{
    public class SQLiteConnectionStringBuilder
    {
        private readonly Mono.Data.Sqlite.SqliteConnectionStringBuilder _builder = new Mono.Data.Sqlite.SqliteConnectionStringBuilder();

        public string DataSource { get => _builder.DataSource; set => _builder.DataSource = value; }

        public string Password { get => _builder.Password; set => _builder.Password = value; }

        public string ConnectionString => _builder.ConnectionString;
    }
}
