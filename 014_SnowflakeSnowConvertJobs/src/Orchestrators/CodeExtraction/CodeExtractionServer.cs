/*
 * Serves the code-extraction orchestrator through the shared job server base under the
 * "codeExtraction" prefix. The class adds only that prefix and passes the orchestrator to the
 * base.
 */
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;

[ExcludeFromCodeCoverage]
public class CodeExtractionServer : JobServerBase<CodeExtractionOptions, CodeExtractionResult, CodeExtractionStateData>
{
    public CodeExtractionServer(ICodeExtractionOrchestrator codeExtractionOrchestrator) : base(codeExtractionOrchestrator)
    {
    }

    public override string Prefix => "codeExtraction";
}
