/*
 * Holds default setting values and is excluded from coverage; both script and PL targets default
 * to SnowScript, and the session mode defaults to Tera, not Undefined, the enum's 0 member.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Constants;

[ExcludeFromCodeCoverage]
public static class ConfigDefaultValues
{
    public const TargetLanguages ScriptsTargetLanguageDefault = TargetLanguages.SnowScript;
    public const TargetLanguages PLTargetLanguageDefault = TargetLanguages.SnowScript;
    public const string DefaultTargetLag = "1 day";
    public const string DefaultWarehouse = "UPDATE_DUMMY_WAREHOUSE";
    public const string ProjectName = "CUSTOMER";
    public const bool DefaultUseCollateForCaseSpecification = false;
    public const TdSessionMode TdSessionModeDefault = TdSessionMode.Tera;
}
