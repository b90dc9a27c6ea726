// Written from their callers (no file of the first commit holds them): the issue names the DataStage translators ask
// for, each the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt
{
    /// <summary>
    /// Each constant is only an alias for an IssueName value. Because these are const fields, the
    /// value is compiled into every caller, so changing a right-hand side takes effect in another
    /// assembly only after that assembly is rebuilt.
    /// </summary>
    public static class DataStageIssues
    {
        public const IssueName DSF_PXFILTER_WHERE_CLAUSE_REFERENCES_UNRESOLVED_JOB_PARAMETER = IssueName.DataStageJobParameterDefaultUnresolved;
    }

    public static class ToDo
    {
        public const IssueName DsxTransformerPinPropertyUnmodeled = IssueName.DataStageTransformerPinPropertiesNotSupported;
        public const IssueName DsxTransformerOutputLinkLiveLoopCondition = IssueName.DataStageTransformerLoopNotSupported;
        public const IssueName DsxTransformerInputLinkDependency = IssueName.DataStageTransformerPinPropertiesNotSupported;
    }

    public static class DataStageIssuesList
    {
        /// <summary>
        /// A single alias, whose value differs from every other value in this file.
        /// </summary>
        public const IssueName ParameterizedDatasetNeedsDeriving = IssueName.DataStageTargetLocationParameterDriven;
    }

    public static class DataStageNotSupportedIssueList
    {
        public const IssueName DataStagePersistentDatasetWrite = IssueName.DataStageTableModelAlreadyDefined;
    }

    /// <summary>
    /// The source-side and target-side fixed-width names map to two different IssueName entries, so
    /// source and target reports stay distinct.
    /// </summary>
    public static class FlatFileStageIssues
    {
        public const IssueName SchemaFormatOptionUsesSfDefaultOrNeedsManualReview = IssueName.DataStageSequentialFileSourceFeatureNotSupported;
        public const IssueName SequentialFileSourceFixedWidthNotSupported = IssueName.DataStageSequentialFileSourceFixedWidthNotSupported;
        public const IssueName SequentialFileSourceWildcardPattern = IssueName.DataStageSequentialFileSourceWildcardPatternNotSupported;
        public const IssueName SequentialFileTargetFixedWidthNotSupported = IssueName.DataStageSequentialFileFixedWidthNotSupported;
        public const IssueName SequentialFileTargetSchemaFormatOptionNeedsManualReview = IssueName.DataStageSequentialFileFeatureNotSupported;
    }

    public static class DsxAssessmentReportingIssues
    {
        public const IssueName TceGeneratedTable = IssueName.DataStageFunnelOperatorNotSupported;
    }

    /// <summary>
    /// These four names map to four different IssueName values.
    /// </summary>
    public static class EtlToDbtIssues
    {
        public const IssueName CustomUpdateSqlParseWarning = IssueName.DataStageConnectorUpsertCustomSqlNotParsed;
        public const IssueName UpdateStrategyAppendOnly = IssueName.DataStageConnectorUpsertMissingKeyColumns;
        public const IssueName DsxAccessMethodHasNoSnowflakeEquivalent = IssueName.DataStageAccessMethodNotSupported;
        public const IssueName DsxConnectorPropertyParameterized = IssueName.DataStageConnectorTableIdentityParameterUnresolved;
    }
}

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.DataStage
{
    /// <summary>
    /// This class shares the simple name Issues with Snowflake.SnowConvert.Constants.Issues, so
    /// code that imports both namespaces must qualify which one it means.
    /// </summary>
    public static class Issues
    {
        /// <summary>
        /// These names are codes rather than descriptions, so each constant's meaning is read from
        /// the IssueName value on its right.
        /// </summary>
        public const IssueName SSC_EWI_ETFx0001 = IssueName.DataStageSequencerWarningTriggerNeverFires;
        public const IssueName SSC_EWI_ETFx0003 = IssueName.DataStageSequenceElementNotConverted;
        public const IssueName SSC_EWI_ETFx0004 = IssueName.DataStageTerminatorActivityStopRequestDiffers;
        public const IssueName SSC_EWI_ETFx0005 = IssueName.DataStageValueFileSelected;
    }
}
