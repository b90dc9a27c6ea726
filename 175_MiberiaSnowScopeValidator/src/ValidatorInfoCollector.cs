/*
 * Entry object for a scope validation run. It owns one ScopeValidationInfo and hands it, with the
 * built configuration, to FileValidatorsHandler. Afterwards it exposes the results and the
 * extension-failure report rows.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Configuration;
using Miberia.Snow.ScopeValidator.Results;
using Miberia.Snow.ScopeValidator.ValidatorsHandlers;

namespace Miberia.Snow.ScopeValidator;

public class ValidatorInfoCollector
{
    private const string FileTypeReason = "File Type";

    private ScopeValidationInfo scopeValidationInfo;
    /// <summary>
    /// Null until ExecuteValidations runs, so GetInvalidExtensionFiles must be called after it.
    /// </summary>
    private IEnumerable<UnassessedScopeFileRow> filesOutOfScopeRows;
    public ValidatorInfoCollector()
    {
        scopeValidationInfo = new ScopeValidationInfo();
    }

    public void ExecuteValidations(WorkerExecutionParameters workerExecutionParameters, SnowConfiguration snowConfiguration, ref SingleProgressDescriptor scopeValidationProgressDescriptor)
    {
        var scopeValidatorConfiguration = new ScopeValidatorConfiguration(workerExecutionParameters, snowConfiguration);
        // A second call adds to the same sets instead of starting fresh.
        FileValidatorsHandler.GenerateValidations(scopeValidatorConfiguration, ref scopeValidationInfo, ref filesOutOfScopeRows, ref scopeValidationProgressDescriptor);
    }

    public ScopeValidationResults GetScopeValidationsResults() => new(scopeValidationInfo);

    /// <summary>
    /// Filters on the reason text that FilesOutOfScopeInfo writes.
    /// </summary>
    public IEnumerable<UnassessedScopeFileRow> GetInvalidExtensionFiles()
        => filesOutOfScopeRows.Where(x => x.Reason.Equals(FileTypeReason));
}
