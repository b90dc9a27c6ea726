/*
 * Runs scai's data migration and validation end to end against one local PostgreSQL server with
 * two databases: db1, read through the source connection src, and demo, which the default
 * Snowflake connection and CUSTOM_SNOWCONVERT_DATABASE both name. Each test seeds db1 through Psql
 * and builds a user with DataUser, which writes the connection files, makes the project and then
 * writes a registry of the customers and orders tables. It then generates the migration config and
 * starts the migration. Copied data is read back from demo through Psql, not through scai.
 */
namespace Scai.Tests;

/// <summary>
/// The data jobs: `scai data migrate` and `scai data validate` run locally (orchestrator and worker on this machine) from
/// a PostgreSQL source into the Snowflake stand-in, with the stand-ins of the data packages (stubs/snowflake-data-*)
/// installed by scai's own environment step from the checkouts the *_VERSION settings name.
/// </summary>
public sealed class DataMigrationTests
{
    [Fact]
    public void Migrate_copies_both_tables_and_validate_finds_them_equal_then_the_changed_row()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        // Three customers, one with a NULL amount, and two orders, so the copy has to carry a null
        // and the count in demo later reads 3|2; order 11 starts with customer_id 2.
        Psql(postgres, "db1", "CREATE TABLE customers (id INT PRIMARY KEY, name VARCHAR(40), amount NUMERIC(10,2)); "
            + "INSERT INTO customers VALUES (1, 'ann', 1.5), (2, 'bob', 2.25), (3, 'cy', NULL); "
            + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT, placed DATE); INSERT INTO orders VALUES (10, 1, '2024-01-02'), (11, 2, '2024-02-03')");
        using var user = DataUser(postgres);
        // The CREATE SCHEMA privilege of the postgres user on demo has to be ticked before any
        // migration is tried.
        Assert.Matches(@"✓\s+│ CREATE SCHEMA privilege ", user.Run("data", "doctor").Output);
        Assert.True(user.Run("data", "migrate", "generate-config", "-y").ExitCode == 0);

        // The migration's exit code is asserted only after both validations have run.
        var migrate = user.Run("data", "migrate", "start");
        var validate = Validate(user);
        // Order 11 in demo moves from customer 2 to 3, so the second validation sees one changed
        // row in orders and none in customers.
        Psql(postgres, "demo", "UPDATE orders SET customer_id = 3 WHERE id = 11");
        var revalidate = Validate(user);

        Assert.True(migrate.ExitCode == 0, migrate.ToString());
        Assert.Matches(@"│ DEW\s+│ ⚠ Data Exchange Worker config", migrate.Output);
        // psql's bare output is the two counts joined by a bar: 3 customers and 2 orders copied.
        Assert.Equal("3|2", Psql(postgres, "demo", "SELECT (SELECT count(*) FROM customers) || '|' || (SELECT count(*) FROM orders)"));
        Assert.True(validate.ExitCode == 0, validate.ToString());
        Assert.Matches(@"Source Platform\s+│ postgresql ", validate.Output);
        Assert.Matches(@"orders\s+│ Valid ", validate.Output);
        // Only orders fails, on the Metrics and Rows checks; customers, untouched, still
        // validates.
        Assert.Contains("1 table(s) failed validation (orders: failed checks: Metrics, Rows)", revalidate.Output);
    }

    [Fact]
    public void Migrate_of_a_table_the_source_does_not_hold_fails_with_its_reason()
    {
        // db1 holds orders alone while DataUser's registry still lists customers, so the migration
        // reaches a table the source does not have.
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        Psql(postgres, "db1", "CREATE TABLE orders (id INT PRIMARY KEY)");
        using var user = DataUser(postgres);
        Assert.True(user.Run("data", "migrate", "generate-config", "-y").ExitCode == 0);

        var migrate = user.Run("data", "migrate", "start");

        Assert.True(migrate.ExitCode != 0, migrate.ToString());
        Assert.Contains("relation \"public.customers\" does not exist", migrate.Output);
    }

    /// <summary>
    /// Generates the validation config, which must succeed, then starts validation and returns that
    /// run unasserted for the caller to check.
    /// </summary>
    private static ScaiRun Validate(ScaiUser user)
    {
        Assert.True(user.Run("data", "validate", "generate-config", "-y").ExitCode == 0);
        return user.Run("data", "validate", "start");
    }

    /// <summary>A user with a project of the two source tables, the stand-in on <paramref name="postgres"/> (database demo,
    /// also the metadata database) and the default source connection src (database db1).</summary>
    private static ScaiUser DataUser(SnowflakeStandIn.Tests.LocalPostgres postgres)
    {
        // The *_VERSION settings below are given folder paths under stubs rather than version
        // numbers.
        var stubs = Path.Combine(RepositoryRoot(), "stubs");
        // PIP_NO_INDEX=1 is pip's environment form of --no-index, so packages come only from local
        // folders and never from the package index.
        var user = new ScaiUser().GoOnline().WithEnvironment("SCAI_PYTHON_PATH", "/usr/bin/python3")
            .WithEnvironment("PIP_NO_INDEX", "1").WithEnvironment("CUSTOM_SNOWCONVERT_DATABASE", "demo")
            .WithEnvironment("DATA_EXCHANGE_WORKER_VERSION", Path.Combine(stubs, "snowflake-data-exchange-agent"))
            .WithEnvironment("DATA_MIGRATION_ORCHESTRATOR_VERSION", Path.Combine(stubs, "snowflake-data-migration-orchestrator"))
            .WithEnvironment("DATA_VALIDATION_VERSION", Path.Combine(stubs, "snowflake-data-validation"));
        ScaiUser.WriteUserFile(Path.Combine(user.SnowflakeHome, "connections.toml"), $"""
            [default]
            account = "local"
            user = "postgres"
            password = "unused"
            host = "localhost"
            port = {postgres.Port}
            database = "demo"
            """);
        // default_connection_name makes src the source connection when a command names none; it
        // reads db1 with SSL off.
        ScaiUser.WriteUserFile(Path.Combine(user.ScaiHome, "connections", "postgresql.toml"), $"""
            default_connection_name = "src"
            [connections.src]
            user = "postgres"
            auth_method = "standard"
            host = "localhost"
            port = "{postgres.Port}"
            database = "db1"
            password = "unused"
            ssl_mode = "Disable"
            """);
        // The registry is written after init, into the project's .scai/registry, listing customers
        // and orders of db1.public as in-scope postgres tables for the generated configs.
        Assert.True(user.Run("init", "-n", "demo", "-l", "Postgresql").ExitCode == 0);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000001", "inScope": true,
              "source": {"platform": "postgres", "database": "db1", "schema": "public", "name": "customers", "objectType": "table"}},
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000002", "inScope": true,
              "source": {"platform": "postgres", "database": "db1", "schema": "public", "name": "orders", "objectType": "table"}}]}
            """);
        return user;
    }

    /// <summary>
    /// Walks up from the test binary's folder to the first one holding scai.slnx; past the file
    /// system root Parent is null, so without such a folder the loop ends in an exception.
    /// </summary>
    private static string RepositoryRoot()
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "scai.slnx")))
        {
            folder = folder.Parent!;
        }
        return folder.FullName;
    }

    /// <summary>
    /// Runs one statement through psql as a separate process and returns its trimmed standard
    /// output; -t drops headers and footers and -A alignment, so a single value comes back bare.
    /// </summary>
    private static string Psql(SnowflakeStandIn.Tests.LocalPostgres postgres, string database, string statement)
    {
        var start = new System.Diagnostics.ProcessStartInfo("psql") { RedirectStandardOutput = true };
        foreach (var arg in new[] { "-h", "localhost", "-p", postgres.Port.ToString(), "-U", "postgres", "-d", database, "-tAc", statement })
        {
            start.ArgumentList.Add(arg);
        }
        using var process = System.Diagnostics.Process.Start(start)!;
        // Standard output is read to its end before WaitForExit, so a large result cannot fill the
        // pipe and keep psql from exiting.
        var output = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        // A non-zero exit fails the test with the statement as message; standard error is not
        // redirected, so psql's own error text reaches the console.
        Assert.True(process.ExitCode == 0, statement);
        return output;
    }
}
