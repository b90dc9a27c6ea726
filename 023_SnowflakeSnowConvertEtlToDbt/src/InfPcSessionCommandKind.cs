namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Generator-only classification stamped by <c>ProjectInfPcSessionCommands</c> when lifting
/// a session's lifecycle <see cref="Snowflake.SnowConvert.InfPc.AST.InfPcCommand"/> into a
/// Snowflake-scripting procedure. Not AST-persisted: the parser keeps storing raw command
/// strings on <see cref="Snowflake.SnowConvert.InfPc.AST.InfPcSessionExtension"/>.
/// </summary>
public enum InfPcSessionCommandKind
{
    /// <summary>
    /// Chooses which lifecycle slot of the session the lifted command procedure fills.
    /// </summary>
    PreSession,
    PostSessionSuccess,
    PostSessionFailure
}
