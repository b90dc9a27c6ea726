/*
 * Tests database operations built by the dependency-injection factory against the shared local
 * PostgreSQL fixture. A Snowflake-style connection string signs in, creates a database and schema,
 * deploys converted DDL and checks the error of a refused statement. A PostgreSQL source extracts
 * a table definition, and a closed port gives a driver error. Through IClassFixture the cluster is
 * created once for the class, so every test shares it and the objects earlier tests left in it.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Snowflake.SnowConvert.Databases;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Utils;

namespace SnowflakeStandIn.Tests;

/// <summary>
/// The Snowflake sign-in and deploy steps of `scai connection test` / `scai code deploy`, through 148's own
/// operations (as 014 gets them from IDatabaseOperationsFactory), against the stand-in over a local PostgreSQL.
/// </summary>
public sealed class SignInAndDeployTests : IClassFixture<LocalPostgres>
{
    private readonly LocalPostgres postgres;
    private readonly IDatabaseOperationsFactory factory;

    public SignInAndDeployTests(LocalPostgres postgres)
    {
        this.postgres = postgres;
        // xUnit builds a new class instance for each test, so each test gets its own container and
        // factory, while the PostgreSQL fixture stays shared.
        factory = new ServiceCollection().AddLogging().AddDatabaseOperations().BuildServiceProvider()
            .GetRequiredService<IDatabaseOperationsFactory>();
    }

    /// <summary>
    /// Only the port varies. The fixture's port reaches the running cluster, while the closed-port
    /// test passes 1, where nothing is listening.
    /// </summary>
    private string ConnectionString(int port) =>
        $"account=local;user=postgres;password=unused;authenticator=username_password_mfa;host=\"localhost\";port={port};warehouse=DEV_WH;role=SYSADMIN;connection_timeout=5";

    [Fact]
    public async Task Signs_in_then_deploys_a_converted_table_and_view_and_reports_a_refused_statement()
    {
        var signIn = await factory.CreateSourceOperations(DbType.Snowflake, ConnectionString(postgres.Port), default).TestConnectionAsync();
        Assert.True(signIn.Ok, signIn.Error);

        var deployment = factory.CreateTargetOperations(ConnectionString(postgres.Port), default).Deployment;
        await deployment.EnsureContainerExistsAsync(TopLevelObjectType.Database, "DEMO", null);
        await deployment.EnsureContainerExistsAsync(TopLevelObjectType.Schema, "SALES", "DEMO");
        await deployment.DeployObjectAsync(TopLevelObjectType.Table,
            "-- converted\nCREATE OR REPLACE TABLE DEMO.SALES.ORDERS (ID INT, TOTAL NUMERIC(10,2), CREATED TIMESTAMP DEFAULT CURRENT_TIMESTAMP())\n" +
            "COMMENT = '{ \"origin\": \"sf_sc\" }';", "DEMO");
        await deployment.DeployObjectAsync(TopLevelObjectType.View,
            "CREATE OR REPLACE VIEW SALES.ORDER_TOTAL COMMENT = '{}' AS SELECT SUM(TOTAL) AS TOTAL FROM SALES.ORDERS;", "DEMO");
        Assert.Equal("SYSADMIN", await deployment.GetCurrentRoleAsync());

        // The view reads a table that was never created, so the deploy must throw. The innermost
        // Snowflake exception then carries code 2003 and PostgreSQL's message naming the
        // lower-cased relation.
        var refused = await Assert.ThrowsAnyAsync<Exception>(() => deployment.DeployObjectAsync(TopLevelObjectType.View,
            "CREATE VIEW SALES.BROKEN AS SELECT * FROM SALES.MISSING;", "DEMO"));
        var error = refused.GetInnermostSnowflakeDbException();
        Assert.NotNull(error);
        Assert.Equal(2003, error.ErrorCode);
        Assert.Contains("\"sales.missing\" does not exist", error.Message);

        // Reads the catalogue directly with Npgsql. The unquoted DEMO and SALES arrive as database
        // demo and schema sales. Only the table and the first view appear, joined in name order,
        // so the refused view left nothing behind.
        await using var check = new NpgsqlConnection($"Host=localhost;Port={postgres.Port};Username=postgres;Database=demo");
        await check.OpenAsync();
        await using var command = new NpgsqlCommand(
            "SELECT string_agg(table_name, ',' ORDER BY table_name) FROM information_schema.tables WHERE table_schema = 'sales'", check);
        Assert.Equal("order_total,orders", await command.ExecuteScalarAsync());
    }

    [Fact]
    public async Task Extracts_a_postgresql_table_whose_first_column_was_dropped()
    {
        var source = $"Host=localhost;Port={postgres.Port};Username=postgres;Database=postgres;SSL Mode=Disable";
        await using (var setup = new NpgsqlConnection(source))
        {
            await setup.OpenAsync();
            // Dropping the first column leaves a dropped attribute ahead of name in the catalogue.
            // The extracted DDL must list name without a stray leading comma for the dropped
            // column.
            await using var command = new NpgsqlCommand(
                "CREATE TABLE public.customers (legacy_id int, name text); ALTER TABLE public.customers DROP COLUMN legacy_id;", setup);
            await command.ExecuteNonQueryAsync();
        }

        var extracted = await factory.CreateSourceOperations(DbType.Postgresql, source, default).ObjectDefinitions
            .GetObjectDefinitionAsync(new ObjectSelector(TopLevelObjectType.Table, "customers", [], "public", "postgres"));

        Assert.True(extracted.Success, extracted.ErrorMessage);
        Assert.Contains("    name text", extracted.DdlStatement);
        Assert.DoesNotContain(",    name text", extracted.DdlStatement);
    }

    [Fact]
    public async Task Sign_in_to_a_closed_port_fails_with_the_driver_error()
    {
        // With no listener on port 1, the sign-in reports failure in its result instead of
        // throwing, and its error text carries the driver's code 250001.
        var signIn = await factory.CreateSourceOperations(DbType.Snowflake, ConnectionString(1), default).TestConnectionAsync();

        Assert.False(signIn.Ok);
        Assert.Contains("Snowflake Error Code: 250001", signIn.Error);
    }
}
