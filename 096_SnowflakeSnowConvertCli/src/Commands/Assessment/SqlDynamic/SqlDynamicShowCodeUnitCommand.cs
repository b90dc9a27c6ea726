/*
 * Shows one code unit from a saved dynamic SQL analysis JSON file. The file is loaded first, and
 * the target code unit id comes from either an occurrence id or an explicit code unit id. That id
 * is looked up in the loaded CodeUnits, and the unit is written with its code included. Each step
 * returns a Result read with TryRead, and the first failure becomes the command's result.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Command that displays a code unit with all its occurrences.
/// </summary>
[Description("Display code unit with all occurrences")]
public sealed class SqlDynamicShowCodeUnitCommand : AssessmentCommandBase<SqlDynamicShowCodeUnitSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<SqlDynamicCodeUnitView> _writer;

    public SqlDynamicShowCodeUnitCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<SqlDynamicCodeUnitView> writer)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    }

    protected override string CommandName => "show-code-unit";

    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicShowCodeUnitSettings settings,
        CancellationToken cancellationToken)
    {
        // Load must succeed first, because both the id resolution and the lookup work on the
        // loaded data.
        if (!_service
                .Load(settings.JsonFile)
                .TryRead(out var data, out var loadError))
        {
            return Result.Failure(loadError);
        }

        if (!ResolveTargetCodeUnitId(data, settings)
                .TryRead(out var targetCodeUnitId, out var resolveError))
        {
            return Result.Failure(resolveError);
        }

        if (!FindCodeUnit(data, targetCodeUnitId)
                .TryRead(out var codeUnit, out var findError))
        {
            return Result.Failure(findError);
        }

        // IncludeCode is always true here, unlike show-file, where it follows the --include-code
        // option.
        _writer.WriteResults(new SqlDynamicCodeUnitView(codeUnit, IncludeCode: true));
        return Result.Success();
    }

    /// <summary>
    /// Resolves the code unit id either from an occurrence id or from an explicit code unit id.
    /// </summary>
    private Result<string> ResolveTargetCodeUnitId(DynamicSqlAnalysisResult data, SqlDynamicShowCodeUnitSettings settings)
    {
        // When both options are set, --id wins and --code-unit-id is ignored.
        if (settings.Id.HasValue)
        {
            if (!_service
                    .GetOccurrence(data, settings.Id.Value)
                    .TryRead(out var occurrenceWithCodeUnit, out var occurrenceError))
            {
                // The service's own error is dropped and replaced by an ASM0008 message naming the
                // occurrence id.
                return Result<string>.Failure("ASM0008", ("message", $"Occurrence with ID {settings.Id.Value} not found"));
            }

            // Only the id is passed on; the code unit is looked up again in FindCodeUnit.
            return Result<string>.Success(occurrenceWithCodeUnit.CodeUnit.CodeUnitId);
        }

        // An id made only of whitespace counts as missing.
        if (string.IsNullOrWhiteSpace(settings.CodeUnitId))
        {
            return Result<string>.Failure("ASM0006",
                ("message", "Specify either --id or --code-unit-id to identify the code unit"));
        }

        return Result<string>.Success(settings.CodeUnitId);
    }

    /// <summary>
    /// Returns the code unit with the provided identifier, or a failure when it does not exist.
    /// </summary>
    private static Result<DynamicSqlCodeUnit> FindCodeUnit(DynamicSqlAnalysisResult data, string targetCodeUnitId)
    {
        // A key lookup in the CodeUnits dictionary, so the id must match a key there.
        if (data.CodeUnits.TryGetValue(targetCodeUnitId, out var codeUnit))
        {
            return Result<DynamicSqlCodeUnit>.Success(codeUnit);
        }

        return Result<DynamicSqlCodeUnit>.Failure("ASM0008", ("message", $"Code unit '{targetCodeUnitId}' not found"));
    }
}
