// Replaces part of the Snowflake.Data package (the Snowflake .NET driver, from this product's maker, so not
// used): the connection. A plain stand-in of the Snowflake service: it signs in to the PostgreSQL server named
// by the connection string's host/port/user/password (db = the PostgreSQL database, schema = the search path)
// and keeps the session (account, user, role, warehouse, database, schema) itself; see Session.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Snowflake.Data.Client;

public class SnowflakeDbConnection : DbConnection
{
    private string connectionString = string.Empty;
    private Session? session;

    public SnowflakeDbConnection()
    {
    }

    public SnowflakeDbConnection(string connectionString)
    {
        ConnectionString = connectionString;
    }

    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string ConnectionString
    {
        get => connectionString;
        set => connectionString = value ?? string.Empty;
    }

    public override string Database => session?.Database ?? Setting("db") ?? Setting("database") ?? string.Empty;

    public override string DataSource => Setting("host") ?? "localhost";

    public override string ServerVersion => session?.Postgres.ServerVersion ?? string.Empty;

    public override ConnectionState State => session is null ? ConnectionState.Closed : ConnectionState.Open;

    public override int ConnectionTimeout => int.TryParse(Setting("connection_timeout"), out var seconds) ? seconds : 300;

    internal Session OpenSession => session ?? throw new InvalidOperationException("The connection is not open.");

    public override void Open()
    {
        if (session is not null)
        {
            return;
        }

        var settings = new DbConnectionStringBuilder { ConnectionString = connectionString };
        session = Session.Open(settings);
    }

    public override void Close()
    {
        session?.Dispose();
        session = null;
    }

    public override void ChangeDatabase(string databaseName)
    {
        OpenSession.Use("DATABASE", databaseName);
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
        return OpenSession.Postgres.BeginTransaction(isolationLevel);
    }

    protected override DbCommand CreateDbCommand() => new SnowflakeDbCommand { Connection = this };

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Close();
        }

        base.Dispose(disposing);
    }

    private string? Setting(string key)
    {
        var settings = new DbConnectionStringBuilder { ConnectionString = connectionString };
        return settings.TryGetValue(key, out var value) ? value?.ToString() : null;
    }
}
