// Not in the first commit: written from its interface (ITestFileGenerator), its caller
// (TestSeedService, steps 5 and 6) and the pieces beside it that only it uses: StepConfigVisitor
// (one configuration per code unit), TestArtifactPathResolver (where a unit's test file and seed
// report go), TestConfigEventEmitter (the layout of the test YAML), TestRunnerConfig (the runner's
// test_config.yaml) and ScriptBindingsConfigWriter (the hoisted shared bindings).
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Text.Json;
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using Snowflake.SnowConvert.Testing.Seed.Utils;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Builds one step-based test configuration per code unit of the registry and writes it to the
/// unit's <c>test/</c> folder; writes the runner configuration.
/// </summary>
internal sealed class TestFileGenerator : ITestFileGenerator
{
    internal const string RunnerConfigFileName = "test_config.yaml";

    private static readonly JsonSerializerOptions SeedReportJson = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.SnakeCaseLower) },
    };

    private readonly IScaiLogger logger;
    private readonly ICodeUnitRegistryService registry;
    private readonly ITargetLanguageServiceFactory targetFactory;
    private readonly IUntestableProcedureClassifier untestableClassifier;
    private readonly ScriptBindingsConfigWriter bindingsWriter;
    private readonly IFileSystem fileSystem;

    public TestFileGenerator(
        IScaiLogger logger,
        ICodeUnitRegistryService registry,
        ITargetLanguageServiceFactory targetFactory,
        IUntestableProcedureClassifier untestableClassifier,
        ScriptBindingsConfigWriter bindingsWriter,
        IFileSystem fileSystem)
    {
        this.logger = logger;
        this.registry = registry;
        this.targetFactory = targetFactory;
        this.untestableClassifier = untestableClassifier;
        this.bindingsWriter = bindingsWriter;
        this.fileSystem = fileSystem;
    }

    public Task<TestConfigBuild> BuildConfigsAsync(
        ILanguageServiceFactory languageServiceFactory,
        string projectRoot,
        int maxCases,
        BteqSeedCollector collector,
        IReadOnlyDictionary<string, ParsedValue> shellBindingValues,
        ExecLogCoverageIndex coverage)
    {
        var configs = new List<BuiltTestConfig>();
        var skipped = new List<SkippedCodeUnitInfo>();
        foreach (var unit in registry.EnumerateTests())
        {
            // A unit the CUR records no artifacts folder for has nowhere to put its test file.
            if (!TestArtifactPathResolver.HasArtifactsPath(unit))
            {
                skipped.Add(new SkippedCodeUnitInfo(unit.Id, unit.ScopeName ?? unit.Id, SeedSkipReason.NoArtifactsPath.ToReasonCode()));
                continue;
            }

            // One visitor per unit: the seed report it leaves belongs to the unit it visited.
            var visitor = new StepConfigVisitor(
                languageServiceFactory, targetFactory, maxCases, shellBindingValues, collector,
                untestableClassifier, projectRoot, coverage);
            var config = unit.Accept(visitor);
            configs.Add(new BuiltTestConfig(
                unit, config, TestArtifactPathResolver.GetTestFilePath(unit, projectRoot), visitor.SeedReport));
        }

        return Task.FromResult(new TestConfigBuild(configs, skipped));
    }

    public async Task<ConcurrentBag<TestCaseFile>> WriteConfigsAsync(
        ILanguageServiceFactory languageServiceFactory,
        IReadOnlyList<BuiltTestConfig> built,
        bool append,
        IReadOnlySet<string> hoistedBindingNames)
    {
        var files = new ConcurrentBag<TestCaseFile>();
        var serializer = CreateSerializer();
        foreach (var item in built)
        {
            // Bindings hoisted into the global test_config.yaml are not repeated per file.
            DropHoistedBindings(item.Config, hoistedBindingNames);

            var directory = fileSystem.Path.GetDirectoryName(item.Path);
            if (!string.IsNullOrEmpty(directory))
            {
                fileSystem.Directory.CreateDirectory(directory);
            }

            var yaml = serializer.Serialize(item.Config);
            var testCaseCount = item.Config.GetTestCaseCount();
            if (append && fileSystem.File.Exists(item.Path))
            {
                (yaml, testCaseCount) = AppendTestCases(await fileSystem.File.ReadAllTextAsync(item.Path), yaml, serializer, item.Path, testCaseCount);
            }

            var notTestableReason = item.Config.Validation?.NotTestable?.Reason;
            if (notTestableReason is null && testCaseCount == 0)
            {
                // A stub: the test cases are left for the user (or a later seed from an execution
                // log), with a commented placeholder naming the slots of one row.
                yaml += StubPlaceholder(item.CodeUnit);
            }

            await fileSystem.File.WriteAllTextAsync(item.Path, yaml);

            string? seedReportPath = null;
            if (item.SeedReport is { } report)
            {
                seedReportPath = TestArtifactPathResolver.GetSeedReportPath(item.Path);
                await fileSystem.File.WriteAllTextAsync(seedReportPath, JsonSerializer.Serialize(report, SeedReportJson));
            }

            files.Add(new TestCaseFile
            {
                FilePath = item.Path,
                ProcedureName = item.CodeUnit.ScopeName ?? item.CodeUnit.Id,
                TestCaseCount = testCaseCount,
                IsStub = notTestableReason is null && testCaseCount == 0,
                NotTestableReason = notTestableReason,
                SeedReportPath = seedReportPath,
            });
        }

        return files;
    }

    public async Task<string> GenerateTestRunnerConfigAsync(
        ILanguageServiceFactory languageServiceFactory,
        string settingsDirectory,
        GlobalBindingPlan? globalBindings = null,
        IReadOnlyList<string>? sourceBindingWrappers = null)
    {
        fileSystem.Directory.CreateDirectory(settingsDirectory);
        var path = fileSystem.Path.Combine(settingsDirectory, RunnerConfigFileName);

        // The file is the user's once written (validation database, external commands, connection
        // settings): a re-seed never overwrites it.
        if (!fileSystem.File.Exists(path))
        {
            var config = new TestRunnerConfig
            {
                SourcePlatform = languageServiceFactory.Dialect.ToString().ToLowerInvariant(),
            };
            await fileSystem.File.WriteAllTextAsync(path, CreateSerializer().Serialize(config));
        }

        if (globalBindings is not null)
        {
            await bindingsWriter.WriteAsync(path, globalBindings);
        }

        return RunnerConfigFileName;
    }

    /// <summary>The commented <c>test_cases</c> placeholder of a stub file: one row of the unit's slots.</summary>
    private static string StubPlaceholder(ICodeUnitTest unit)
    {
        var slots = unit.GetTestCaseSlotNames().ToList();
        return "  # test_cases:\n"
            + $"  # - [{string.Join(", ", slots.Select(slot => $"<{slot}>"))}]\n";
    }

    private static ISerializer CreateSerializer() => new SerializerBuilder()
        .WithEventEmitter(next => new TestConfigEventEmitter(next))
        .WithTypeConverter(new BindingValueYamlConverter())
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
        .DisableAliases()
        .Build();

    private static void DropHoistedBindings(StepBasedTestConfiguration config, IReadOnlySet<string> hoisted)
    {
        if (hoisted.Count == 0 || config.Validation?.Steps is not { } steps)
        {
            return;
        }

        foreach (var step in steps.OfType<ScriptStepDefinition>())
        {
            if (step.Script.Bindings is { } bindings)
            {
                foreach (var name in hoisted)
                {
                    bindings.Remove(name);
                }
            }
        }
    }

    /// <summary>
    /// --append: the existing file is kept and the fresh test cases it lacks are added to its
    /// <c>validation.test_cases</c>. A file that does not parse is replaced, with a warning.
    /// </summary>
    private (string Yaml, int TestCaseCount) AppendTestCases(string existingYaml, string freshYaml, ISerializer serializer, string path, int freshCount)
    {
        var deserializer = new DeserializerBuilder().Build();
        Dictionary<object, object>? existing;
        try
        {
            existing = deserializer.Deserialize<Dictionary<object, object>>(existingYaml);
        }
        catch (YamlDotNet.Core.YamlException ex)
        {
            logger.Warning($"--append: {path} could not be parsed ({ex.Message}); it is replaced by the fresh test file.");
            return (freshYaml, freshCount);
        }

        var fresh = deserializer.Deserialize<Dictionary<object, object>>(freshYaml);
        if (existing is null || fresh?.GetValueOrDefault("validation") is not Dictionary<object, object> freshValidation)
        {
            return (freshYaml, freshCount);
        }

        if (existing.GetValueOrDefault("validation") is not Dictionary<object, object> validation)
        {
            existing["validation"] = validation = freshValidation;
        }

        var cases = validation.GetValueOrDefault("test_cases") as List<object> ?? [];
        var known = cases.Select(c => serializer.Serialize(c)).ToHashSet(StringComparer.Ordinal);
        foreach (var testCase in freshValidation.GetValueOrDefault("test_cases") as List<object> ?? [])
        {
            if (known.Add(serializer.Serialize(testCase)))
            {
                cases.Add(testCase);
            }
        }

        if (cases.Count > 0)
        {
            validation["test_cases"] = cases;
        }

        return (serializer.Serialize(existing), cases.Count);
    }
}
