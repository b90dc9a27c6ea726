/*
 * Reports test-isolation status in the doctor by running the isolation job only once its
 * prerequisites are in place, then translating the job's findings. RunAsync gates in a fixed
 * order: a missing project root or missing Snowflake connection yields one Info finding. Next,
 * NotCheckedYet reads the project's test configuration through the validation-database patcher and
 * may stop with Info or Warn. Only then does the runner execute. A thrown exception or a failed
 * result becomes one Warn finding, and a successful result is mapped one-to-one through
 * ReadSeverity.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Shows what the last validate run removed, from the doctor's point of view.
/// Severities come from the job, not from here.
/// </summary>
public sealed class IsolationDoctorCheck : ITestDoctorCheck
{
    public const string FindingId = "testing.isolation";

    private const string NoProjectMessage = "Test isolation not checked: no SnowConvert project here.";
    private const string NoConnectionMessage = "Test isolation not checked: no Snowflake connection (offline, or none configured).";
    private const string NoConnectionDetail = "Run it in the project, with -c <connection> if needed.";
    private const string NoTestConfigMessage = "Test isolation not checked yet: this project has no test configuration.";
    private const string NoTestConfigDetail = "Ask the agent to set up testing for this project.";
    private const string NoValidationDatabaseMessage = "Test isolation not checked yet: the first scai test validate sets validation_database from the connection's database.";
    private const string FailedMessage = "Test isolation could not be checked.";
    private const string UnreadableTestConfigMessage = "Test isolation could not be checked: this project's test configuration can't be read.";
    private const string UnreadableTestConfigDetail = "Ask the agent to check this project's testing setup.";

    private readonly IIsolationDoctorRunner _runner;
    private readonly ValidationDatabasePatcher _testConfig;
    private readonly ILogger<IsolationDoctorCheck> _logger;

    public IsolationDoctorCheck(
        IIsolationDoctorRunner runner,
        ValidationDatabasePatcher testConfig,
        ILogger<IsolationDoctorCheck> logger)
    {
        _runner = runner;
        _testConfig = testConfig;
        _logger = logger;
    }

    /// <summary>
    /// Runs last among the checks shown, after the binary probe (5) and the setup guide (10).
    /// </summary>
    public int Order => 20;

    public async Task<IReadOnlyList<DoctorFinding>> RunAsync(TestDoctorContext context, CancellationToken cancellationToken)
    {
        if (context.ProjectRoot == null)
            return [new DoctorFinding(FindingId, DoctorSeverity.Info, NoProjectMessage, null)];

        if (context.SnowflakeConnection == null)
            return [new DoctorFinding(FindingId, DoctorSeverity.Info, NoConnectionMessage, NoConnectionDetail)];

        var notCheckedYet = NotCheckedYet(context.ProjectRoot);
        if (notCheckedYet != null)
            return [notCheckedYet];

        Result<IReadOnlyList<Jobs.Orchestrators.IsolationDoctor.Models.IsolationDoctorFinding>> result;
        try
        {
            // The catch below excludes cancellation, so cancellation propagates to the aggregator
            // and ends the whole doctor run. Any other exception is logged and reported as a Warn,
            // with the exception's message as the detail.
            result = await _runner
                 .RunAsync(context.ProjectRoot, context.SnowflakeConnection, cancellationToken)
                 .ConfigureAwait(false);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            _logger.LogWarning(exception, "The isolation check threw instead of returning a failure");
            return [new DoctorFinding(FindingId, DoctorSeverity.Warn, FailedMessage, exception.Message)];
        }

        // A failed result is reported as a single Warn whose detail comes from FailureDetail; no
        // runner findings are shown in that case.
        if (!result.Ok)
            return [new DoctorFinding(FindingId, DoctorSeverity.Warn, FailedMessage, FailureDetail(result.Error))];

        return result.Data
            .Select(f => new DoctorFinding(f.Id, ReadSeverity(f.Severity), f.Message, f.Detail))
            .ToList();
    }

    /// <summary>
    /// Prefers the error's "details" context entry over its message, then appends a suggestion on a
    /// new line, trying the CLI-specific suggestion before the default one. For example, details
    /// "x" with suggestion "y" gives "x\ny", while a blank suggestion leaves just "x".
    /// </summary>
    private static string FailureDetail(Error error)
    {
        var details = error.Context.TryGetValue("details", out var value) && value != null
            ? value.ToString()!
            : error.Message;

        var suggestion = error.GetSuggestion(SuggestionContext.Cli)
            ?? error.GetSuggestion(SuggestionContext.Default);

        return string.IsNullOrWhiteSpace(suggestion) ? details : $"{details}\n{suggestion}";
    }

    /// <summary>
    /// Returns null only when the configuration was read, exists and names a non-blank validation
    /// database. An unreadable configuration gives a Warn, while a missing configuration or a blank
    /// value gives an Info.
    /// </summary>
    private DoctorFinding? NotCheckedYet(string projectRoot)
    {
        var read = _testConfig.ReadValidationDatabase(projectRoot);

        if (!read.Ok)
        {
            _logger.LogWarning("The test configuration could not be read: {Error}", read.Error.Message);
            return new DoctorFinding(FindingId, DoctorSeverity.Warn, UnreadableTestConfigMessage, UnreadableTestConfigDetail);
        }

        if (!read.Data.Exists)
            return new DoctorFinding(FindingId, DoctorSeverity.Info, NoTestConfigMessage, NoTestConfigDetail);

        if (string.IsNullOrWhiteSpace(read.Data.ValidationDatabase))
            return new DoctorFinding(FindingId, DoctorSeverity.Info, NoValidationDatabaseMessage, null);

        return null;
    }

    /// <summary>
    /// The match is exact and case-sensitive: only "Pass" and "Info" map through, so "pass", "Fail"
    /// or any unknown string becomes Warn.
    /// </summary>
    private static DoctorSeverity ReadSeverity(string severity) => severity switch
    {
        "Pass" => DoctorSeverity.Pass,
        "Info" => DoctorSeverity.Info,
        _ => DoctorSeverity.Warn,
    };
}
