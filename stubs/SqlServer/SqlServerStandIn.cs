// Stand-in for Microsoft SQL Server, which can't be had here. A DbProviderFactory whose connection and command
// wrap Mono.Data.Sqlite, so LINQ to SQL runs for real on a SQLite file. Only the T-SQL forms that LINQ to SQL
// writes for this project's queries and SQLite lacks are rewritten (see Rewrite); everything else runs as it is.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value.Replace("|DataDirectory|", DataDirectory()); }
        }

        private static string DataDirectory()
        {
            var dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (string.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
            return dir.EndsWith("/") ? dir : dir + "/";
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        // LINQ to SQL picks its SQL dialect from the server version: answer as SQL Server 2008.
        public override string ServerVersion { get { return "10.00.1600"; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// SQLite enforces REFERENCES only when asked, per connection; SQL Server always does.
        /// </summary>
        public override void Open()
        {
            Inner.Open();
            using (var pragma = Inner.CreateCommand())
            {
                pragma.CommandText = "PRAGMA foreign_keys = ON";
                pragma.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            Inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand(Inner.CreateCommand(), this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly DbTransaction Inner;

        internal StandInTransaction(StandInConnection connection, DbTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class StandInCommand : DbCommand
    {
        private readonly SqliteCommand inner;
        private StandInConnection connection;
        private StandInTransaction transaction;

        internal StandInCommand(SqliteCommand inner, StandInConnection connection)
        {
            this.inner = inner;
            this.connection = connection;
        }

        /// <summary>
        /// CommandText is kept here and copied, rewritten, into the SQLite command only when an
        /// Execute method runs; SqlCommand sends the text it holds to the server unchanged.
        /// </summary>
        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (StandInConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (StandInTransaction)value;
                inner.Transaction = transaction == null ? null : (SqliteTransaction)transaction.Inner;
            }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// Does nothing. SqlCommand.Prepare has SQL Server prepare the statement, but commands here
        /// run the same whether or not this is called.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        private void PrepareText()
        {
            inner.CommandText = Rewrite(CommandText);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            PrepareText();
            return inner.ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            PrepareText();
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            PrepareText();
            return inner.ExecuteScalar();
        }

        #region T-SQL rewriting

        private static readonly Regex Identity = new Regex(@"\s*SELECT CONVERT\(Int,\s*SCOPE_IDENTITY\(\)\)", RegexOptions.IgnoreCase);
        private static readonly Regex ToText = new Regex(@"CONVERT\(NVarChar(\(\w+\))?,", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"SELECT\s+TOP\s*\(\s*([^()]+?)\s*\)\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// The identity read-back after an INSERT becomes its own statement on last_insert_rowid(); each SELECT TOP (n) loses its TOP and gets LIMIT n at the
        /// end of its own query (the closing parenthesis of its subquery, or the end of the statement);
        /// CONVERT(NVarChar[(n)], x) becomes CAST(x AS TEXT).
        /// </summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            sql = Identity.Replace(sql, ";\nSELECT last_insert_rowid()");
            Match m;
            // For example, CONVERT(NVarChar(10),[t0].[n]) becomes CAST([t0].[n] AS TEXT).
            // EndOfQuery stops at the closing parenthesis of CONVERT, and that parenthesis stays
            // in place to close CAST.
            while ((m = ToText.Match(sql)).Success)
            {
                int start = m.Index + m.Length;
                int end = EndOfQuery(sql, start);
                sql = sql.Substring(0, m.Index) + "CAST(" + sql.Substring(start, end - start) + " AS TEXT" + sql.Substring(end);
            }
            // For example, SELECT TOP (1) [t0].[x] FROM [t] AS [t0] becomes SELECT [t0].[x] FROM
            // [t] AS [t0] LIMIT 1. SQL Server would run the TOP form as written.
            while ((m = Top.Match(sql)).Success)
            {
                string count = m.Groups[1].Value;
                var text = new StringBuilder(sql);
                text.Remove(m.Index, m.Length).Insert(m.Index, "SELECT ");
                int end = EndOfQuery(text.ToString(), m.Index + 7);
                text.Insert(end, " LIMIT " + count);
                sql = text.ToString();
            }
            return sql;
        }

        private static int EndOfQuery(string sql, int start)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                // A quote flips the quoted state, so parentheses and semicolons inside string
                // literals don't end the query. In 'it''s' the doubled quote flips twice, and the
                // literal still reads as quoted until its last quote.
                if (c == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')')
                {
                    if (depth == 0) return i;
                    depth--;
                }
                else if (c == ';' && depth == 0) return i;
            }
            int length = sql.Length;
            while (length > start && char.IsWhiteSpace(sql[length - 1])) length--;
            return length;
        }

        #endregion
    }
}
