using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// One assessment per source technology, selected by SourceType.
/// </summary>
public interface IEtlPreConversionAssessmentTask
{
    /// <summary>
    /// Gets the type of source this conversion task processes (e.g., "DataStage", "SSIS", "Informatica").
    /// </summary>
    string SourceType { get; }

    /// <summary>
    /// Performs the pre-conversion assessment on the given source.
    /// </summary>
    /// <param name="source">The source to assess.</param>
    /// <returns>The result of the assessment on the given source.</returns>
    AstSourceBuilder Assess(IAstSource source);
}
