/*
 * Declares a calculator with one parameterless method that computes issue statistics.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
public interface IIssuesCalculator
{
    void ComputeIssuesStats();
}
