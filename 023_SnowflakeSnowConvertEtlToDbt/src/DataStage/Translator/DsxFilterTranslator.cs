/*
 * Translates a DataStage filter stage into dbt query models: one per routed output link and, when
 * a reject link is named, one more for rows no route accepts. Translate builds the primary route
 * first, then each additional route, then the reject model, and each one passes through
 * CreateOutputLinkModel. That method assembles a SELECT of passthrough columns from the incoming
 * source under the route's WHERE clause, then tags it with issues for unresolved job parameters.
 * BuildCondition throws when a predicate has no translation, so one bad predicate fails the whole
 * stage.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates staged <see cref="DsxFilterTransformation"/> filter predicates into one
/// model per output link, plus a model for the reject link when one is declared.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxFilterTranslator : BaseGenericTransformationTranslator<DsxFilterTransformation>
{
    /// <inheritdoc/>
    protected override ITranslationResult[] Translate(DsxFilterTransformation transformation, IEtlIrToDbtContext ctx)
    {
        // The primary route is added first, so its model is always the first result.
        var results = new List<ITranslationResult>
        {
            CreateOutputLinkModel(transformation, ctx, transformation.PrimaryLinkName, BuildCondition(transformation, transformation.WherePredicate), transformation.WherePredicate),
        };

        foreach (var route in transformation.AdditionalRoutes)
        {
            results.Add(CreateOutputLinkModel(transformation, ctx, route.LinkName, BuildCondition(transformation, route.Predicate), route.Predicate));
        }

        if (!string.IsNullOrEmpty(transformation.RejectLinkName))
        {
            // The reject model has no predicate text of its own, so all route predicates are
            // joined with spaces for the parameter scan; routes "X > P1" and "Y < P2" give "X > P1
            // Y < P2", and the scan can flag either parameter.
            var reachablePredicateParameters = string.Join(
                ' ',
                new[] { transformation.WherePredicate }.Concat(transformation.AdditionalRoutes.Select(route => route.Predicate)));
            // The reject model's WHERE clause is the negation of every route condition, built by
            // BuildRejectCondition.
            results.Add(CreateOutputLinkModel(
                transformation,
                ctx,
                transformation.RejectLinkName,
                BuildRejectCondition(transformation),
                reachablePredicateParameters));
        }

        return results.ToArray();
    }

    private static ITranslationResult CreateOutputLinkModel(
        DsxFilterTransformation transformation,
        IEtlIrToDbtContext ctx,
        string linkName,
        SqlExpr condition,
        string predicateText)
    {
        var bodyClauses = new List<SqlSelectBodyClause>();
        var fromClause = CreateFromClause(transformation, ctx);
        // TryCreate may return null, and then the SELECT is built without a FROM clause.
        if (fromClause is not null)
        {
            bodyClauses.Add(fromClause);
        }

        // A null condition adds no WHERE clause, so the model passes every incoming row.
        if (condition is not null)
        {
            bodyClauses.Add(Sql.WhereClause(condition));
        }

        var body = Sql.SelectBody(
            null,
            CreatePassthroughColumns(transformation),
            bodyClauses.ToArray());

        var select = Sql.Select(body);
        // The issue call returns the annotated element, so select is reassigned and each
        // unresolved parameter adds one issue to the same node.
        foreach (var parameterName in UnresolvedParametersReferencedIn(transformation.PredicateContext, predicateText))
        {
            select = ctx.AddIssueToElement(
             select!, DataStageIssues.DSF_PXFILTER_WHERE_CLAUSE_REFERENCES_UNRESOLVED_JOB_PARAMETER, parameterName);
        }

        // A stage with one output link takes the model name from the context; a stage with several
        // uses the stage name plus a per-link model name and the link name.
        if (!transformation.RoutesToSeveralLinks)
        {
            return new IntermediateQueryForDbt(select, ctx.GetModelName(transformation), transformation, new());
        }

        return new IntermediateQueryForDbt(
            select,
            transformation.Name,
            transformation,
            new(),
            transformation.ModelNameForOutputLink(linkName),
            linkName);
    }

    /// <summary>
    /// Returns the unresolved job parameters that the given predicate text references.
    /// </summary>
    private static IReadOnlyCollection<string> UnresolvedParametersReferencedIn(
        DsxFilterPredicateContext predicateContext,
        string predicateText)
    {
        // With no unresolved parameters there is nothing to match, so the token extraction and
        // regex scans are skipped.
        if (predicateContext.UnresolvedParameters.Count == 0)
        {
            return [];
        }

        var referencedTokens = DsxJobParameterResolver.ExtractTokenNames(predicateText);
        var referenced = new List<string>();
        foreach (var unresolvedName in predicateContext.UnresolvedParameters)
        {
            // A parameter counts as referenced if it matches an extracted token or appears
            // as a whole word in the text, ignoring case. A name that is only a substring of longer
            // text is not flagged.
            if (referencedTokens.Any(token => token.Equals(unresolvedName, System.StringComparison.OrdinalIgnoreCase)) ||
                System.Text.RegularExpressions.Regex.IsMatch(
                    predicateText,
                    @"(?<!\w)" + System.Text.RegularExpressions.Regex.Escape(unresolvedName) + @"(?!\w)",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                referenced.Add(unresolvedName);
            }
        }

        return referenced;
    }

    private static SqlExpr[] CreatePassthroughColumns(DsxFilterTransformation transformation)
    {
        var columns = new List<SqlExpr>();
        foreach (var column in transformation.OutputColumns)
        {
            // Columns are selected by name only, in OutputColumns order, and quoted where the
            // identifier needs it.
            columns.Add(Sql.SingleNameExpr(DsxSqlIdentifiers.QuoteIfNeeded(column.Name)));
        }

        return columns.ToArray();
    }

    private static SqlExpr BuildCondition(DsxFilterTransformation transformation, string predicateText)
    {
        if (!DsxFilterPredicate.TryTranslate(predicateText, transformation.PredicateContext, out var condition))
        {
            // A predicate without a translation is not expected here, so fail loudly
            // instead of inventing a filter.
            throw new System.InvalidOperationException(
                "PxFilter where predicate has no Snowflake SQL translation: " + predicateText);
        }

        return condition;
    }

    /// <summary>
    /// Builds the reject predicate as the conjunction of the negated route predicates.
    /// </summary>
    private static SqlExpr BuildRejectCondition(DsxFilterTransformation transformation)
    {
        SqlExpr condition = null;
        // Predicates are visited in the same order Translate routes them: the primary one first,
        // then each additional route.
        foreach (var predicateText in new[] { transformation.WherePredicate }.Concat(transformation.AdditionalRoutes.Select(route => route.Predicate)))
        {
            var routeCondition = BuildCondition(transformation, predicateText);
            // A route whose translation yields no expression adds nothing to the negation.
            if (routeCondition is null)
            {
                continue;
            }

            // Treat unknown predicates as non-matching so a NULL route result cannot
            // vanish from both declared output links.
            var routeMatches = Sql.Not(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr("COALESCE"),
                    Sql.ArgumentList(
                        Sql.Argument(routeCondition),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Numeric))))));
            // For routes p1 and p2 the result is NOT COALESCE(p1, FALSE) AND NOT COALESCE(p2,
            // FALSE); a row where p1 is NULL and p2 is FALSE gives TRUE and TRUE, so it reaches
            // the reject link.
            condition = condition is null ? routeMatches : Sql.And(condition, routeMatches);
        }

        // When every route translated to a null expression, no reject condition exists, and the
        // stage fails instead of rejecting every row.
        return condition ?? throw new System.InvalidOperationException(
            "PxFilter '" + transformation.Name + "' has a reject link but no routed predicate to negate.");
    }

    private static SqlFromClause CreateFromClause(
        DsxFilterTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // A null result from TryCreate is passed through unchanged to CreateOutputLinkModel.
        return DsxIncomingFromClause.TryCreate(transformation, ctx);
    }
}
