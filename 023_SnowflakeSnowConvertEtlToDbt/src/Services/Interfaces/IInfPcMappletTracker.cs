namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service for tracking mapplets across converted mappings.
/// Tracks scripting bodies (each procedure wraps its scripting expressions in a single
/// TRY/CATCH block, commenting failed and passed READ_FROM_ENV markers), as well as
/// whether each mapplet procedure declares a scope parameter in its signature.
/// Both directions track per folder-qualified procedure name because the
/// generated SP takes its name from the containing folder (via
/// <c>MappletProcedureName</c>).
/// </summary>
public interface IInfPcMappletTracker
{
    /// <summary>
    /// Sets the scripting body kind for a mapplet, as part of its qualified procedure name.
    /// </summary>
    void SetScriptingBodyKind(MappletKey key, MappletBodyKind kind);

    /// <summary>
    /// Gets the scripting body kind for a mapplet by its qualified procedure name.
    /// </summary>
    bool TryGetScriptingBodyKind(MappletKey key, out MappletBodyKind kind);

    /// <summary>
    /// Registers whether the mapplet procedure (qualified by its containing folder)
    /// declares a scope parameter in its signature.
    /// </summary>
    void SetHasScopeParameter(string qualifiedProcedureName, bool hasScopeParameter);

    /// <summary>
    /// Gets the recorded scope parameter flag for the mapplet procedure
    /// (qualified by its containing folder). Returns <c>false</c> for unregistered names.
    /// </summary>
    bool HasScopeParameter(string qualifiedProcedureName);
}
