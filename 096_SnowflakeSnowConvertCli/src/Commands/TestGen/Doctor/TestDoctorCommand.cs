/*
 * Runs the test doctor. It builds a context from the resolved project root and Snowflake
 * connection, runs every registered check through the aggregator, and renders the findings either
 * into the JSON envelope or through the console writer. The command works without a project and in
 * offline mode. It returns a failure result when the collected data reports a failure.
 */
namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using Snowflake.SnowConvert.Cli;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

public class TestDoctorCommand : SimpleCommandBase<TestDoctorSettings>
{
    private readonly TestDoctorAggregator _aggregator;
    private readonly TestDoctorWriter _writer;
    /// <summary>
    /// Set by HandleOfflineMode and read by SnowflakePolicy, so offline mode selects the None
    /// policy only if the base calls HandleOfflineMode before it reads the policy.
    /// </summary>
    private bool _offline;

    public TestDoctorCommand(
        CommandDependencies dependencies,
        TestDoctorAggregator aggregator,
        TestDoctorWriter writer
    )
        : base(dependencies)
    {
        _aggregator = aggregator;
        _writer = writer;
    }

    protected override string CommandName => "doctor";
    protected override bool RequiresProject => false;
    protected override bool SupportsOfflineMode => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        _offline || ProjectRoot == null
            ? SnowflakeResolutionPolicy.None
            : SnowflakeResolutionPolicy.LocalMetadataOptional;

    protected override bool HandleOfflineMode()
    {
        _offline = true;
        return base.HandleOfflineMode();
    }

    protected override object? GetTelemetryPayloadForStartedEvent(TestDoctorSettings settings)
    {
        return new { isJson = JsonEnvelope.IsActive };
    }

    protected override object? GetTelemetryPayloadForCompletedEvent(TestDoctorSettings settings, Result result)
    {
        return new { isJson = JsonEnvelope.IsActive };
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TestDoctorSettings settings,
        CancellationToken cancellationToken
    )
    {
        // The connection id is wrapped with the Snowflake database type only when one was
        // resolved. Otherwise it stays null, and the isolation check then reports Info instead of
        // running.
        TestDoctorContext testDoctorContext = new(
            ProjectRoot,
            HasResolvedSnowflakeConnectionId
                ? new QualifiedCredentialsId(Snowflake.SnowConvert.Databases.Abstractions.DbType.Snowflake,
                    ResolvedSnowflakeConnectionId!)
                : null
        );

        TestDoctorData data = await _aggregator
            .RunAllAsync(testDoctorContext, cancellationToken)
            .ConfigureAwait(false);

        if (JsonEnvelope.IsActive)
            JsonEnvelope.SetResult(TestDoctorJsonWriter.BuildResult(data));
        else
            _writer.Write(data);

        return data.HasFailure ? Result.Failure("TST0004") : Result.Success();
    }
}
