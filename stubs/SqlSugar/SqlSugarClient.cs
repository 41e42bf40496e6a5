// Stands in for SqlSugar (the ORM): only what the client's DBUtil, Property and SqliteVfs call. It runs
// real parameterised SQL on a SQLite file through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Mono.Data.Sqlite;
using Newtonsoft.Json;

namespace SqlSugar
{
    public enum DbType { Sqlite }

    public enum InitKeyType { Attribute }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        public bool IsAutoCloseConnection { get; set; }
        public InitKeyType InitKeyType { get; set; }
    }

    /// <summary>Table name of an entity; without it the class name is used.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SugarTable : Attribute
    {
        public string TableName { get; }
        public SugarTable(string tableName) { TableName = tableName; }
    }

    /// <summary>Columns are NOT NULL unless IsNullable. Length is not enforced by SQLite.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsNullable { get; set; }
        public string ColumnDataType { get; set; }
        public int Length { get; set; }
    }

    public class SugarParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class AopProvider
    {
        /// <summary>Called with each statement and its parameters before it runs.</summary>
        public Action<string, SugarParameter[]> OnLogExecuting { get; set; }
    }

    public class UtilitiesProvider
    {
        public string SerializeObject(object value) => JsonConvert.SerializeObject(value);
    }

    public class CodeFirstProvider
    {
        private readonly SqlSugarClient _client;
        internal CodeFirstProvider(SqlSugarClient client) { _client = client; }

        /// <summary>Creates each type's table unless it exists; an existing table is left as it is.</summary>
        public void InitTables(params Type[] types)
        {
            foreach (var type in types)
            {
                // Table and column names are wrapped in double quotes, and a column's type is
                // ColumnDataType if set, else TEXT for string, BLOB for byte[] and INTEGER for
                // every other type.
                var columns = SqlSugarClient.Columns(type).Select(p =>
                {
                    var a = p.GetCustomAttribute<SugarColumn>() ?? new SugarColumn();
                    var t = p.PropertyType;
                    return "\"" + p.Name + "\" " + (a.ColumnDataType ?? (t == typeof(string) ? "TEXT" : t == typeof(byte[]) ? "BLOB" : "INTEGER"))
                        + (a.IsPrimaryKey ? " PRIMARY KEY" : "") + (a.IsNullable ? "" : " NOT NULL");
                });
                // An existing table is never altered here, unlike SqlSugar, whose InitTables also
                // adds columns missing from an existing table.
                _client.Execute("CREATE TABLE IF NOT EXISTS " + SqlSugarClient.Table(type) + " (" + string.Join(", ", columns) + ")",
                    new List<SugarParameter>(), c => c.ExecuteNonQuery());
            }
        }
    }

    public class SqlSugarClient
    {
        private readonly ConnectionConfig _config;
        private SqliteConnection _connection;

        public AopProvider Aop { get; } = new AopProvider();
        public CodeFirstProvider CodeFirst { get; }
        public UtilitiesProvider Utilities { get; } = new UtilitiesProvider();

        public SqlSugarClient(ConnectionConfig config)
        {
            _config = config;
            CodeFirst = new CodeFirstProvider(this);
        }

        public SugarQueryable<T> Queryable<T>() => new SugarQueryable<T>(this);

        public DeleteableProvider<T> Deleteable<T>() => new DeleteableProvider<T>(this);

        public SaveableProvider<T> Saveable<T>(T entity) => new SaveableProvider<T>(this, entity);

        internal static string Table(Type type) => "\"" + (type.GetCustomAttribute<SugarTable>()?.TableName ?? type.Name) + "\"";

        internal static PropertyInfo[] Columns(Type type) => type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

        /// <summary>
        /// Runs one statement. The connection stays open between statements unless IsAutoCloseConnection.
        /// </summary>
        internal TResult Execute<TResult>(string sql, List<SugarParameter> pars, Func<SqliteCommand, TResult> run)
        {
            Aop.OnLogExecuting?.Invoke(sql, pars.ToArray());
            lock (this)
            {
                if (_connection == null) _connection = Open();
                try
                {
                    using (var command = _connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        foreach (var p in pars) command.Parameters.AddWithValue(p.ParameterName, p.Value);
                        return run(command);
                    }
                }
                finally
                {
                    if (_config.IsAutoCloseConnection) { _connection.Dispose(); _connection = null; }
                }
            }
        }

        private SqliteConnection Open()
        {
            var connection = new SqliteConnection(_config.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (EntryPointNotFoundException)
            {
                // This libsqlite3 has no encryption (no sqlite3_key): the file is opened without the password.
                connection.Dispose();
                var builder = new SqliteConnectionStringBuilder(_config.ConnectionString);
                builder.Remove("password");
                connection = new SqliteConnection(builder.ConnectionString);
                connection.Open();
            }
            return connection;
        }
    }

    /// <summary>Collects WHERE conditions; lambda conditions become SQL with parameters.</summary>
    public abstract class WhereProvider<T>
    {
        protected readonly SqlSugarClient Client;
        protected readonly List<string> Conditions = new List<string>();
        protected readonly List<SugarParameter> Parameters = new List<SugarParameter>();

        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "=" }, { ExpressionType.NotEqual, "<>" },
            { ExpressionType.AndAlso, "AND" }, { ExpressionType.OrElse, "OR" }
        };

        protected WhereProvider(SqlSugarClient client) { Client = client; }

        protected string Table => SqlSugarClient.Table(typeof(T));

        protected string WhereSql => Conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", Conditions);

        protected void AddWhere(Expression<Func<T, bool>> expression) => Conditions.Add(ToSql(expression.Body));

        /// <summary>
        /// A member of the lambda's parameter is a column; any other operand is evaluated now and passed
        /// as a parameter.
        /// </summary>
        private string ToSql(Expression e)
        {
            // Only ==, !=, && and || are turned into SQL operators; SqlSugar also translates
            // comparisons such as < and > and calls such as Contains, but here any other node
            // falls through to the constant branch.
            if (e is BinaryExpression b && Operators.TryGetValue(b.NodeType, out var op))
                return "(" + ToSql(b.Left) + " " + op + " " + ToSql(b.Right) + ")";
            if (e is MemberExpression m && m.Expression is ParameterExpression)
                return "\"" + m.Member.Name + "\"";
            // The node is compiled and invoked with no arguments, so an operand that still uses
            // the lambda's parameter throws here instead of becoming SQL.
            var name = "@p" + Parameters.Count;
            Parameters.Add(new SugarParameter { ParameterName = name, Value = Expression.Lambda(e).Compile().DynamicInvoke() });
            return name;
        }
    }

    public class SugarQueryable<T> : WhereProvider<T>
    {
        internal SugarQueryable(SqlSugarClient client) : base(client) { }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            AddWhere(expression);
            return this;
        }

        /// <summary>SQL condition whose @names are the properties of parameters.</summary>
        public SugarQueryable<T> Where(string whereSql, object parameters)
        {
            Conditions.Add("(" + whereSql + ")");
            foreach (var p in parameters.GetType().GetProperties())
                Parameters.Add(new SugarParameter { ParameterName = "@" + p.Name, Value = p.GetValue(parameters) });
            return this;
        }

        public int Count() =>
            Convert.ToInt32(Client.Execute("SELECT COUNT(*) FROM " + Table + WhereSql, Parameters, c => c.ExecuteScalar()));

        public bool Any() => Count() > 0;

        /// <summary>The one matching row, or null when none matches.</summary>
        public T Single()
        {
            var rows = Client.Execute("SELECT * FROM " + Table + WhereSql, Parameters, c =>
            {
                var list = new List<T>();
                using (var reader = c.ExecuteReader())
                    while (reader.Read())
                    {
                        var item = Activator.CreateInstance<T>();
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            var p = typeof(T).GetProperty(reader.GetName(i));
                            if (p != null && !reader.IsDBNull(i))
                                p.SetValue(item, Convert.ChangeType(reader.GetValue(i), p.PropertyType));
                        }
                        list.Add(item);
                    }
                return list;
            });
            if (rows.Count > 1) throw new InvalidOperationException("More than one row matches");
            return rows.FirstOrDefault();
        }
    }

    public class DeleteableProvider<T> : WhereProvider<T>
    {
        internal DeleteableProvider(SqlSugarClient client) : base(client) { }

        public DeleteableProvider<T> Where(Expression<Func<T, bool>> expression)
        {
            AddWhere(expression);
            return this;
        }

        public bool ExecuteCommandHasChange() =>
            Client.Execute("DELETE FROM " + Table + WhereSql, Parameters, c => c.ExecuteNonQuery()) > 0;
    }

    /// <summary>Inserts the entity, or replaces the row with the same primary key.</summary>
    public class SaveableProvider<T>
    {
        private readonly SqlSugarClient _client;
        private readonly T _entity;

        internal SaveableProvider(SqlSugarClient client, T entity)
        {
            _client = client;
            _entity = entity;
        }

        public int ExecuteCommand()
        {
            var columns = SqlSugarClient.Columns(typeof(T));
            var pars = columns.Select(p => new SugarParameter { ParameterName = "@" + p.Name, Value = p.GetValue(_entity) }).ToList();
            // INSERT OR REPLACE deletes a row with the same primary key and inserts the new one; a
            // table without a primary key simply gains another row.
            return _client.Execute("INSERT OR REPLACE INTO " + SqlSugarClient.Table(typeof(T))
                + " (" + string.Join(", ", columns.Select(p => "\"" + p.Name + "\"")) + ") VALUES ("
                + string.Join(", ", pars.Select(p => p.ParameterName)) + ")", pars, c => c.ExecuteNonQuery());
        }
    }
}
