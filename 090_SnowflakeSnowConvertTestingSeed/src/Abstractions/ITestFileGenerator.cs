using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Services;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// Turns qualified test sequences into generated test configuration files.
/// </summary>
internal interface ITestFileGenerator
{
    /// <summary>
    /// Builds the test configurations for the collected units without writing the result files.
    /// </summary>
    Task<TestConfigBuild> BuildConfigsAsync(
        ILanguageServiceFactory languageServiceFactory,
        string projectRoot,
        int maxCases,
        BteqSeedCollector collector,
        IReadOnlyDictionary<string, ParsedValue> shellBindingValues,
        ExecLogCoverageIndex coverage);

    /// <summary>
    /// Writes the built configurations and returns the generated test case files.
    /// </summary>
    Task<ConcurrentBag<TestCaseFile>> WriteConfigsAsync(
        ILanguageServiceFactory languageServiceFactory,
        IReadOnlyList<BuiltTestConfig> built,
        bool append,
        IReadOnlySet<string> hoistedBindingNames);

    /// <summary>
    /// Emits the test runner configuration into <paramref name="settingsDirectory"/> and returns
    /// the runner file's name.
    /// </summary>
    /// <param name="globalBindings">Shared bindings, or null when there are none.</param>
    /// <param name="sourceBindingWrappers">Enclosing wrapper names from the source adapter.</param>
    Task<string> GenerateTestRunnerConfigAsync(
        ILanguageServiceFactory languageServiceFactory,
        string settingsDirectory,
        GlobalBindingPlan? globalBindings = null,
        IReadOnlyList<string>? sourceBindingWrappers = null);
}
