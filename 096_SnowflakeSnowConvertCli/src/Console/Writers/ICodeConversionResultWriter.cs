/*
 * Console writer contract for code-conversion jobs, extending the generic writer with an overload
 * that prints a conversion outcome.
 */
namespace Snowflake.SnowConvert.Cli.Console.Writers;

public interface ICodeConversionResultWriter
    : IResultWriter<
        Jobs.Orchestrators.CodeConversion.Models.CodeConversionOptions,
        Miberia.Common.Contracts.Controller.ControllerExecutionResult
    >
{
    void WriteResults(
        Jobs.Services.ConversionEngine.CodeConversionOutcome outcome
    );
}
