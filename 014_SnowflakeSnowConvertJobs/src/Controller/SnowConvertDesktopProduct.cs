/*
 * Satisfies the ICodeProcessor contract with fixed answers and no processing of its own. It
 * reports a name, requires a license, lists no extensions, accepts any parameters and reports no
 * scope validation. Calls that would read or convert code throw NotSupportedException.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvert.Jobs.Controller;

[ExcludeFromCodeCoverage]
public class SnowConvertDesktopProduct : ICodeProcessor
{
    public string Name { get; } = "SnowConvertDesktop";
    public bool RequiresLicense { get; } = true;
    public IEnumerable<string> SupportedExtensions { get; } = new List<string>();

    public CodeDescriptor GetCodeDescriptor(string inputFolder)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Neither property has a setter or initializer, so both stay null on every instance.
    /// </summary>
    public IProgressDescriptor ProgressDescriptor { get; }
    public IProgressDescriptor ScopeValidationProgressDescriptor { get; }

    /// <summary>
    /// Returns true for any input and leaves errorMessage unchanged.
    /// </summary>
    public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage) => true;

    public void Cancel()
    {
    }


    public CodeProcessorExecutionResult Execute(
        WorkerExecutionParameters workerExecutionParameters,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader)
    {
        throw new NotSupportedException();
    }

    public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters) => throw new NotSupportedException();

    /// <summary>
    /// Reports false, in line with ValidateScope throwing if it is called anyway.
    /// </summary>
    public bool MustValidateScope => false;

    public ILogger? Logger { get; set; }
    public bool IsAssessmentAutomaticallyUploaded { get; set; }
}
