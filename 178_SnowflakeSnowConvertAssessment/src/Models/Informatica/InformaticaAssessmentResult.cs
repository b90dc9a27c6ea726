using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Represents the complete result of an Informatica assessment.
/// </summary>
public sealed record InformaticaAssessmentResult
{
    /// <summary>
    /// Gets the summary of the assessment.
    /// </summary>
    [JsonPropertyName("summary")]
    public required InformaticaAssessmentSummary Summary { get; init; }

    /// <summary>
    /// Gets the workflows and worklets found in the parsed files.
    /// </summary>
    [JsonPropertyName("workflows")]
    public IReadOnlyList<InformaticaWorkflow> Workflows { get; init; } = [];
}
