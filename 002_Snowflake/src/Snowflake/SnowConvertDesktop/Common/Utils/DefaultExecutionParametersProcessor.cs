using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// The processor used when a host is given none: parameters pass through unchanged.
/// </summary>
public class DefaultExecutionParametersProcessor : IExecutionParametersProcessor
{
    public ProductExecutionParameters ProcessBeforeValidation(ProductExecutionParameters productExecutionParameters) => productExecutionParameters;

    public WorkerExecutionParameters ProcessBeforeExecution(WorkerExecutionParameters workerExecutionParameters) => workerExecutionParameters;
}
