using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// Interface to be be implemented to process execution parameters, both in CLI and Desktop.
/// </summary>
public interface IExecutionParametersProcessor
{
    /// <summary>
    /// Method executed before the validation when executing in desktop or cli.
    /// </summary>
    /// <param name="productExecutionParameters"></param>
    /// <returns></returns>
    ProductExecutionParameters ProcessBeforeValidation(ProductExecutionParameters productExecutionParameters);

    /// <summary>
    /// Method executed after the validation when executing in desktop or cli.
    /// </summary>
    /// <param name="workerExecutionParameters"></param>
    /// <returns></returns>
    WorkerExecutionParameters ProcessBeforeExecution(WorkerExecutionParameters workerExecutionParameters);
}
