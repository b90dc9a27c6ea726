namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Selects the exact-semantics Snowflake action available for a fully consumed
/// native DBMS_SQL protocol.
/// </summary>
public enum OraDbmsSqlRewriteKind
{
    /// <summary>No safe rewrite is justified; the source text is preserved.</summary>
    None,

    /// <summary>The complete cursor lifecycle produced no remaining executable action.</summary>
    RemovedCall,

    /// <summary>A static unnamed DDL call maps exactly to <c>EXECUTE IMMEDIATE</c>.</summary>
    ParseDdl,

    /// <summary>A static unnamed DML call maps exactly to <c>EXECUTE IMMEDIATE</c>.</summary>
    ParseDml,

    /// <summary>The complete lifecycle assembles a static DDL statement before execution.</summary>
    ExecuteDdl,

    /// <summary>The complete lifecycle assembles a static DML statement before execution.</summary>
    ExecuteDml,

    /// <summary>
    /// Applies to the cursor handle declaration, which the rewrite of the lifecycle also has to
    /// account for.
    /// </summary>
    HandleDeclaration
}
