/*
 * Runs scai connection commands, and one code extract, against source connections that the tests
 * write straight into TOML files under the scai home. Add and set-default first test a live
 * Snowflake connection that cannot be reached here, so they fail with CNX0021, and the tests check
 * that the file was left unwritten or unchanged. List and remove read and rewrite those files and
 * succeed. The SQL Server test points a connection at a free port so the driver's network error
 * can be checked.
 */
namespace Scai.Tests;

/// <summary>
/// `scai connection add-postgresql|list|set-default|remove`. Source connections live in
/// &lt;scai home&gt;/connections/&lt;dbtype&gt;.toml. Adding and setting a default need a live Snowflake
/// connection (the commands' Snowflake policy is Required); the user's warehouse is not reachable
/// here, so those two stop at the connection test.
/// </summary>
public sealed class ConnectionTests
{
    /// <summary>
    /// Shared path of the PostgreSQL connection file, used both to write it and to check it
    /// afterwards.
    /// </summary>
    private static string PostgresqlFile(ScaiUser user) => Path.Combine(user.ScaiHome, "connections", "postgresql.toml");

    /// <summary>A PostgreSQL connection as `connection add-postgresql` stores it.</summary>
    private static void WritePostgresqlConnection(ScaiUser user) =>
        ScaiUser.WriteUserFile(PostgresqlFile(user), """
            [connections.pg1]
            user = "u1"
            auth_method = "standard"
            host = "127.0.0.1"
            port = "5432"
            database = "db1"
            password = "pw-secret"
            ssl_mode = "Require"
            """);

    [Fact]
    public void Add_postgresql_needs_a_live_Snowflake_connection_first()
    {
        using var user = new ScaiUser().GoOnline();

        var run = user.Run("connection", "add-postgresql", "-s", "pg1", "--auth", "standard", "--user", "u1",
            "--host", "127.0.0.1", "--database", "db1", "--port", "5432", "--password", "pw-secret");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("Connection authentication failed", run.Output);
        Assert.Contains("CNX0021", run.Output);
        // The failed authentication is the Snowflake check, not a check of the PostgreSQL server.
        Assert.Matches(@"Database Type: Snowflake", run.Output);
        // A failed add writes no connection file.
        Assert.False(File.Exists(PostgresqlFile(user)));
    }

    [Fact]
    public void List_shows_the_Snowflake_and_the_source_connections_with_secrets_masked()
    {
        using var user = new ScaiUser().GoOnline();
        WritePostgresqlConnection(user);

        var snowflake = user.Run("connection", "list");
        // Without -l the command lists Snowflake connections; with -l postgresql it lists the
        // source connections from the TOML file.
        var postgresql = user.Run("connection", "list", "-l", "postgresql");

        Assert.True(snowflake.ExitCode == 0, snowflake.ToString());
        // The Snowflake connection named default is shown as the default, True.
        Assert.Matches(@"│ default\s+│ True\s+│", snowflake.Output);
        Assert.True(postgresql.ExitCode == 0, postgresql.ToString());
        Assert.Matches(@"│ pg1\s+│ Postgresql\s+│", postgresql.Output);
        // The password is shown masked in the JSON details, and its real value appears nowhere in
        // the output.
        Assert.Contains("\"password\": \"***\"", postgresql.Output);
        Assert.DoesNotContain("pw-secret", postgresql.Output);
    }

    [Fact]
    public void List_knows_the_Informatica_connection_that_add_informatica_pmcmd_saves()
    {
        using var user = new ScaiUser().GoOnline();
        // Written in the shape add-informatica-pmcmd saves, with pmcmd as the auth method.
        ScaiUser.WriteUserFile(Path.Combine(user.ScaiHome, "connections", "informatica.toml"), """
            [connections.my-infa]
            user = "infa_admin"
            auth_method = "pmcmd"
            pmcmd_path = "/opt/informatica/server/bin/pmcmd"
            password = "pw-secret"
            service = "IS_PC_01"
            domain = "Domain_infa01"
            """);

        var run = user.Run("connection", "list", "-l", "informatica");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Matches(@"│ my-infa\s+│ Informatica\s+│", run.Output);
        Assert.DoesNotContain("pw-secret", run.Output);
    }

    [Fact]
    public void A_SQL_Server_that_does_not_answer_is_reported_with_the_drivers_network_error()
    {
        // `connection test` needs a live Snowflake connection first; `code extract` tests the
        // source connection the same way without it.
        using var user = new ScaiUser().GoOnline();
        Assert.True(user.Run("init", "-n", "demo", "-l", "SqlServer").ExitCode == 0);
        // The port from FreePort is used as the closed port the driver tries and cannot reach.
        var closedPort = ScaiUser.FreePort();
        // connection_timeout of 5 bounds how long the driver waits before it reports the network
        // error.
        ScaiUser.WriteUserFile(Path.Combine(user.ScaiHome, "connections", "sqlserver.toml"), $"""
            [connections.ss1]
            user = "sa"
            auth_method = "standard"
            server_url = "127.0.0.1"
            port = "{closedPort}"
            database = "db1"
            password = "pw"
            connection_timeout = 5
            encrypt = false
            """);

        // Extraction tests the source connection before doing anything else, and that test is what
        // fails here.
        var run = user.Run("code", "extract", "--source-connection", "ss1");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("CNX0025", run.Output);
        Assert.Contains("testing the database connection: A network-related or instance-specific error", run.Output);
    }

    [Fact]
    public void Set_default_needs_a_live_Snowflake_connection_first()
    {
        using var user = new ScaiUser().GoOnline();
        WritePostgresqlConnection(user);

        var run = user.Run("connection", "set-default", "-l", "postgresql", "-s", "pg1");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("CNX0021", run.Output);
        // The file must keep no default_connection_name key, so the stopped command changed
        // nothing.
        Assert.DoesNotContain("default_connection_name", File.ReadAllText(PostgresqlFile(user)));
    }

    [Fact]
    public void Remove_deletes_the_source_connection()
    {
        using var user = new ScaiUser().GoOnline();
        WritePostgresqlConnection(user);

        var run = user.Run("connection", "remove", "-l", "postgresql", "-s", "pg1");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Connection 'pg1' for Postgresql removed successfully.", run.Output);
        // pg1 is gone from the file itself, not only from what the command prints.
        Assert.DoesNotContain("pg1", File.ReadAllText(PostgresqlFile(user)));
    }

    [Fact]
    public void Remove_of_an_unknown_connection_fails_with_CNX0011()
    {
        using var user = new ScaiUser().GoOnline();

        // No PostgreSQL connection file was written, so the name cannot be found.
        var run = user.Run("connection", "remove", "-l", "postgresql", "-s", "nosuch");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("CNX0011", run.Output);
    }
}
