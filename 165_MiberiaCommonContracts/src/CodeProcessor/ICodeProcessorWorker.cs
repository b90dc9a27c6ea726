using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;

namespace Miberia.Common.Contracts.CodeProcessor;

/// <summary>
/// One code processor worker. It declares the extensions it handles and exposes progress for both
/// the execution and the scope validation.
/// </summary>
public interface ICodeProcessorWorker
{
    string Name { get; }
    IEnumerable<string> SupportedExtensions { get; }
    IProgressDescriptor ProgressDescriptor { get; }
    IProgressDescriptor ScopeValidationProgressDescriptor { get; }
    ILogger Logger { get; set; }

    /// <summary>
    /// Attempts to cancel the worker execution.
    /// <br/>
    /// It is recommended to terminate gracefully the execution and guarantee a consistent output folder.
    /// </summary>
    void Cancel();

    /// <summary>
    /// Receives both a writer and a reader for the model, so a worker can consult model data while
    /// producing its own output.
    /// </summary>
    CodeProcessorExecutionResult Execute(
        WorkerExecutionParameters workerExecutionParameters,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader
    );

    /// <summary>
    /// Scope validation is only run when MustValidateScope is true, so this can be a no-op for
    /// workers that return false there.
    /// </summary>
    IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters);

    /// <summary>
    /// Set if an scope validation has to be executed before the full conversion/assessment execution.<br/>
    /// If is set to False the controller will not validate the scope. <br/>
    /// If is set to True the controller will validate the scope and will return an ScopeValidation error if there is issues with the scope. <br/>
    /// 20.5+
    /// </summary>
    bool MustValidateScope { get; }
}
