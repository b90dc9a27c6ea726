/*
 * Code-conversion orchestrator: the generic job contract with conversion options, controller
 * results and conversion state, plus one validation step.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;

public interface ICodeConversionOrchestrator
    : IJobOrchestrator<CodeConversionOptions, ControllerExecutionResult, CodeConversionStateData>
{
    /// <summary>
    /// Checks the execution parameters and returns the code descriptor as a status.
    /// </summary>
    StatusDto ValidateAndGetCodeDescriptor(ProductExecutionParameters executionParameters);
}
