/*
 * Each test writes PostgreSQL source files into a temporary project folder and converts them
 * through the controller and engine with ProjectPath and ArtifactsPath set. The conversion writes
 * per-object testbed JSON artifacts under the artifacts folder and a code unit registry under the
 * project root. The tests then read the artifacts' predicates, or open that registry and pass its
 * units to the testbed initializer, which fills a workspace under .scai. Branch inspection, CSV
 * generation or enrichment then runs on that workspace. The order matters: conversion first, then
 * Registry.Open and initialization, and only then the workspace steps.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Hosting;
using Snowflake.SnowConvert.Testbed.Init;
using Snowflake.SnowConvert.Testbed.Spec;

namespace SqlEngine.Tests;

/// <summary>
/// A PostgreSQL conversion inside a project writes the testbed artifacts (125's mining, 008's writer) and the
/// code unit registry, and the testbed initializer and branch inspector that `scai testbed init` and
/// `inspect-branches` run read them.
/// </summary>
public sealed class TestbedMiningTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so every test gets its own root and the fixed
    /// subfolder names never collide.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("testbed-mining-").FullName;

    /// <summary>
    /// Deletes everything a test wrote under root, including the .scai workspace and generated
    /// CSVs; each registry is released by its using declaration before this runs.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Conversion_WritesTestbedArtifactsThatTestbedInitReads()
    {
        // One file per object; the artifacts are later found by a file name built from the object
        // name, such as customers.testbed.json.
        var input = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
        var artifacts = Directory.CreateDirectory(Path.Combine(root, "artifacts")).FullName;
        File.WriteAllText(Path.Combine(input, "customers.sql"),
            "CREATE TABLE customers (id integer PRIMARY KEY, name varchar(100) NOT NULL, tier integer);\n");
        File.WriteAllText(Path.Combine(input, "orders.sql"),
            "CREATE TABLE orders (id integer PRIMARY KEY, customer_id integer, total numeric(10,2));\n");
        // The IF on p_limit gives the IF and ELSE branches, and each UPDATE's WHERE gives a
        // filter. name = 'M' is a constant predicate, while COALESCE(name, 'none') = 'none' is
        // mined as a NULL test.
        File.WriteAllText(Path.Combine(input, "set_tier.sql"),
            "CREATE OR REPLACE PROCEDURE set_tier(p_limit integer) LANGUAGE plpgsql AS $$\nBEGIN\n" +
            "  IF p_limit > 100 THEN\n    UPDATE customers SET tier = 2 WHERE name = 'M';\n  ELSE\n    UPDATE customers SET tier = 1 WHERE COALESCE(name, 'none') = 'none';\n  END IF;\nEND;\n$$;\n");

        // ActivateCodeProcessor must succeed before the engine can execute, hence the assertion
        // right after.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        // ProjectPath makes the conversion write the registry that Registry.Open(root) reads
        // later. ArtifactsPath is the folder searched for *.testbed.json. The converted SQL under
        // root/snowflake is not read.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "snowflake"),
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql", ["ProjectPath"] = root, ["ArtifactsPath"] = artifacts }));
        // The error message is passed so a failed conversion shows why.
        Assert.True(result.Ok, result.Error?.Message);

        // Single asserts exactly one artifact for the table across all subfolders.
        var customers = File.ReadAllText(Directory.GetFiles(artifacts, "customers.testbed.json", SearchOption.AllDirectories).Single());
        Assert.Contains("\"object_type\": \"TABLE\"", customers);
        Assert.Contains("\"primary_key\": true", customers);
        var setTier = File.ReadAllText(Directory.GetFiles(artifacts, "set_tier.testbed.json", SearchOption.AllDirectories).Single());
        // Flattens each predicate to "column operator values", with values joined by ", ". For
        // example, column name, operator =, values ['M'] gives name = 'M'.
        var predicates = System.Text.Json.JsonDocument.Parse(setTier).RootElement.GetProperty("predicates").EnumerateArray()
            .Select(p => $"{p.GetProperty("column")} {p.GetProperty("operator")} {string.Join(", ", p.GetProperty("values").EnumerateArray())}");
        // A column compared with a literal is a constant predicate; compared through COALESCE with its default, a NULL test.
        Assert.Contains("name = 'M'", predicates);
        // The trailing space is expected: IS NULL has an empty values array, yet the format still
        // appends the separator space.
        Assert.Contains("name IS NULL ", predicates);

        // What `scai testbed init` and `scai testbed inspect-branches` run, on the registry the conversion wrote.
        var services = new ServiceCollection().AddSingleton<ITestbedArtifactReader, TestbedArtifactReader>()
            .AddTestbedState().AddTestbedStateBuilders().AddTestbedInitializer().BuildServiceProvider();
        // FindAll hands every code unit the conversion registered to the initializer.
        using var registry = Registry.Open(root);
        var workspace = Path.Combine(root, ".scai");
        // The workspace is created at root/.scai, and the branch inspector and generator read it
        // from there.
        var init = await services.GetRequiredService<TestbedInitializer>().InitializeAsync(root, workspace, "test", registry.FindAll());
        Assert.True(init.Ok, init.Error?.Message);
        // customers and orders are the two tables; set_tier is the only procedure.
        Assert.Equal(2, init.Data.TablesPersisted);
        Assert.Equal(1, init.Data.ProceduresPersisted);
        var branches = await services.GetRequiredService<BranchInspector>().InspectWorkloadAsync(workspace);
        Assert.True(branches.Ok, branches.Error?.Message);
        // Only the procedure yields branches, so the workload has exactly one object.
        var procedure = Assert.Single(branches.Data.Objects);
        // Both arms of the IF on the parameter, each with its satisfying and negating view, and the UPDATEs' WHERE filters.
        Assert.Equal(["ELSE", "IF", "WHERE_FILTER"], procedure.Branches.Select(branch => branch.ConstructKind).Distinct().Order());
        // The IF branch keeps the parameter comparison as written in the source.
        Assert.Contains(procedure.Branches, branch => branch.ConstructKind == "IF" && branch.PredicateText == "p_limit > 100");
    }
    [Fact]
    public async Task Conversion_MinesAValueOnTheLeftWithTheOperatorFlipped()
    {
        // This test's own root means source and artifacts hold only these two files.
        var input = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
        var artifacts = Directory.CreateDirectory(Path.Combine(root, "artifacts")).FullName;
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE customers (id integer PRIMARY KEY, tier integer);\n");
        // The literal is on the left of the comparison, so mining must swap operands and flip < to
        // >.
        File.WriteAllText(Path.Combine(input, "raise_tier.sql"),
            "CREATE OR REPLACE PROCEDURE raise_tier() LANGUAGE plpgsql AS $$\nBEGIN\n  UPDATE customers SET tier = 2 WHERE 100 < id;\nEND;\n$$;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "snowflake"),
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql", ["ProjectPath"] = root, ["ArtifactsPath"] = artifacts }));
        Assert.True(result.Ok, result.Error?.Message);

        var raiseTier = File.ReadAllText(Directory.GetFiles(artifacts, "raise_tier.testbed.json", SearchOption.AllDirectories).Single());
        var predicates = System.Text.Json.JsonDocument.Parse(raiseTier).RootElement.GetProperty("predicates").EnumerateArray()
            .Select(p => $"{p.GetProperty("column")} {p.GetProperty("operator")} {string.Join(", ", p.GetProperty("values").EnumerateArray())}");
        // "100 < id" is recorded column-on-left as "id > 100", not as the reverse inequality.
        Assert.Contains("id > 100", predicates);
        // Both checks matter: a mere swap of operands without flipping would give id < 100.
        Assert.DoesNotContain("id < 100", predicates);
    }

    [Fact]
    public async Task Generate_DrawsValuesInsideAStrictCheckBound()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
        var artifacts = Directory.CreateDirectory(Path.Combine(root, "artifacts")).FullName;
        // The only integer inside the strict bounds is 1, so any draw of 0 or 2 would break the
        // constraint.
        File.WriteAllText(Path.Combine(input, "items.sql"),
            "CREATE TABLE items (id integer PRIMARY KEY, qty integer NOT NULL CHECK (qty > 0 AND qty < 2));\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "snowflake"),
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql", ["ProjectPath"] = root, ["ArtifactsPath"] = artifacts }));
        Assert.True(result.Ok, result.Error?.Message);

        var services = new ServiceCollection().AddSingleton<ITestbedArtifactReader, TestbedArtifactReader>()
            .AddTestbedState().AddTestbedStateBuilders().AddTestbedInitializer().BuildServiceProvider();
        using var registry = Registry.Open(root);
        var workspace = Path.Combine(root, ".scai");
        var init = await services.GetRequiredService<TestbedInitializer>().InitializeAsync(root, workspace, "test", registry.FindAll());
        Assert.True(init.Ok, init.Error?.Message);
        // The generator needs the initialized workspace and writes its CSVs somewhere under root,
        // which the glob below searches.
        var generated = await new TestbedGenerator().GenerateAsync(
            new GenerateRequest(root, workspace) { Rows = 20, SourceDialect = SourceDialect.Postgresql }, null, CancellationToken.None);
        // Twenty rows make a draw of an excluded bound likely to show up if bounds were taken as
        // inclusive.
        Assert.True(generated.Ok, generated.Error?.Message);

        // "qty > 0 AND qty < 2" leaves 1 as the only integer: neither bound may be drawn.
        var csv = File.ReadAllLines(Directory.GetFiles(root, "*items*.csv", SearchOption.AllDirectories).Single());
        // Finds the qty column in the header row, trimming quotes and ignoring case, so the value
        // can be read at the same index in each data line.
        var qty = Array.IndexOf(csv[0].Split(','), csv[0].Split(',').Single(h => h.Trim('"').Equals("qty", StringComparison.OrdinalIgnoreCase)));
        // Every data row after the header must hold exactly 1.
        Assert.All(csv.Skip(1), line => Assert.Equal("1", line.Split(',')[qty].Trim('"')));
    }

    [Fact]
    public async Task Enrich_TakesAnEmptyInferredEnumAsNone()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
        var artifacts = Directory.CreateDirectory(Path.Combine(root, "artifacts")).FullName;
        // tier is the column both enrichment entries below target.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE customers (id integer PRIMARY KEY, tier varchar(10));\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "snowflake"),
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql", ["ProjectPath"] = root, ["ArtifactsPath"] = artifacts }));
        Assert.True(result.Ok, result.Error?.Message);

        var services = new ServiceCollection().AddSingleton<ITestbedArtifactReader, TestbedArtifactReader>()
            .AddTestbedState().AddTestbedStateBuilders().AddTestbedInitializer().BuildServiceProvider();
        using var registry = Registry.Open(root);
        var workspace = Path.Combine(root, ".scai");
        var init = await services.GetRequiredService<TestbedInitializer>().InitializeAsync(root, workspace, "test", registry.FindAll());
        Assert.True(init.Ok, init.Error?.Message);

        // The entry that only sets a null fraction gives no enum, as an empty list; it does not conflict with the entry that does.
        var applied = await new EnrichmentApplier().ApplyAsync(workspace, """
            {"column_enrichments": [
              {"table": "customers", "column": "tier", "inferred_enum": [], "must_include": [], "null_fraction_override": 0.5, "source_evidence": "a"},
              {"table": "customers", "column": "tier", "inferred_enum": ["gold", "silver"], "must_include": [], "source_evidence": "b"}]}
            """);
        // Success means the two entries for customers.tier were merged without an enum conflict,
        // since the empty list counts as no enum.
        Assert.True(applied.Ok, applied.Error?.Message);
    }
}
