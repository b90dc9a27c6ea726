/*
 * Translates an expression transformation into one dbt intermediate model, plus a second
 * error-output model when the transformation splits its error rows. Translate builds a CTE over
 * the incoming data, plans every output column, renders each plan through RenderColumn and
 * assembles the final select. In split mode it then appends a WHERE clause that drops redirected
 * rows. Issues queued on the transformation are stacked onto the result, and the model is
 * materialized as a table when unmapped all-zero ports were found. The error-output model applies
 * the same redirect predicates to a fresh input CTE, so both models test rows by the same
 * conditions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Exported through MEF under the translator interface, so it is discovered alongside the other
/// element translators.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class ExpressionTransformationTranslator
    : ExpressionTranslatorBase
{
    protected override ITranslationResult[] Translate(ExpressionTransformation exprTransformation, IEtlIrToDbtContext ctx)
    {
        var upstreamSelect = CreateCteFromInput(exprTransformation, ctx);
        // Derived output columns are emitted only for reusable transformations, and never while a
        // macro is being generated.
        var emitDerivedOutputColumns = exprTransformation.IsReusable && !ctx.IsGeneratingMacro;
        var (columnPlans, hasUnmappedAllZeroPorts) = BuildColumnPlans(exprTransformation, ctx, emitDerivedOutputColumns);
        var fromEntity = ctx.GetIncomingEntity(exprTransformation);
        var splitsRedirectedRows = DerivedColumnDispositionRules.ShouldSplit(exprTransformation.RedirectColumns);

        // Binds the context, output columns and variable references once, so column rendering,
        // redirect predicates and the error model all translate expression text in the same scope.
        SqlExpr Translate(string code) => TranslateExpression(code, ctx, exprTransformation.OutputColumns, exprTransformation.VariableReferences);

        var (derivedColumns, successExpressionsByColumn) = BuildRenderedColumns(
            columnPlans,
            plan => RenderColumn(plan, exprTransformation, ctx, fromEntity, splitsRedirectedRows, Translate));

        var cte = AssembleWithBody(exprTransformation, upstreamSelect, derivedColumns, successExpressionsByColumn, hasUnmappedAllZeroPorts);

        // In split mode the success output keeps only the Go rows.
        if (splitsRedirectedRows)
        {
            var redirectPredicates = DerivedColumnDispositionRules.BuildRedirectPredicates(
                exprTransformation.RedirectColumns,
                Translate);
            var successCondition = DataConvertDispositionRules.CombineRedirectPredicates(redirectPredicates);
            // The parentheses make NOT apply to the whole combined condition, whatever operators
            // join the predicates, so a row passes only when no redirect predicate holds for it.
            cte = AddWhereClause(cte, Sql.WhereClause(Sql.Not(Sql.ParenthesizedExpr(new SqlExpr[] { successCondition }))));
        }

        if (exprTransformation.IssuesToAdd.Count > 0)
        {
            cte = ctx.AddStackedIssuesToElement(cte, exprTransformation.IssuesToAdd);
        }

        var modelName = ctx.GetModelName(exprTransformation);
        // A null materialization leaves the model's default in place; the same metadata is reused
        // for the error-output model.
        DbtModelMaterialization? materialization = hasUnmappedAllZeroPorts ? DbtModelMaterialization.Table : null;
        var metadata = new DbtArtifactMetadata(null, materialization);
        List<ITranslationResult> results =
        [
            new IntermediateQueryForDbt(cte, modelName, exprTransformation, metadata)
        ];

        // The error-output model is appended after the main model, so the main model stays first
        // in the results.
        if (exprTransformation.HasSplitErrorOutput)
        {
            results.Add(CreateErrorOutputModel(exprTransformation, ctx, modelName, metadata, Translate));
        }

        return results.ToArray();
    }

    /// <summary>
    /// Returns the rendered select item together with a flag that tells the caller whether this
    /// column introduces its own alias rather than only repeating an upstream name.
    /// </summary>
    private (SqlExpr Expr, bool AliasEmitted) RenderColumn(
        ExpressionColumnPlan plan,
        ExpressionTransformation exprTransformation,
        IEtlIrToDbtContext ctx,
        Snowflake.SnowConvert.EtlToDbt.Dag.DagNode<Transformation>? fromEntity,
        bool splitsRedirectedRows,
        Func<string, SqlExpr> translate)
    {
        switch (plan.Kind)
        {
            case ExpressionColumnKind.Expression:
                {
                    var exprAlias = GetColumnExpressionAlias(
                        plan.ExpressionToTranslate!,
                        plan.AliasName,
                        ctx,
                        exprTransformation.OutputColumns,
                        exprTransformation.VariableReferences);

                    // A redirect column is matched by exact equality of its expression text with
                    // the planned expression; only the first match is used.
                    var redirect = exprTransformation.RedirectColumns.FirstOrDefault(column => column.Expression == plan.ExpressionToTranslate);
                    if (splitsRedirectedRows && redirect != null)
                    {
                        var successValue = DerivedColumnDispositionRules.BuildSuccessValue(redirect, translate);
                        // When no success value can be built, the plainly translated alias is
                        // kept.
                        if (successValue != null)
                        {
                            exprAlias = Sql.ExprAlias(successValue, Sql.AsClause(Sql.SimpleName(plan.AliasName), true));
                        }
                    }

                    // Each issue wraps the result of the previous one, so issues attach in list
                    // order.
                    foreach (var issue in plan.Issues)
                    {
                        exprAlias = ctx.AddIssueToElement(exprAlias, issue.Name, issue.Args);
                    }

                    return (exprAlias, AliasEmitted: true);
                }
            case ExpressionColumnKind.PassthroughUpstreamPort:
                {
                    // The column keeps its upstream name unchanged, which is why no new alias is
                    // reported.
                    SqlExpr passthroughExpr = Sql.SingleNameExpr(Sql.IdentMultipleLines(plan.AliasName));
                    return (AliasPassthrough(passthroughExpr, plan.AliasName), AliasEmitted: false);
                }
            case ExpressionColumnKind.PassthroughDefaultValue:
                {
                    // Default values are translated without output columns or variable references,
                    // so they cannot refer to other ports.
                    SqlExpr defaultValueExpr = ctx.TranslateExpression(plan.ExpressionToTranslate!, null, null);
                    return (AliasPassthrough(defaultValueExpr, plan.AliasName), AliasEmitted: true);
                }
            default:
                {
                    // A new alias is reported only when no live upstream passthrough was found and
                    // a fallback expression stands in for the column.
                    var (exprToUse, livePassthroughFound) = BuildFallbackExpr(exprTransformation, ctx, fromEntity, plan.OutputColumn!);
                    return (AliasPassthrough(exprToUse, plan.AliasName), AliasEmitted: !livePassthroughFound);
                }
        }
    }

    /// <summary>
    /// Hands the fallback helper two tests: whether an incoming entity is a phantom intermediate
    /// model, and whether it can supply an origin column for this output's name.
    /// </summary>
    private static (SqlExpr Expr, bool UsedLivePassthrough) BuildFallbackExpr(
        ExpressionTransformation exprTransformation,
        IEtlIrToDbtContext ctx,
        Snowflake.SnowConvert.EtlToDbt.Dag.DagNode<Transformation>? fromEntity,
        Column outputCol) =>
        BuildPassthroughFallback(
            outputCol.Name,
            fromEntity?.Element,
            ctx.GetIncomingEntities(exprTransformation),
            entity => ctx.GetReferencedModelKind(entity) == ReferencedModelKind.PhantomIntermediate,
            entity => ctx.GetOriginColumnName(entity, exprTransformation, outputCol.Name) != null);

    private static SqlExpr AliasPassthrough(SqlExpr exprToUse, string aliasName) =>
        Sql.ExprAlias(exprToUse, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(aliasName)), aas: true));

    private IntermediateQueryForDbt CreateErrorOutputModel(
        ExpressionTransformation exprTransformation,
        IEtlIrToDbtContext ctx,
        string modelName,
        DbtArtifactMetadata metadata,
        Func<string, SqlExpr> translate)
    {
        // Keeps only connected input columns and removes duplicate names without regard to case,
        // so "Amount" and "AMOUNT" yield a single column and the first one wins.
        var inputColumns = exprTransformation
            .InputColumns
            .Where(column => ctx.IsInputColumnConnected(exprTransformation, column))
            .Select(column => Sql.SingleNameExpr(column.Name))
            .DistinctBy(column => column.GetName(), StringComparer.OrdinalIgnoreCase);

        // Builds a new input CTE instead of reusing the success model, whose WHERE clause would
        // already have removed the redirected rows.
        var cte = CreateCteFromInput(exprTransformation, ctx);
        var redirectPredicates = DerivedColumnDispositionRules.BuildRedirectPredicates(
            exprTransformation.RedirectColumns,
            translate);

        return CreateSsisErrorOutputModel(
            exprTransformation,
            ctx,
            cte,
            inputColumns,
            redirectPredicates,
            IssuesHelper.IssueCodes.DerivedColumnErrorOutput,
            "Derived Column Error Output",
            modelName,
            metadata);
    }

    /// <summary>
    /// Adds the WHERE clause after the existing clauses of the final SELECT; any other kind of
    /// final statement throws, because there is no select body to extend.
    /// </summary>
    private static SqlWithCte AddWhereClause(SqlWithCte withCte, SqlWhereClause where)
    {
        if (withCte.Statement is not SqlSelect select)
        {
            throw new InvalidOperationException("Expected the Derived Column model to end in a SELECT.");
        }

        var selectClauses = select.SelectBody.SelectBodyClauses.ToBuilder();
        selectClauses.Add(where);

        var updatedSelect = select.Copy(
            selectBody: select.SelectBody.Copy(selectBodyClauses: selectClauses.Build()));

        return withCte.Copy(statement: updatedSelect);
    }

    /// <summary>
    /// Produces a plain "SELECT columns FROM fromName" with no further clauses.
    /// </summary>
    internal static SqlSelect CreateSelectStatementFrom(List<SqlExpr> columns, string fromName)
    {
        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(fromName)) });

        var selectBody = Sql.SelectBody(null, columns.ToArray(), new SqlSelectBodyClause[] { fromClause });

        return Sql.Select(selectBody);
    }
}
