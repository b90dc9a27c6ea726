/*
 * Turns the translation results of a reusable transformation either into a shared dbt macro plus a
 * call to it, or, when the macro path is not taken, into the same results with a duplication issue
 * attached to each intermediate query. Process picks the path. GenerateReusableMacroResults builds
 * the macro only when the tracker grants a claim for its name, and it builds a MacroCallForDbt in
 * every case. FormatMacroBody rewrites a single upstream ref into an inbound source called
 * "source_data" and adds placeholder projections. The tracker is the state shared across calls: it
 * maps reusable names to folders and grants the macro-generation claim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class ReusableMacroTranslationProcessor
{
    /// <summary>
    /// The returned array is either a new array from the macro path or the caller's own results
    /// array, whose intermediate queries may have been replaced in place.
    /// </summary>
    public static ITranslationResult[] Process(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IEtlIrElementToDbtArtifactTranslator translator,
        ITranslationResult[] results,
        IInfPcReusableTransformationTracker? reusableTransformationTracker)
    {
        // A translator that does not implement IReusableMacroPolicy allows both the macro and
        // duplication reporting by default.
        var allowsReusableMacro = translator is not IReusableMacroPolicy policy ||
            policy.ShouldGenerateReusableMacro(transformation, context, reusableTransformationTracker);
        var reportDuplication = translator is not IReusableMacroPolicy duplicationPolicy ||
            duplicationPolicy.ShouldReportReusableDuplication(transformation, context, reusableTransformationTracker);
        var reusableTransformationName = GetReusableTransformationName(transformation);

        // The macro path needs all four conditions. If the tracker has no folder for the formatted
        // name, control falls through to duplication reporting.
        if (allowsReusableMacro &&
            transformation.IsReusable &&
            reusableTransformationTracker != null &&
            reusableTransformationTracker.TryGetFolderForTransformation(
                InfPcNameUtilities.GetFormattedFullNameForDdl(reusableTransformationName),
                out var folderName))
        {
            return GenerateReusableMacroResults(
                transformation,
                context,
                results,
                folderName,
                reusableTransformationTracker);
        }

        // UnsupportedTransformation results are left untouched even when reusable. Non-query
        // results are skipped by the loop below.
        if (transformation.IsReusable &&
            transformation is not UnsupportedTransformation &&
            reportDuplication)
        {
            for (var i = 0; i < results.Length; i++)
            {
                if (results[i] is not IntermediateQueryForDbt intermediateResult)
                {
                    continue;
                }

                var query = context.AddIssueToElement(
                    intermediateResult.SqlQueryAst,
                    EtlIssues.ReusableTransformationUsedMultipleTimes);

                // Writes back into the caller's array, so the caller sees the issue even without
                // using the return value.
                results[i] = intermediateResult with { SqlQueryAst = query };
            }
        }

        return results;
    }

    private static ITranslationResult[] GenerateReusableMacroResults(
        Transformation transformation,
        IEtlIrToDbtContext context,
        ITranslationResult[] normalResults,
        string folderName,
        IInfPcReusableTransformationTracker reusableTransformationTracker)
    {
        // Output order is the macros first, then the single macro call, then every result that is
        // not an intermediate query.
        var results = new List<ITranslationResult>();
        var macroName = InfPcNameUtilities.GetFormattedFullNameForDdl(GetReusableTransformationName(transformation));
        var hasRewrittenInboundSource = false;

        // When the claim is not granted, no macro body is emitted here. The else branch still
        // checks for a single upstream ref so that the call binds inputs the same way the macro
        // body would.
        if (normalResults.OfType<IntermediateQueryForDbt>().Any() &&
            reusableTransformationTracker.TryClaimMacroGeneration(macroName))
        {
            var inputPortNames = transformation.InputColumns
                .Select(column => column.Name)
                .ToList();

            foreach (var result in normalResults.OfType<IntermediateQueryForDbt>())
            {
                var resolvedMacroName = "shared_models__" + macroName;
                var hasInputs = transformation.InputColumns.Count > 0;
                var (macroBody, inboundSourceUsed) = FormatMacroBody(result, hasInputs, inputPortNames);
                // With several intermediate queries, only the last one's outcome decides whether
                // inputs are bound on the call.
                hasRewrittenInboundSource = inboundSourceUsed;
                var parameters = Array.Empty<string>();
                if (hasInputs)
                {
                    // A macro for a transformation with no input columns takes no parameters.
                    parameters = ["inbound_sources = {}"];
                }

                // Without an override context the defining folder formats from an empty string, so
                // the macro is usually treated as cross-package and gets folderName as its
                // package.
                var definingFolderName = InfPcNameUtilities.GetFormattedFullNameForDdl((context as IInfPcDbtOverrideContext)?.FolderName ?? string.Empty);
                var isCrossPackage = !string.Equals(
                    folderName,
                    definingFolderName,
                    StringComparison.OrdinalIgnoreCase);
                var dbtMacro = new DbtMacro(resolvedMacroName, parameters, macroBody)
                {
                    Subfolder = "shared_models",
                    PackageName = isCrossPackage ? folderName : null
                };

                results.Add(dbtMacro);
            }
        }
        else if (normalResults.OfType<IntermediateQueryForDbt>().FirstOrDefault() is { } intermediateResult &&
            transformation.InputColumns.Count > 0)
        {
            hasRewrittenInboundSource = HasSingleUpstreamRef(intermediateResult.SqlQueryAst);
        }

        // For example, folderName "pkg" and macroName "m1" give "pkg.shared_models__m1". The macro
        // itself is named without the folder prefix.
        var resolvedUsageName = $"{folderName}.shared_models__{macroName}";
        var metadata = new DbtArtifactMetadata();
        Dictionary<string, MacroInputBinding>? inputBindings = null;
        if (hasRewrittenInboundSource)
        {
            var incomingEntity = context.GetIncomingEntity(transformation);
            // Without an incoming entity, the binding falls back to the transformation's own name
            // for both the source name and the ref.
            var sourceTransformationName = incomingEntity?.Element.Name ?? transformation.Name;
            var sourceModelReference = incomingEntity is not null
                ? "ref('" + context.GetFormattedSourceModelName(incomingEntity.Element, transformation) + "')"
                : "ref('" + sourceTransformationName + "')";

            var binding = new MacroInputBinding
            {
                SourceTransformationName = sourceTransformationName,
                SourceModelReference = sourceModelReference,
                ColumnMappings = BuildColumnMappings(transformation, context)
            };

            // Carry columns are copied only when the override context has an entry for this
            // transformation's name.
            if ((context as IInfPcDbtOverrideContext)?.CarryColumns?.TryGetValue(
                transformation.Name, out var carryColumnsAtApply) == true)
            {
                binding.CarryColumns = carryColumnsAtApply.ToList();
            }

            // The "source_data" key matches the inbound source name written into the macro body by
            // FormatMacroBody and the placeholders.
            inputBindings =
            new Dictionary<string, MacroInputBinding>
            {
                ["source_data"] = binding
            };
        }

        // Comments are taken from the first intermediate query and placed on the call, while
        // FormatMacroBody strips them from the macro body, so they appear at the call site rather
        // than inside the shared macro.
        var leadingComments = Sequence<IComment>.Empty;
        if (normalResults.OfType<IntermediateQueryForDbt>().FirstOrDefault() is { } sourceResult)
        {
            sourceResult.SqlQueryAst.ApplyToComments(comments =>
            {
                leadingComments = comments.Build();
            });
        }

        var macroApplication = new MacroCallForDbt(resolvedUsageName, macroName, transformation, metadata, inboundSources: inputBindings)
        {
            LeadingComments = leadingComments
        };

        results.Add(macroApplication);
        results.AddRange(normalResults.Where(result => result is not IntermediateQueryForDbt));
        return results.ToArray();
    }

    private static (string Body, bool HasInboundSourceRef) FormatMacroBody(
        IntermediateQueryForDbt query,
        bool hasInputs,
        IReadOnlyList<string> inputPortNames)
    {
        var body = query.SqlQueryAst.ApplyToComments(comments => comments.Clear());

        // Zero upstream refs, or two or more, leave the body's refs as they are and report no
        // inbound source.
        if (!hasInputs || !HasSingleUpstreamRef(query.SqlQueryAst))
        {
            return (DbtSqlFormatter.FormatSqlQuery(body), false);
        }

        body = DbtRefRewriter.RewriteSingleRefAsInboundSource(body, "source_data");
        body = RewriteMacroProjections(body, inputPortNames);
        return (DbtSqlFormatter.FormatSqlQuery(body), true);
    }

    /// <summary>
    /// Take(2) stops the search once a second ref is found, which is all that is needed to tell
    /// "exactly one" apart.
    /// </summary>
    private static bool HasSingleUpstreamRef(Zenletia.Common.AST.ICompound ast) =>
        DbtRefFinder.FindAll(ast).Take(2).Count() == 1;

    private static Zenletia.Common.AST.ICompound RewriteMacroProjections(
        Zenletia.Common.AST.ICompound ast,
        IReadOnlyList<string> inputPortNames)
    {
        // Projection rewriting applies only to a WITH query. Any other shape keeps its rewritten
        // ref but gets no placeholders.
        if (ast is not SqlWithCte sqlWithCte)
        {
            return ast;
        }

        var ctes = sqlWithCte.CTEs.ToList();
        // Only the first real CTE is rewritten, since it is the one assumed to read from the
        // inbound source. Its columns get a "__carry_columns_from_source__" placeholder.
        var firstCteIndex = ctes.FindIndex(cte => cte is SqlCommonTableExpression);
        if (firstCteIndex >= 0 && ctes[firstCteIndex] is SqlCommonTableExpression firstCte)
        {
            var rewrittenQuery = RewriteFirstSelect(
                firstCte.Query,
                inputPortNames,
                BuildCarryColumnsPlaceholder("__carry_columns_from_source__"));
            ctes[firstCteIndex] = firstCte.Copy(query: rewrittenQuery);
        }

        var finalStatement = sqlWithCte.Statement;
        // A final statement that is not a SELECT gets no passthrough placeholder.
        if (finalStatement is SqlSelect finalSelect)
        {
            finalStatement = AddProjection(
                finalSelect,
                BuildCarryColumnsPlaceholder("__carry_columns_passthrough__"));
        }

        return sqlWithCte.Copy(cTEs: ctes, statement: finalStatement);
    }

    /// <summary>
    /// Columns whose output name matches an input port, ignoring case, are replaced by
    /// __inbound_source_column__('source_data', port) AS port, using the port's own spelling; for
    /// example, output "AMT" with port "amt" becomes an alias "amt". A nested WITH is handled by
    /// recursing into its first CTE, and other query kinds return unchanged.
    /// </summary>
    private static ISqlDml RewriteFirstSelect(
        ISqlDml query,
        IReadOnlyList<string> inputPortNames,
        SqlExpr carryColumnsPlaceholder)
    {
        if (query is SqlSelect select)
        {
            var columns = select.SelectBody.Columns.ToList();
            for (var i = 0; i < columns.Count; i++)
            {
                var outputName = GetOutputName(columns[i]);
                if (outputName is null)
                {
                    continue;
                }

                var portName = inputPortNames.FirstOrDefault(name =>
                    string.Equals(name, outputName, StringComparison.OrdinalIgnoreCase));
                if (portName is not null)
                {
                    columns[i] = BuildInboundSourceColumn(portName);
                }
            }

            // The placeholder is appended after every column, whether or not any column was
            // replaced.
            columns.Add(carryColumnsPlaceholder);
            return select.Copy(selectBody: select.SelectBody.Copy(columns: columns));
        }

        if (query is SqlWithCte innerCte)
        {
            var ctes = innerCte.CTEs.ToList();
            var cteIndex = ctes.FindIndex(cte => cte is SqlCommonTableExpression);
            if (cteIndex >= 0 && ctes[cteIndex] is SqlCommonTableExpression cte)
            {
                ctes[cteIndex] = cte.Copy(
                    query: RewriteFirstSelect(cte.Query, inputPortNames, carryColumnsPlaceholder));
                return innerCte.Copy(cTEs: ctes);
            }
        }

        return query;
    }

    private static SqlSelect AddProjection(SqlSelect select, SqlExpr projection)
    {
        var columns = select.SelectBody.Columns.ToList();
        columns.Add(projection);
        return select.Copy(selectBody: select.SelectBody.Copy(columns: columns));
    }

    /// <summary>
    /// Gives the alias in canonical form when present, otherwise a bare name's text. Any other
    /// expression gives null and is never replaced.
    /// </summary>
    private static string? GetOutputName(SqlExpr expression) =>
        (expression as SqlExprAlias)?.Alias is { HasValue: true } alias
            ? alias.Value.Name.GetName(Miberia.AnsiSql.AST.NameFormat.Canonical)
            : (expression as SqlSingleNameExpr)?.Name.Text;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static SqlExpr BuildInboundSourceColumn(string portName) =>
        Sql.ExprAlias(
            Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("__inbound_source_column__")),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal("source_data"))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(portName))))),
            Sql.AsClause(Sql.SimpleName(Sql.Ident(portName)), aas: true));

    private static SqlExpr BuildCarryColumnsPlaceholder(string functionName) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(functionName)),
            Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(Sql.Literal("source_data")))));

    /// <summary>
    /// Maps each input port name to its upstream column name, case-insensitively. Ports without a
    /// mapping are left out rather than mapped to themselves.
    /// </summary>
    private static Dictionary<string, string> BuildColumnMappings(
        Transformation transformation,
        IEtlIrToDbtContext context)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        var portMappings = new Dictionary<string, (string UpstreamName, string CanonicalPortName)>(
            InformaticaPowerCenterTranslatorHelper.GetColumnNameMappings(transformation, context),
            StringComparer.OrdinalIgnoreCase);

        foreach (var column in transformation.InputColumns)
        {
            if (portMappings.TryGetValue(column.Name, out var portMapping))
            {
                result[column.Name] = portMapping.UpstreamName;
            }
        }

        return result;
    }

    /// <summary>
    /// Strips any qualifier from the declaration name, so "a.b.c" gives "c". A null declaration
    /// name falls back to the transformation's name.
    /// </summary>
    private static string GetReusableTransformationName(Transformation transformation)
    {
        if (transformation.DeclarationName is null)
        {
            return transformation.Name;
        }

        var dotIndex = transformation.DeclarationName.LastIndexOf('.');
        return dotIndex >= 0
            ? transformation.DeclarationName[(dotIndex + 1)..]
            : transformation.DeclarationName;
    }
}
