/*
 * Implements ICodeProcessor without any processing. The name and license flag are fixed, the
 * extension list is empty and both progress descriptors are null. Parameter validation returns
 * true, Cancel does nothing, and GetCodeDescriptor, Execute and ValidateScope throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvertDesktop;

[ExcludeFromCodeCoverage]
public class SnowConvertDesktopProduct : ICodeProcessor {
    public string Name { get; } = "SnowConvertDesktop";
    public bool RequiresLicense { get; } = true;
    public IEnumerable<string> SupportedExtensions { get; } = new List<string>();
    /// <summary>
    /// Null rather than an empty descriptor, so anything reading progress from this product must
    /// handle null.
    /// </summary>
    public IProgressDescriptor ProgressDescriptor { get; } = null;
    public IProgressDescriptor ScopeValidationProgressDescriptor { get; } = null;

    public CodeDescriptor GetCodeDescriptor(string inputFolder) {
        throw new NotSupportedException();
    }

    public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage) {
        return true;
    }

    public void Cancel() {
    }

    public CodeProcessorExecutionResult Execute(WorkerExecutionParameters workerExecutionParameters, ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader) {
        throw new NotSupportedException();
    }

    public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters) {
        throw new NotSupportedException();
    }

    public ILogger Logger { get; set; }
    /// <summary>
    /// Reports that no scope validation is needed; ValidateScope throws regardless.
    /// </summary>
    public bool MustValidateScope => false;
    public bool IsAssessmentAutomaticallyUploaded { get; set; }
}
