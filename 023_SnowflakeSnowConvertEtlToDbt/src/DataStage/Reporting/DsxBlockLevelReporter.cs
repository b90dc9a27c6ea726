using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Base class for reporters of top-level elements that are reported as a
/// single unit.
/// </summary>
public abstract class DsxBlockLevelReporter<TElement> : IDsxTopLevelElementReporter
    where TElement : DsxTopLevelElement
{
    /// <summary>
    /// Matching on TElement lets the registry route each element to the reporter typed for it.
    /// </summary>
    public bool CanReport(DsxTopLevelElement element) => element is TElement;

    /// <summary>
    /// The cast is valid only after CanReport returned true; calling this with another element type
    /// throws InvalidCastException.
    /// </summary>
    public void Report(DsxTopLevelElement element, string projectId, IEtlAssessmentBuilderForFile reportsBuilder)
        => Report((TElement)element, projectId, reportsBuilder);

    protected abstract void Report(TElement element, string projectId, IEtlAssessmentBuilderForFile reportsBuilder);
}
