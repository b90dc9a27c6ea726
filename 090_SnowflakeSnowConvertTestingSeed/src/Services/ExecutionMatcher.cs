using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Default implementation of <see cref="IExecutionMatcher"/>.
/// </summary>
internal class ExecutionMatcher : IExecutionMatcher
{
    /// <summary>
    /// Result of matching execution results with test methods.
    /// </summary>
    public record MatchResult(
        int MatchedCount,
        int UnmatchedCount,
        IReadOnlySet<string> UnmatchedCodeUnits,
        int UnparsedStatementCount = 0
    );
    /// <summary>
    /// Injected dependencies, assigned once in the constructor.
    /// </summary>
    private IScaiLogger _logger;
    private ICodeUnitRegistryService _codeUnitRegistryService;
    private IQueryLogParser _queryLogParser;
    private ITelemetryService _telemetry;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutionMatcher"/> class.
    /// </summary>
    /// <param name="logger">Logger instance for logging operations.</param>
    /// <param name="codeUnitRegistryService">Service for accessing procedure code units from all dictionaries.</param>
    /// <param name="queryLogParser">Parser for execution log results.</param>
    /// <param name="telemetry">Telemetry service for events and exceptions.</param>
    public ExecutionMatcher(IScaiLogger logger, ICodeUnitRegistryService codeUnitRegistryService, IQueryLogParser queryLogParser, ITelemetryService telemetry)
    {
        _logger = logger;
        _codeUnitRegistryService = codeUnitRegistryService;
        _queryLogParser = queryLogParser;
        _telemetry = telemetry;
    }

    /// <summary>
    /// Parses execution results and matches them with test methods from the global dictionary.
    /// </summary>
    /// <param name="context">All context required for test generation.</param>
    /// <returns>Match result containing counts and unmatched code units.</returns>
    public async Task<MatchResult> MatchExecutionsAsync(TestGenerationContext context)
    {
        // Updated only through Interlocked because the parse loop body runs concurrently.
        var matchedCount = 0;
        var unmatchedCount = 0;
        // Case-insensitive so the same procedure logged in different casing is reported once.
        HashSet<string> unmatchedCodeUnits = new(StringComparer.OrdinalIgnoreCase);

        // Lock object for thread-safe access to shared collections
        var lockObj = new object();
        // Filled by the parser during enumeration; its unparsed count is only final once the loop
        // below completes.
        var parseStats = new QueryLogParseStats();

        var stopwatch = Stopwatch.StartNew();

        // Bodies run in parallel, so per-call work must not rely on ordering between calls.
        await Parallel.ForEachAsync(_queryLogParser.ParseAsync(context, parseStats), async (parsedExecution, cancellationToken)
            =>
            {
            try
            {
                // Find test method by symbol key in global dictionary
                CodeUnitWithSignatureTest? testMethod = parsedExecution.SymbolKey != null
                    ? _codeUnitRegistryService.FindBySymbolKey(parsedExecution.SymbolKey) as CodeUnitWithSignatureTest
                    : null;

                // The symbol key is tried first; name matching runs only when there is no key or
                // it resolves to no signature test.
                testMethod ??= FindByNameFallback(parsedExecution);

                if (testMethod is not null)
                {
                    // Output flags are set before the call is attached, so any reader of
                    // Executions sees tagged parameters.
                    TagOutputParameters(parsedExecution, testMethod);

                    // Thread-safe addition to the execution results list
                    testMethod.Executions.Add(parsedExecution);
                    Interlocked.Increment(ref matchedCount);
                }
                else
                {
                    Interlocked.Increment(ref unmatchedCount);
                    // HashSet is not thread-safe, so additions are serialised with the lock.
                    lock (lockObj)
                    {
                        unmatchedCodeUnits.Add(parsedExecution.ProcedureName);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on one call is logged and counted nowhere, so it is neither matched
                // nor unmatched and does not stop the other calls.
                _telemetry.TrackException(ex, new
                {
                    ProcedureName = parsedExecution.ProcedureName
                });
                _logger.Error($"Error matching execution for {parsedExecution.ProcedureName}", ex);
            }

            await Task.CompletedTask;
        });

        // Counts are read after the parallel loop has completed, so no further increments can race
        // with them.
        _logger.Info($"Matched {matchedCount}, unmatched {unmatchedCount} procedure calls from {context.ExecutionLogFilePath} in {stopwatch.ElapsedMilliseconds}ms");
        _telemetry.TrackEvent("executionMatchCompleted", new
        {
            elapsedMs = stopwatch.ElapsedMilliseconds,
            matchedCount = matchedCount,
            unmatchedCount = unmatchedCount
        });
        return new MatchResult(matchedCount, unmatchedCount, unmatchedCodeUnits, parseStats.UnparsedStatementCount);
    }

    /// <summary>
    /// Resolves a call to a test code unit by the bracket-stripped qualified name
    /// when <c>SymbolKey</c> misses, then by package alone. SCAI keys captured
    /// routines as <c>db.schema.pkg.proc</c> (SnowConvert AI metadata) or bare
    /// <c>proc</c> (GenerateAll); execution logs carry <c>[db].[schema].[proc]</c>
    /// for a top-level routine and <c>[package].[proc]</c> for a package member.
    /// </summary>
    private CodeUnitWithSignatureTest? FindByNameFallback(ProcedureCallInfo execution)
    {
        // Without a name there is nothing to match on, so the call stays unmatched.
        if (string.IsNullOrEmpty(execution.Name))
            return null;

        // Only tests with no database name qualify, which keeps fully qualified entries from being
        // matched by schema and name alone.
        var candidates = _codeUnitRegistryService.EnumerateTests()
            .OfType<CodeUnitWithSignatureTest>()
            .Where(test => test.ScopeName.Equals(execution.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(test.SchemaName, execution.Schema, StringComparison.OrdinalIgnoreCase)
                && string.IsNullOrEmpty(test.DatabaseName))
            .ToList();

        // When several tests share schema and name, the package must appear as one dot-separated
        // part of the logged procedure name to pick one. For example "[pkg].[proc]" splits into
        // "[pkg]" and "[proc]", so a package compares equal only if those parts compare equal as
        // written.
        if (candidates.Count > 1)
        {
            var qualifiers = execution.ProcedureName.Split('.');
            candidates = candidates
                .Where(test => !string.IsNullOrEmpty(test.SourceMetadata?.Package)
                    && qualifiers.Any(q => q.Equals(test.SourceMetadata!.Package, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        // Ambiguity is never resolved by guessing: zero or several candidates leave the call
        // unmatched.
        return candidates.Count == 1 ? candidates[0] : null;
    }

    /// <summary>
    /// Logged parameters are paired with declared parameters by position only. For example, with 3
    /// logged and 2 declared parameters, only the first 2 are examined and the third is left
    /// untouched.
    /// </summary>
    private static void TagOutputParameters(ProcedureCallInfo execution, CodeUnitWithSignatureTest procedure)
    {
        if (!procedure.HasOutputParameters)
            return;

        var orderedParameters = procedure.OrderedParameters.ToList();
        for (var i = 0; i < execution.Parameters.Count && i < orderedParameters.Count; i++)
        {
            // This only ever sets the flag; a parameter already marked as output stays marked.
            if (orderedParameters[i].IsOutput)
                execution.Parameters[i].IsOutput = true;
        }
    }
}
