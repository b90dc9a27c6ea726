namespace Snowflake.SnowConvert.SparkCommon.Utils.Enums;

/// <summary>
/// Byte-backed, so values must stay within 0 to 255. Unknown is 0 and is the default.
/// </summary>
public enum Origin : byte
{
    Unknown,
    BuiltIn,
    UserDefined,
    ThirdPartyLib,
    BuiltInPython,
    Source,
    User,
    SparkContext,
    // Origins the Scala symbol table (016) gives its symbols: loaded from the output of a conversion,
    // the language runtime, and the tool's own symbols.
    Output,
    Runtime,
    SnowConvert,
    Spark,
    // The origins of imports in the import usages inventory (050's dependency calculators).
    UserCode,
    ThirdParty,
    // The other origins of the import usages (146 ImportUsagesCalculator).
    Other,
    // The Scala symbols of the common libraries (022 SclCollectorBase: supported in Snowpark's Anaconda channel).
    Common,
    // The third-party origin as the Python collectors (111) spell it.
    Third_Party = ThirdPartyLib,
    // The symbols the Python symbol table loads from the converted sources (111 ApiPackagesUtils).
    Ast = Source,
    THIRD_PARTY = ThirdPartyLib,
    None = Unknown,
    RepositoryFile = Source,
    InputCode = Source
}
