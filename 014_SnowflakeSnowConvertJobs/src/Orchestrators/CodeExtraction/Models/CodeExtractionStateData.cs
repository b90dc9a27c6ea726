/*
 * Holds the progress counters for a code-extraction job. The orchestrator sets TotalElements from
 * the selector count. For each processed selector it increments ExtractedElements or
 * FailedElements on a clone, and it derives the percentage from their sum. Clone copies all three
 * integers.
 */
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

public class CodeExtractionStateData : ICloneable<CodeExtractionStateData>
{
    [JsonProperty("extractedElements")]
    public required int ExtractedElements { get; set; }
    
    [JsonProperty("failedElements")]
    public required int FailedElements { get; set; }
    
    [JsonProperty(PropertyName = "totalElements")]
    public required int TotalElements { get; set; }
    
    [ExcludeFromCodeCoverage]
    public CodeExtractionStateData Clone()
    {
        return new CodeExtractionStateData
        {
            ExtractedElements = ExtractedElements,
            FailedElements = FailedElements,
            TotalElements = TotalElements
        };
    }
}
