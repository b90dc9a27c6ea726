using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

/// <summary>
/// Context consumed by the DataStage PRE assessment collectors. It satisfies
/// the ETL mining surface the embedded-SQL machinery requires; value
/// expressions are not parsed on this surface.
/// </summary>
public class DataStagePreConversionAssessmentContext : EtlPreConversionAssessmentContext
{
    public DataStagePreConversionAssessmentContext(ExceptionHandler exceptionHandler)
    : base(exceptionHandler) { }

    /// <summary>
    /// Passes a null exception handler to the base.
    /// </summary>
    public DataStagePreConversionAssessmentContext() : base(null) { }

    /// <summary>
    /// Stable project identifier for this run, used as the inventory key by the
    /// DSX collectors.
    /// </summary>
    public required string ProjectId { get; init; }

    /// <summary>
    /// Always null: DataStage value expressions are not parsed, so ParseExpression derives from a
    /// null shape.
    /// </summary>
    public override IValueExpressionShape? ParseValueExpression(string expressionText) => null;
}
