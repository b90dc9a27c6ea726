/*
 * Runs the testbed compile step for the current workspace and source dialect. A failed compile
 * becomes a failed command result; on success it records the cluster metrics and hands the summary
 * to the JSON writer.
 */
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Coordination;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>CLI frontend over <see cref="TestbedCompiler"/>.</summary>
public sealed class TestbedCompileCommand : TestbedCommandBase<CompileSettings>
{
    private readonly TestbedCompiler _compiler;

    public TestbedCompileCommand(CommandDependencies dependencies, TestbedCompiler compiler)
        : base(dependencies)
    {
        _compiler = compiler;
    }

    protected override string CommandName => "compile";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        CompileSettings settings,
        CancellationToken cancellationToken)
    {
        // ProjectMetadata may be null, and then a null dialect is passed to the compiler.
        var result = await _compiler.CompileAsync(Workspace, ProjectMetadata?.SourceDialect, cancellationToken);
        if (!result.Ok)
        {
            return Result.Failure(result.Error);
        }

        var summary = result.Data;
        // Metrics are only assigned after a successful compile, so an error return leaves
        // CompletedMetrics untouched here.
        CompletedMetrics = new CompileMetrics(
            summary.Clusters, summary.CoupledObjects, summary.SingletonObjects, summary.LargestCluster);
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, summary);
        return Result.Success();
    }
}
