/*
 * Holds option names built with nameof, so each value equals its member name. SplitPeriodDataType
 * and DisableTopologicalLevelReorder have the same values as MigrationVariableKey's
 * SplitPeriodDatatype and DisableTopologicalLevelReorder, so a lookup by either member finds the
 * same string.
 */
namespace Miberia.Snow.Constants;

public static class TdConversionOption
{
    public const string CharacterToApproximateNumber = nameof(CharacterToApproximateNumber);
    public const string DefaultDateFormat = nameof(DefaultDateFormat);
    public const string DefaultTimeFormat = nameof(DefaultTimeFormat);
    public const string DefaultTimestampFormat = nameof(DefaultTimestampFormat);
    public const string DefaultTimezoneFormat = nameof(DefaultTimezoneFormat);
    public const string ReplaceDeleteAllToTruncate = nameof(ReplaceDeleteAllToTruncate);
    public const string SplitPeriodDataType = nameof(SplitPeriodDataType);
    public const string BteqTargetLanguage = nameof(BteqTargetLanguage);
    public const string DisplaceDatabaseAsSchema = nameof(DisplaceDatabaseAsSchema);
    public const string GenerateStoredProcedureTags = nameof(GenerateStoredProcedureTags);
    public const string DisableTopologicalLevelReorder = nameof(DisableTopologicalLevelReorder);
    public const string SessionMode = nameof(SessionMode);
    /// <summary>
    /// Use and Disable are two separate keys with opposite names, and nothing here ties one to the
    /// other; the use default, false, lives in ConfigDefaultValues.
    /// </summary>
    public const string UseCollateForCaseSpecification = nameof(UseCollateForCaseSpecification);
    public const string DisableCollateForCaseSpecification = nameof(DisableCollateForCaseSpecification);
}
