namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Reports whether an Oracle SETROW action has sound Snowflake semantics.
/// </summary>
internal enum OraSetRowDisposition
{
    /// <summary>The declared object type supplies every exposed attribute.</summary>
    Expand,

    /// <summary>The object type could not be proven.</summary>
    Unsupported,

    /// <summary>The object type was not available.</summary>
    MissingObject
}
