/*
 * Checks three job services on their own: copying timeout and retries from code-extraction options
 * into metadata-extraction options, refusing a submit whose output path equals its input, and
 * deleting one stored connection from connections.toml. The credentials test points every TOML
 * manager at a temp home folder through FixedHome, so it reads and rewrites only the file it wrote
 * there.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class JobServicesTests : IDisposable
{
    /// <summary>
    /// Every test instance gets its own temp root, so the in and home folders of different tests
    /// never meet.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public void MetadataExtractionOptions_KeepsTheCodeExtractionTimeoutAndRetries()
    {
        // The two numbers differ from each other, so a swapped or dropped field shows up as a
        // mismatch in the asserts below.
        var metadata = MetadataExtractionOptions.FromCodeExtraction(new CodeExtractionOptions
        {
            CredentialsId = "dev",
            DatabaseType = DbType.SqlServer,
            TimeoutMs = 45000,
            RetryAttempts = 3,
        });

        Assert.Equal(45000, metadata.TimeoutMs);
        Assert.Equal(3, metadata.RetryAttempts);
    }

    [Fact]
    public void SubmitValidation_WithoutAllowedPaths_RejectsAnOutputPathSameAsTheInput()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "t.sql"), "CREATE TABLE t (id integer);\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);

        // The empty collection passes no allowed paths. Giving input as both the input and the
        // output path must yield error code CVT0007 rather than a success.
        var result = engine.ValidateSubmitPathsForConversion(input, input, []);

        Assert.False(result.Ok);
        Assert.Equal("CVT0007", result.Error?.Code);
    }

    [Fact]
    public async Task Credentials_DeletingASnowflakeConnection_RemovesItFromConnectionsToml()
    {
        var home = Directory.CreateDirectory(Path.Combine(root, "home")).FullName;
        var snowflakeDir = Directory.CreateDirectory(Path.Combine(home, ".snowflake")).FullName;
        // The file has two sections, dev and prod, so the test can check that deleting one leaves
        // the other readable.
        File.WriteAllText(Path.Combine(snowflakeDir, "connections.toml"),
            "[dev]\naccount = \"testacct\"\nuser = \"tester\"\npassword = \"pw\"\n\n[prod]\naccount = \"testacct\"\nuser = \"tester\"\npassword = \"pw\"\n");
        // All three TOML managers take this provider, so the .snowflake folder resolves under the
        // temp home instead of the real user profile.
        var homeProvider = new FixedHome(home);
        var reader = new TomlReaderService(NullLogger<TomlReaderService>.Instance);
        var writer = new TomlWriterService(NullLogger<TomlWriterService>.Instance);
        var credentials = new TomlCredentialsManager(
            null,
            new SnowflakeConnectionsProvider(
                new SnowflakeConnectionsTomlManager(homeProvider, reader, writer, NullLogger<SnowflakeConnectionsTomlManager>.Instance),
                new SnowflakeConfigTomlManager(homeProvider, reader, writer, NullLogger<SnowflakeConfigTomlManager>.Instance),
                NullLogger<SnowflakeConnectionsProvider>.Instance),
            NullLogger<TomlCredentialsManager>.Instance,
            new SourceConnectionsProvider(homeProvider, reader, writer, NullLogger<SourceConnectionsProvider>.Instance),
            new InMemoryCredentialsManager(null));
        var dev = new QualifiedCredentialsId { Id = "dev", DbType = DbType.Snowflake };
        // Loading dev before the delete shows the file was parsed, so a null afterwards comes from
        // the delete itself.
        Assert.NotNull(await credentials.LoadCredentialsAsync(dev));

        var deleted = await credentials.DeleteCredentialsAsync(DbType.Snowflake, "dev");

        Assert.True(deleted.Ok, deleted.Error?.Message);
        Assert.Null(await credentials.LoadCredentialsAsync(dev));
        // prod must still load, so the delete removed only the dev section from the rewritten
        // file.
        Assert.NotNull(await credentials.LoadCredentialsAsync(new QualifiedCredentialsId { Id = "prod", DbType = DbType.Snowflake }));
    }

    /// <summary>
    /// Returns the folder given to its primary constructor on every call.
    /// </summary>
    private sealed class FixedHome(string home) : IHomeDirectoryProvider
    {
        public string ResolveHomeDirectory() => home;
    }
}
