/*
 * Holds option names built with nameof, so each value equals its member name;
 * DataTypeCustomization here has the same value as MigrationVariableKey.DataTypeCustomization, so
 * the two strings are interchangeable.
 */
namespace Miberia.Snow.Constants;

public static class OraConversionOption
{
    public const string OuterJoinsToOnlyAnsiSyntax = nameof(OuterJoinsToOnlyAnsiSyntax);
    public const string EnableRowIdConversion = nameof(EnableRowIdConversion);
    public const string DisableDateAsTimestamp = nameof(DisableDateAsTimestamp);
    public const string SplitPackages = nameof(SplitPackages);
    public const string DisableSynonym = nameof(DisableSynonym);
    public const string DisablePackagesAsSchemas = nameof(DisablePackagesAsSchemas);
    public const string DataTypeCustomization = nameof(DataTypeCustomization);
}
