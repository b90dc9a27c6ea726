/*
 * Holds the code processor's shared state and runs scope validation. The progress descriptors here
 * are created by InitializeProgressDescriptors in the constructor, and they must exist before
 * ValidateScope or Execute runs. ValidateScope runs the collector's checks, records the
 * out-of-scope results in _scopeValidationSummary (which Execute later hands to its TaskManager),
 * and returns the collector's results. Disposal only marks the instance as disposed, and Cancel is
 * unsupported.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Assessment;
using Miberia.Snow.ScopeValidator;
using System;

namespace ParameterValidation
{

    public partial class SnowCodeProcessor
    {
        /// <summary>
        /// Set by Dispose2, so later Dispose calls change nothing further.
        /// </summary>
        private bool disposedValue;
        private SingleProgressDescriptor referenceLoadingProgressDescriptor;
        private SingleProgressDescriptor filesEnumProgressDescriptor;
        private SingleProgressDescriptor conversionMappingsProgressDescriptor;
        private SingleProgressDescriptor conversionProgressDescriptor;
        private CompoundProgressDescriptor conversionLongProgressDescriptor;
        private SingleProgressDescriptor scopeValidationProgressDescriptor;
        private SingleProgressDescriptor utilityProgressDescriptor;
        private readonly string _name;
        private Miberia.Snow.Common.ScopeValidationSummary _scopeValidationSummary;
        private ILogger _logger;
        private readonly IDependencyGraph _dependencyGraph;

        public IDependencyGraph GetDependencyGraph()
        {
            return _dependencyGraph;
        }

        public ILogger Logger { 
            get {
                return _logger;
            } 
            set {
                _logger = value;
            } 
        }

        public void Cancel()
        {
            // Always throws, so callers cannot stop a running conversion through this method.
            throw new NotSupportedException();
        }

        protected virtual void Dispose2(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose2(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Validates the scope of the conversion process.
        /// </summary>
        /// <param name="workerExecutionParameters">Worker parameter settings.</param>
        /// <returns>Code processor scope validation result.</returns>
        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
        {
            scopeValidationProgressDescriptor.UpdateState(ProgressStatus.Running);
            var collector = new ValidatorInfoCollector();
            try
            {
                // The descriptor is passed by ref, so the collector may replace the field with
                // another instance. The Done and Error updates below then go to whatever instance
                // it left there.
                collector.ExecuteValidations(workerExecutionParameters, _snowConfiguration, ref scopeValidationProgressDescriptor);
                scopeValidationProgressDescriptor.UpdateState(ProgressStatus.Done);
            }
            catch
            {
                scopeValidationProgressDescriptor.UpdateState(ProgressStatus.Error);
            }
            var scopeValidationResults = collector.GetScopeValidationsResults();
            var invalidExtensionFiles = collector.GetInvalidExtensionFiles();
            _scopeValidationSummary.SetOutOfScopeValues(scopeValidationResults.GetScopeValidationInfo(), invalidExtensionFiles);
            return collector.GetScopeValidationsResults();
        }
    }
}
