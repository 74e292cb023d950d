// Stand-in for the maker's generic ADO repository (Core.Repository), which can't be had: it runs
// the statements that a subclass supplies through DbProviderFactories. SQL Server is stood in for
// by SQLite, so the three T-SQL idioms that SQLite lacks are adapted before a statement runs.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Core.Repository
{
    public abstract class GenericADORepository<T> : IDisposable where T : new()
    {
        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;

        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            _factory = DbProviderFactories.GetFactory(pProviderName);
            _connectionString = pConnectionString;
        }

        protected abstract string SelectSQL();
        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);
        protected abstract string InsertSQL();
        protected abstract string DeleteSQL(string pWHERE);
        protected abstract string UpdateSQL(string pSET, string pWHERE);

        public IEnumerable<T> SelectData(T pKeys)
        {
            return Query(SelectSQL(), pKeys);
        }

        public IEnumerable<T> SelectAnyData()
        {
            return SelectAnyData(string.Empty, string.Empty, string.Empty);
        }

        public IEnumerable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER)
        {
            return Query(SelectAnySQL(pSELECT, pWHERE, pORDER), default(T));
        }

        public int InsertData(T pData)
        {
            return Execute(InsertSQL(), pData);
        }

        public int UpdateData(T pData)
        {
            return Execute(UpdateSQL(string.Empty, string.Empty), pData);
        }

        public int DeleteData(T pKeys)
        {
            return Execute(DeleteSQL(string.Empty), pKeys);
        }

        /// <summary>
        /// Each statement opens and closes its own connection, so nothing is held between calls.
        /// </summary>
        public void Dispose()
        {
        }

        private List<T> Query(string pSql, T pValues)
        {
            var list = new List<T>();
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, pSql, pValues))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    T item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo prop = typeof(T).GetProperty(reader.GetName(i));
                        if (prop == null || reader.IsDBNull(i)) continue;
                        Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(item, Convert.ChangeType(reader.GetValue(i), type));
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        private int Execute(string pSql, T pValues)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, pSql, pValues))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private DbConnection Open()
        {
            DbConnection conn = _factory.CreateConnection();
            conn.ConnectionString = _connectionString;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// One parameter for each property of T that the statement names, null as DBNull.
        /// </summary>
        private DbCommand CreateCommand(DbConnection pConnection, string pSql, T pValues)
        {
            DbCommand cmd = pConnection.CreateCommand();
            cmd.CommandText = AdaptSql(pSql);
            if (pValues != null)
            {
                foreach (PropertyInfo prop in typeof(T).GetProperties())
                {
                    if (!Regex.IsMatch(pSql, "@" + prop.Name + @"\b")) continue;
                    DbParameter param = cmd.CreateParameter();
                    param.ParameterName = "@" + prop.Name;
                    param.Value = prop.GetValue(pValues) ?? DBNull.Value;
                    cmd.Parameters.Add(param);
                }
            }
            return cmd;
        }

        /// <summary>
        /// TOP 100 PERCENT goes; DELETE A FROM t A becomes DELETE FROM t AS A; UPDATE A SET … FROM t A
        /// becomes UPDATE t AS A SET ….
        /// </summary>
        private static string AdaptSql(string pSql)
        {
            string sql = Regex.Replace(pSql, @"\bTOP\s+100\s+PERCENT\s+", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", "DELETE FROM $2 AS $1", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bUPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+\1\b", "UPDATE $3 AS $1 SET $2",
                                 RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
