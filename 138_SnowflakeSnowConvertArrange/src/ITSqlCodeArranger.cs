/*
 * Contract for one cancellable arrange pass from an input directory to an output directory,
 * returning its outcome.
 */
namespace Snowflake.SnowConvert.Arrange;

public interface ITSqlCodeArranger
{
    TSqlArrangeOutcome Arrange(
        string inputDirectory,
        string outputDirectory,
        TSqlArrangeOptions options,
        CancellationToken cancellationToken = default);
}
