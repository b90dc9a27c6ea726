using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;

/// <summary>
/// Extracts object definitions (DDL) from a source database.
/// </summary>
public interface ICodeExtractionOrchestrator
    : IJobOrchestrator<CodeExtractionOptions, CodeExtractionResult, CodeExtractionStateData>
{
}
