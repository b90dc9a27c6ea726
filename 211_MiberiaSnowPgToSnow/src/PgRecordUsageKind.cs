namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Categories of PL/pgSQL <c>RECORD</c>-variable use. Populated in
/// <c>PgTypeReferenceProcessor.Process()</c> by
/// <c>PgRecordUsageClassifier</c>; read by <c>ToSnowVisitor.VisitPLpgSQL_declvar()</c>
/// and the special-form expression visitors.
/// </summary>
public enum PgRecordUsageKind
{
    /// <summary>Not yet classified — treated as Decline by consumers.</summary>
    Unclassified,

    /// <summary>Rewrite RECORD → VARIANT per PG semantics; redirect loop source; record as capability gap.</summary>
    Elide,

    /// <summary>Rewrite RECORD → TABLE(<c>__VALUE</c> VARIANT) for FOREACH iteration.</summary>
    AsResultset,

    /// <summary>Keep RECORD as-is (no rewrite, no gap, no Flow TODO). The classic escape hatch.</summary>
    Decline,

    /// <summary>Reserved for future evolution (today maps to Decline-with-TODO).</summary>
    DynamicFor,

    /// <summary>
    /// RECORD decl that mirrors an EXCEPTION handler's <c>GET STACKED DIAGNOSTICS</c>
    /// target record. Skipped from PG-side rewriting — the Flow Script generator emits
    /// a parallel <c>FlowRecordDeclGenerator.Visit(PLpgSQL_stmt_getdiag)</c> declaration
    /// instead, which respects Snowflake Scripting strict-keyword rules.
    /// </summary>
    CaptureHandlerField
}
