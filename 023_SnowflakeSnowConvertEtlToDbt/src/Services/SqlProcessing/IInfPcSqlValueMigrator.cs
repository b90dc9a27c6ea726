using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// T-SQL migration surface for raw values embedded in modeled ETL nodes.
/// </summary>
public interface IInfPcSqlValueMigrator
{
    /// <summary>
    /// Returns only the migrated SQL text; callers that need the issues raised during migration use
    /// MigrateWithIssues instead. Null variable definitions and a null scope name leave variable
    /// references and the implicit scope unresolved, as in the other overloads.
    /// </summary>
    string Migrate(
        string rawSql,
        string fileName,
        string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null);

    /// <summary>
    /// This overload also takes norvevexComments, which sits before the optional lineage name. A call
    /// that passes a list positionally in the third slot binds to this overload, while a string in
    /// that slot binds to the previous one. Passing a null list to this overload needs an explicit
    /// cast or a named argument, because a bare null in that position matches both overloads.
    /// </summary>
    string Migrate(
        string rawSql,
        string fileName,
        IReadOnlyList<string> norvevexComments,
        string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null);

    (string SqlText, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateWithIssues(
        string rawSql,
        string fileName,
        string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null);

    (string SqlText, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateWithIssues(
        string rawSql,
        string fileName,
        string lineageComponentName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions,
        string currentScopeName,
        IReadOnlyDictionary<string, SqlType> knownLobColumnTypes);

    (string SqlText,
     IReadOnlySet<string> IdentifiedSources,
     IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateWithSources(
        string rawSql,
        string fileName,
        Func<string, string> sourceNameSanitizer,
        IReadOnlyList<string> norvevexComments = null,
        string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null,
        Func<ICompound, ICompound> astTransform = null);

    /// <summary>
    /// Phased orchestration entry point — runs only the SMO-reachable SQL migration on
    /// <paramref name="rawSql"/>, identifies its sources, runs the caller-supplied
    /// <paramref name="astTransform"/> on the migrated AST while the SMO scope is still
    /// active (so any downstream <c>RefUdfCallHelper</c> calls land on the correct
    /// <c>ActiveRefUdfCallCollector</c>), handles any earlier implicit-scope recording, and
    /// returns a <see cref="SourceIdentificationResult"/> snapshot. The catalog parser
    /// harvest, converter, and registration-order checks happen in the orchestrator.
    /// </summary>
    /// <param name="rawSql">Raw ETL SQL text. May contain <c>$(...)$</c> placeholders
    /// and <c>--.infa:...</c> magic comments; the migrator handles the preprocessing
    /// internally.</param>
    /// <param name="fileName">File name recorded on issues for diagnostics.</param>
    /// <param name="sourceNameSanitizer">Per-catalog sanitizer for OLE-DB source names
    /// when registering them as tables. <c>null</c> skips the OLE-DB registration pass
    /// (used for callers like tSQLt that don't track OLE-DB sources).</param>
    /// <param name="lineageComponentName">ETL lineage tag emitted in migrated output for
    /// LIN correlation. <c>null</c> drops the tag (the orchestrator handles this).</param>
    /// <param name="astTransform">Run on the migrated <see cref="ICompound"/> AST while the
    /// SMO scope is still active. The range consumer uses this hook to drive source
    /// extraction while routing any <c>RefUdfCallHelper</c> emissions to the per-component
    /// <see cref="Snowflake.SnowConvert.EtlToDbt.Services.ReferencedUdfCallsPostProcessor"/>
    /// active during this call. <c>null</c> skips the transform (existing callers that
    /// don't need RefUdfCall capture).</param>
    /// <returns>Identification artifact whose <c>MigratedSql</c> preserves the flat path
    /// (<c>Artinsoft.Common.Extensions.ToScript()</c> output when a transform was supplied,
    /// or the doFirst/doLast byte-slice fallback when no transform was supplied).</returns>
    SourceIdentificationResult IdentifySources(
        string rawSql,
        string fileName,
        Func<string, string> sourceNameSanitizer,
        IReadOnlyList<string> norvevexComments = null,
        string lineageComponentName = null,
        Func<ICompound, ICompound> astTransform = null,
        SourceLanguage? dialect = null,
        Func<string, string> sourceOriginResolver = null);

    /// <summary>
    /// Variant accepting ETL package variable definitions and the active implicit scope;
    /// by default these are ignored and the call is forwarded to the overload without them.
    /// </summary>
    /// <param name="variableDefinitions">ETL package variable definitions for d/e/j
    /// rewrites against <c>V.&lt;NAME&gt;</c>. <c>null</c> when migration runs without
    /// variable substitution.</param>
    /// <param name="currentScopeName">Active implicit scope (e.g., <c>SSIS_PARAMETRIZATION</c>)
    /// for variable-reference resolution. <c>null</c> leaves scope unset.</param>
    SourceIdentificationResult IdentifySources(
        string rawSql,
        string fileName,
        Func<string, string> sourceNameSanitizer,
        IReadOnlyList<string> norvevexComments,
        string lineageComponentName,
        Func<ICompound, ICompound> astTransform,
        SourceLanguage? dialect,
        Func<string, string> sourceOriginResolver,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions,
        string currentScopeName)
        => IdentifySources(
            rawSql,
            fileName,
            sourceNameSanitizer,
            norvevexComments,
            lineageComponentName,
            astTransform,
            dialect,
            sourceOriginResolver);

    /// <summary>
    /// Inline-body counterpart of <see cref="IdentifySources(string, string, Func{string, string}, IReadOnlyList{string}, string, Func{ICompound, ICompound}, SourceLanguage?, Func{string, string})"/>:
    /// runs only the SMO
    /// migration phases on a single-statement node's infPC normalized body. Parses as
    /// T-SQL (and falls back to ANSI on parse failure), skips the script doc → mock file
    /// → compiler load → placeholder revert phases, and does not record OLE source names
    /// — each call's typed SELECTs produce Script lineage independent of the conn-mgr
    /// registry. Recording on the shared <see cref="ConversionContext"/> /
    /// <c>ActiveRefUdfCallCollector</c> is intentional (caller-owned scope).
    /// Issue codes are byte-identical to the lifecycle phases because they call the same
    /// underlying SMO transform directly. Callers serialize the result via
    /// <see cref="MigrateToScriptingBody"/> for the Scripting AST source.
    /// </summary>
    SourceIdentificationResult IdentifyHookBody(
        string rawSql,
        string fileName,
        string lineageComponentName = null);

    /// <summary>
    /// By default the variable definitions and the scope name are dropped and the call is forwarded
    /// to the three-argument IdentifyHookBody, so no d/e/j variable rewrites or scope resolution
    /// take place unless an implementation overrides this member. The same is true of the
    /// ten-argument IdentifySources overload, which forwards to the eight-argument form. Code that
    /// relies on variable substitution in hook bodies must therefore use an implementation that
    /// overrides this overload rather than inheriting the default body.
    /// </summary>
    SourceIdentificationResult IdentifyHookBody(
        string rawSql,
        string fileName,
        string lineageComponentName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions,
        string currentScopeName)
        => IdentifyHookBody(rawSql, fileName, lineageComponentName);

    /// <summary>
    /// Render the migrated AST captured by <paramref name="identification"/> as the
    /// flat Jinja-compatible string accepted by the existing
    /// DBT-out write path's <c>ETLCommon.GetValue</c> consumers. Routes through
    /// <c>ScriptTranslator.Translate</c> followed by the encoder pipeline at
    /// <c>TransformationPhaseCollector.GetFormattedResult</c>, which preserves ETL
    /// output segmentation across Jinja statement boundaries.
    /// </summary>
    /// <param name="identification">The artifact produced by <c>IdentifySources</c>.</param>
    /// <returns>Jinja-body string for ETL output <c>TSQLBody</c>.</returns>
    string MigrateToJinjaBody(
        SourceIdentificationResult identification,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null);

    /// <summary>
    /// Render the migrated AST captured by <paramref name="identification"/> as JS-
    /// compatible Scripting source for the Scripting AST node's <c>QueryValue</c>.
    /// Routes through <c>Artinsoft.Common.Compound.ToScript</c> on the captured AST.
    /// </summary>
    /// <param name="identification">The artifact produced by <c>IdentifySources</c>.</param>
    /// <returns>Scripting (JS-style) source for the Scripting node's QueryValue.</returns>
    string MigrateToScriptingBody(SourceIdentificationResult identification);
}
