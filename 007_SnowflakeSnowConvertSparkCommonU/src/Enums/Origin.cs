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
    Spark
}
