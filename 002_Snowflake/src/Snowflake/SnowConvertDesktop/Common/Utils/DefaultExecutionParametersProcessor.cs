using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// The processor used when a host is given none: parameters pass through unchanged, except that a run
/// without a "CommonEF" parameter gets the engine's working repository under its real output path
/// (<c>&lt;output&gt;/.miberia/CommonEF</c>, the folder <see cref="EngineRunPostSteps"/> and the controller clean up).
/// </summary>
public class DefaultExecutionParametersProcessor : IExecutionParametersProcessor
{
    private const string RepositoryParameter = "CommonEF";

    public ProductExecutionParameters ProcessBeforeValidation(ProductExecutionParameters productExecutionParameters) => productExecutionParameters;

    public WorkerExecutionParameters ProcessBeforeExecution(WorkerExecutionParameters workerExecutionParameters)
    {
        if (!workerExecutionParameters.AdditionalParameters.TryGetValue(RepositoryParameter, out var repository) || string.IsNullOrEmpty(repository))
        {
            workerExecutionParameters.AdditionalParameters[RepositoryParameter] =
                Path.Combine(EngineRunPostSteps.GetRealOutputPath(workerExecutionParameters), ".miberia", RepositoryParameter);
        }

        return workerExecutionParameters;
    }
}
