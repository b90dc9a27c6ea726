namespace Snowflake.SnowConvert.Jobs.Controller;

/// <summary>
/// The engine that runs a code processor: the legacy child engines, or the Rust core ("scrat").
/// </summary>
public enum EngineKind
{
    Legacy,
    Rust,
}
