// Written from its callers (no file of the first commit holds it): ReusableMacroTranslationProcessor's, InformaticaExpressionTranslator's and DsxPxPivotVerticalTranslator's issue names, the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Each member is a const alias for an existing IssueName entry. Callers therefore compile in the
/// IssueName value itself, so the alias name never reaches the output. Changing a mapping takes
/// effect in another assembly only after that assembly is rebuilt.
/// </summary>
public static class EtlIssues
{
    /// <summary>
    /// PivotDynamicNotGenerated and the next alias resolve to the same IssueName. Issues raised
    /// through either one carry identical names and cannot be told apart downstream.
    /// </summary>
    public const IssueName PivotDynamicNotGenerated = IssueName.PivotUnpivotNotSupportedCases;
    public const IssueName PivotToDbtNotSupported = IssueName.PivotUnpivotNotSupportedCases;
    public const IssueName PivotPassThroughUnmatchedKeys = IssueName.SSISPivotPassThroughUnmatched;
    /// <summary>
    /// Because this is a const, it can be used wherever an IssueName constant is required, such as
    /// a switch case label. The same holds for every alias here.
    /// </summary>
    public const IssueName ScriptComponentAssignmentsNotTranslated = IssueName.SSISExpressionCannotBeConverted;
    public const IssueName CharacterMapOperationNotSupported = IssueName.SSISCharacterMapOperationNotSupported;
    public const IssueName ReusableTransformationUsedMultipleTimes = IssueName.InformaticaPcReusableTransformationDuplicated;
    public const IssueName ConceptNotSupported = IssueName.InformaticaPcFunctionNotConverted;
    public const IssueName FunctionConceptNeedsToBeDefined = IssueName.InformaticaPcPowerNegativeBaseNonIntegerExponent;
    public const IssueName AbortFunctionNotImplemented = IssueName.InformaticaPcAbortFunctionNotSupported;
    public const IssueName ErrorFunctionNotImplemented = IssueName.InformaticaPcErrorFunctionNotSupported;
    public const IssueName ElementHasTransactionScope = IssueName.InformaticaPcSorterTransactionScope;
    public const IssueName CaseSensitiveSurvivorTie = IssueName.InformaticaPcSorterDistinctCaseInsensitiveSurvivor;
    public const IssueName LookupUnknownConditionFound = IssueName.InformaticaPcLookupConditionNotFullyConverted;
    public const IssueName LookupUnsupportedMultipleMatchValue = IssueName.InformaticaPcConnectedLookupUseAllValuesFanOut;
    public const IssueName LookupOutputNewLookupRowNotImplemented = IssueName.InformaticaPcDynamicLookupCacheGenerated;
    public const IssueName LookupCaseInsensitiveStringComparison = IssueName.InformaticaPcConnectedLookupCaseInsensitiveStringComparison;
    public const IssueName LookupSqlOverrideNotImplemented = IssueName.LookupOverrideUnparseable;
    public const IssueName LookupSqlFilterNotImplemented = IssueName.InformaticaPcLookupSourceFilterNotConverted;
    public const IssueName LookupTableOverrideUnresolvedVariable = IssueName.InformaticaPcLookupTableOverrideUsesUnresolvedVariable;
    /// <summary>
    /// This alias maps to a DataStage entry and is used by the vertical pivot translator when its
    /// ordering fallback applies.
    /// </summary>
    public const IssueName PxPivotStageOrderingFallbackApplied = IssueName.DataStagePivotVerticalOrderNotDeterministic;
}
