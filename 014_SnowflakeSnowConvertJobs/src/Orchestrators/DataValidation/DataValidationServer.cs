using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation;

/// <summary>
/// Only routes jobs under the "dataValidation" prefix to the orchestrator, with no logic of its own.
/// </summary>
[ExcludeFromCodeCoverage]
public class DataValidationServer(IDataValidationOrchestrator dataValidationOrchestrator)
    : JobServerBase<DataValidationOptions, DataValidationResult, DataValidationStateData>(dataValidationOrchestrator)
{
    public override string Prefix => "dataValidation";
}
