/*
 * Minimal writer contract that prints only a job's final result.
 */
namespace Snowflake.SnowConvert.Cli.Console.Writers;

public interface ISimpleResultWriter<in TResult>
    where TResult : class
{
    void WriteResults(TResult result);
}
