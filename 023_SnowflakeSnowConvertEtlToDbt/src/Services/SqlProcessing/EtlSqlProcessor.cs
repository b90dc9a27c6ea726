/*
 * Parses embedded ETL SQL with the dialect's SnowConvert light service, decorates the AST with
 * assessment marks, converts it and gathers the EWI issue codes found on the converted tree. All
 * three public TransformSqlQuery/TransformOutputOnlySqlQuery entry points funnel into the private
 * Transform, which either returns the converted builder with its EWIs or throws
 * NotSupportedException when parsing or conversion fails. When an implicit scope is given, the
 * database-qualifying rewrite runs twice, once on the parsed tree and once on the converted
 * output. The parse-only and lineage-only methods return null on a failed parse instead of
 * throwing.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.SnowConvert.API;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

[Export(typeof(IEtlSqlProcessor))]
public class EtlSqlProcessor : IEtlSqlProcessor
{
    private readonly ISnowConvertLight snowConvertLightForCurrentDialect;
    private readonly SourceLanguage sourceLanguage;

    /// <summary>
    /// MEF supplies the dialect's language and light service, so one instance serves one source
    /// dialect.
    /// </summary>
    [ImportingConstructor]
    public EtlSqlProcessor(SourceLanguage sourceLanguage, ISnowConvertLight snowConvertLightForCurrentDialect)
    {
        this.sourceLanguage = sourceLanguage;
        this.snowConvertLightForCurrentDialect = snowConvertLightForCurrentDialect;
    }

    public string CurrentLanguageName => sourceLanguage.ToString();

    public AstSource? ParseSqlQuery(string code, string currentFileName)
    {
        return snowConvertLightForCurrentDialect.ParseAndLoad(code, out var outputAst, currentFileName)
            ? outputAst
            : null;
    }

    /// <summary>
    /// Same contract as ParseSqlQuery but calls Parse instead of ParseAndLoad.
    /// </summary>
    public AstSource? ParseSqlQueryWithoutSemantics(string code, string currentFileName)
    {
        return snowConvertLightForCurrentDialect.Parse(code, out var outputAst, currentFileName)
            ? outputAst
            : null;
    }

    /// <summary>
    /// Lineage-only path: it marks the lineage context and qualifies names but never converts,
    /// marks the AST ephemeral or records the scope name.
    /// </summary>
    public AstSource? TransformSqlQueryForLineageOnly(string code, string currentFileName, string implicitLineageContext, string? implicitScope = null)
    {
        if (!snowConvertLightForCurrentDialect.ParseAndLoad(code, out var outputAst, currentFileName))
        {
            return null;
        }

        var outputBuilder = outputAst.ToBuilder();
        AssessmentDecorations.MarkAsEtlEmbeddedSql(outputBuilder.Root, outputBuilder, implicitLineageContext);
        // The return value is not needed because the rewriter stores its new root back on
        // outputBuilder.
        if (implicitScope != null) EtlSqlImplicitScopeRewriter.AddImplicitDatabase(outputBuilder, implicitScope);
        return outputBuilder.ToSource();
    }

    /// <summary>
    /// Convenience overload; it passes no LOB column types and leaves the output-only flag off.
    /// </summary>
    public (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformSqlQuery(
        string code, string currentFileName, string? implicitScope = null,
        string? implicitLineageContext = null, Dictionary<string, string>? etlVariablePlaceholderMapping = null) =>
        Transform(code, currentFileName, implicitScope, implicitLineageContext, etlVariablePlaceholderMapping, null, false);

    public (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformSqlQuery(
        string code, string currentFileName, string? implicitScope,
        string? implicitLineageContext, Dictionary<string, string>? etlVariablePlaceholderMapping,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes) =>
        Transform(code, currentFileName, implicitScope, implicitLineageContext, etlVariablePlaceholderMapping, knownLobColumnTypes, false);

    /// <summary>
    /// Output-only SQL gets no implicit scope and no placeholder mapping, only the output-only mark
    /// and an optional lineage context.
    /// </summary>
    public (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) TransformOutputOnlySqlQuery(
        string code, string currentFileName, string? implicitLineageContext = null) =>
        Transform(code, currentFileName, null, implicitLineageContext, null, null, true);

    private (AstSourceBuilder output, IEnumerable<(IssueName code, object[] args)> ewiCodes) Transform(
        string code, string currentFileName, string? implicitScope,
        string? implicitLineageContext, Dictionary<string, string>? etlVariablePlaceholderMapping,
        IReadOnlyDictionary<string, SqlType>? knownLobColumnTypes, bool outputOnly)
    {
        var ewiCodes = new List<(IssueName code, object[] args)>();
        if (snowConvertLightForCurrentDialect.ParseAndLoad(code, out var outputAst, currentFileName))
        {
            var outputBuilder = outputAst.ToBuilder();
            // Every decoration reads outputBuilder.Root at the moment it runs, which is why the
            // ephemeral mark further down comes after the scope rewrite.
            if (outputOnly) AssessmentDecorations.MarkAsOutputOnlySql(outputBuilder.Root, outputBuilder);
            if (implicitLineageContext != null) AssessmentDecorations.MarkAsEtlEmbeddedSql(outputBuilder.Root, outputBuilder, implicitLineageContext);
            if (implicitScope != null)
            {
                AssessmentDecorations.SetImplicitScopeName(outputBuilder.Root, outputBuilder, implicitScope);
                EtlSqlImplicitScopeRewriter.AddImplicitDatabase(outputBuilder, implicitScope);
            }
            if (etlVariablePlaceholderMapping != null)
                AssessmentDecorations.SetEtlVariablePlaceholderMapping(outputBuilder, etlVariablePlaceholderMapping);
            // Declared types are recorded only when the caller passed the
            // EtlVariablePlaceholderMapping subclass; a plain Dictionary still gets its mapping
            // set but no types.
            if (etlVariablePlaceholderMapping is EtlVariablePlaceholderMapping cleanMapping)
                AssessmentDecorations.SetEtlVariablePlaceholderTypes(outputBuilder, cleanMapping.DeclaredTypes);
            if (knownLobColumnTypes != null)
                AssessmentDecorations.SetEmbeddedLobColumnTypes(outputBuilder, knownLobColumnTypes);
            // Marked last (the scope rewrite may replace the root): an embedded statement is written only
            // inside its ETL output, never as a file of its own.
            AssessmentDecorations.MarkAsEphemeral(outputBuilder.Root, outputBuilder);
            var astOuput = outputBuilder.ToSource();
            if (snowConvertLightForCurrentDialect.Convert(astOuput, out AstSourceBuilder output, 0, 0, 0))
            {
                // EWIs are collected before the second scope rewrite, so they reflect the tree
                // exactly as Convert produced it.
                AddEwisToList(output, ewiCodes);
                // Re-applied to the post-conversion AST too, because SC re-emits CTEs as standalone statements.
                if (implicitScope != null) output = EtlSqlImplicitScopeRewriter.AddImplicitDatabase(output, implicitScope);
                return (output, ewiCodes);
            }
        }
        // Reached both when ParseAndLoad fails and when Convert fails, so callers cannot tell the
        // two apart from the message.
        throw new System.NotSupportedException("Unsupported embedded SQL query");
    }

    /// <summary>
    /// Visits each ICompound node of the converted tree and appends every EWI decoration found on
    /// it, in traversal order.
    /// </summary>
    private void AddEwisToList(AstSourceBuilder astSourceBuilder, List<(IssueName code, object[] args)> ewiCodes)
    {
        new Searcher
        {
            Spec = Spec.New<ICompound>(
                compound =>
                {
                    foreach(var ewi in AssessmentDecorations.GetDecorationEwis(compound, astSourceBuilder))
                    {
                        // A null argument list becomes an empty array, so consumers never receive
                        // null args.
                        ewiCodes.Add((ewi.IssueName, ewi.EwiDescriptionArguments?.ToArray() ?? System.Array.Empty<object>()));
                    }
                },
                null, null, null, null)
        }.Execute(astSourceBuilder.Root);
    }
}
