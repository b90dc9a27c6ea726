using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Interface for ETL SQL processing services
/// </summary>
public interface IEtlSqlProcessor
{
    /// <summary>
    /// Complete SQL transformation pipeline: ANSI Parse → SQL Transformation → String Conversion
    /// </summary>
    /// <param name="code">Original SQL code</param>
    /// <param name="implicitScope">Optional default scope/schema for unqualified table names</param>
    /// <param name="etlVariablePlaceholderMapping">Maps ETL pre-migrated string placeholders back to dotted names for FQN detection</param>
    /// <param name="implicitLineageContext">
    /// Optional ETL-component lineage identifier (e.g. <c>CI_eBill</c>). When set, the
    /// transformed source emits a <c>/*@!SSCID:&lt;name&gt;*/</c> tag at the FROM/JOIN
    /// insertion points so the EtlToDbt orchestrator can partition lineage data per
    /// source (VariableOnlySource / OleDbTable / SqlStatementSource).
    /// </param>
    /// <returns>Tuple of (Transformed SQL AST source, migration issues encountered) ready for output</returns>
    (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformSqlQuery(
        string code,
        string currentFileName,
        string implicitScope = null,
        string implicitLineageContext = null,
        Dictionary<string, string> etlVariablePlaceholderMapping = null
    );

    /// <summary>
    /// Overload variant exposing <c>knownLobColumnTypes</c> so the caller can supply
    /// per-source <c>{var → {undotted_col → SqlType}}</c> struct hints that take priority over
    /// the resolved SsisLineage during the transform pass. Used by the ETL→dbt component
    /// extractor to thread ETLDataFlow's LOB maps into ETLSqlComponent's transformation flow
    /// (which runs first in the orchestrator under the ETL-out-first architecture).
    /// </summary>
    /// <param name="knownLobColumnTypes">
    /// Optional extra LOB lookup layered below the resolved SsisLineage. Callers that
    /// can compute a per-var struct column map (<c>{TMP, {undotted_col → SqlType}}</c>)
    /// can pass it here; the processor will dispatch to ScaiState for each placeholder and
    /// forward results into <c>SnowflakeContext.KnownLobColumnTypes</c>. <c>null</c>
    /// (or an empty dict) skips struct registration and preserves the existing behaviour.
    /// </param>
    (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformSqlQuery(
        string code,
        string currentFileName,
        string implicitScope,
        string implicitLineageContext,
        Dictionary<string, string> etlVariablePlaceholderMapping,
        IReadOnlyDictionary<string, SqlType> knownLobColumnTypes
    );

    /// <summary>
    /// Overload for output-only lineage contexts. The output AST still carries the
    /// component tag, while query-step Lineage/ASTLineage validations are skipped.
    /// </summary>
    (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformOutputOnlySqlQuery(
        string code,
        string currentFileName,
        string implicitLineageContext = null)
    {
        // The default body fills the five-argument overload with a null scope and a null
        // placeholder mapping, so unqualified tables get no default schema and no ETL placeholders
        // are mapped back to dotted names. Nothing here skips the Lineage or ASTLineage
        // validations; an implementation that must skip them has to override this member. Passing
        // a null lineage context drops the component tag from the output as well.
        return TransformSqlQuery(
            code,
            currentFileName,
            null,
            implicitLineageContext,
            null
        );
    }

    /// <summary>
    /// Side-build overload of TransformSqlQuery: returns the transformed (migrated) AST
    /// without recording any issues on the current ConversionContext. Used by callers
    /// (e.g., lineage builders) that need a parallel cached transform of the same source
    /// and don't want to duplicate the recording side effects.
    /// See TransformedSqlSourceCache for the consumer pattern.
    /// </summary>
    AstSource TransformSqlQueryForLineageOnly(
        string code,
        string currentFileName,
        string implicitLineageContext,
        string implicitScope = null
    );

    /// <summary>
    /// Parse SQL source into AST representation
    /// </summary>
    /// <param name="code">SQL code to parse</param>
    /// <returns>Parsed AST source</returns>
    AstSource ParseSqlQuery(string code, string currentFileName);

    /// <summary>
    /// Parse SQL without running semantic analysis (no symbol resolution, no lineage).
    /// Used for paths that only need tokens and ETL
    /// variable extraction (for example DS, FTP, and Email command text), not AST transformation.
    /// Callers wanting legacy A→Script/B/C lineage from the migrated output can feed the caller's
    /// component name to TransformedSqlSource.FindSources(). Native query sources instead
    /// resolve their per-output LIN at the closing query node.
    /// </summary>
    AstSource ParseSqlQueryWithoutSemantics(string code, string currentFileName);

    /// <summary>
    /// Get current SQL language name for logging and diagnostics
    /// </summary>
    string CurrentLanguageName { get; }
}
