namespace Snowflake.SnowConvert.Cli.Infrastructure.Issues;

/// <summary>
/// Classification of SC issue codes using NIS designators.
/// </summary>
public enum IssueCodeKind
{
    /// <summary>
    /// SC1### conversion errors and warnings.
    /// </summary>
    Conversion = 0,

    /// <summary>
    /// SC2### functional difference warnings.
    /// </summary>
    FunctionalDifference = 1,

    /// <summary>
    /// SC3### performance remarks.
    /// </summary>
    PerformanceRemark = 2,

    /// <summary>
    /// SC4### objects out of conversion scope.
    /// </summary>
    OutOfScope = 3
}
