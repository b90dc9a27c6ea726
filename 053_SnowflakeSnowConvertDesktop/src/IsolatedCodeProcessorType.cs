namespace Snowflake.SnowConvertDesktop;

/// <summary>
/// The numeric values are explicit so that stored or passed integers keep their meaning.
/// </summary>
public enum IsolatedCodeProcessorType {
    Python = 0,
    Dummy = 1
}
