using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.AnsiSql.AST;

/// <summary>
/// Element translator for Funnel (PxFunnel), which translates to a DBT model that includes:
/// - A CTE for each arm of the funnel that selects the columns from the input link and aliases them to the output column names.
/// - A final select that unions all the CTEs together to produce the output of the funnel.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxFunnelTranslator : BaseGenericTransformationTranslator<DsxFunnelTransformation>
{
    private const string SequenceOperator = "sequence";

    private const string SortFunnelOperator = "sortfunnel";

    protected override ITranslationResult[] Translate(
        DsxFunnelTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // The node may be absent from the pipeline; then no links are collected, every arm is
        // skipped and the union step throws for having no arm queries.
        var node = ctx.DagPipeline.Nodes.FirstOrDefault(node => node.Element == transformation);
        var linksByTargetPin = new Dictionary<string, DagEdge<Transformation>>(StringComparer.Ordinal);
        var outgoingEdgeCount = new Dictionary<DagNode<Transformation>, int>();

        if (node is not null)
        {
            // Outgoing counts are tallied over every edge in the pipeline, not only those into the
            // funnel, because a partner's model name depends on how many edges leave it.
            foreach (var edge in ctx.DagPipeline.Edges)
            {
                if (outgoingEdgeCount.TryGetValue(edge.From, out var existingOutgoingCount))
                {
                    outgoingEdgeCount[edge.From] = existingOutgoingCount + 1;
                }
                else
                {
                    outgoingEdgeCount[edge.From] = 1;
                }

                if (edge.To != node)
                {
                    continue;
                }

                // Links are keyed by the pin they leave from; a later edge with the same pin name
                // replaces an earlier one.
                if (edge.TryGetMetadata("SOURCELINK", out string pinName) && pinName is not null)
                {
                    linksByTargetPin[pinName] = edge;
                }
            }
        }

        var elements = new List<SqlWithElement>();
        var selectQueries = new List<SqlSelect>();

        foreach (var arm in transformation.Arms)
        {
            // Arms with no matching incoming link produce neither a CTE nor a union branch, so the
            // union holds only the connected arms.
            if (!linksByTargetPin.TryGetValue(arm.PinName, out var link))
            {
                continue;
            }
            var cteName = EtlNameUtilities.SanitizeIdentifier(arm.PinName);
            var partnerTransformation = link.From.Element;
            // A partner missing from the tally leaves the count at zero.
            outgoingEdgeCount.TryGetValue(link.From, out var partnerOutgoingEdgeCount);
            var cteSuffix = DsxConvertedPartner.ModelName(partnerTransformation, arm.PinName, partnerOutgoingEdgeCount);
            var partnerKind = ctx.GetReferencedModelKind(partnerTransformation);

            elements.Add(Sql.CommonTableExpression(
                Sql.SimpleName(cteName),
                BuildArmCteQuery(transformation, cteSuffix, partnerKind, ctx, arm.PinName),
                aas: true));

            // The CTE and its select are added together, so both lists stay the same length and in
            // arm order.
            selectQueries.Add(BuildArmSelectQuery(transformation, cteName));
        }

        var unionQuery = BuildMultipleUnionQuery(selectQueries);

        var sql = Sql.WithCte(
            unionQuery,
            cTEs: elements.ToArray());

        // Sequence and sortfunnel depend on row order, which UNION ALL does not keep, so the model
        // is flagged instead of left silently reordered.
        if (NeedsOperatorEwi(transformation.Operator))
        {
            sql = ctx.AddIssueToElement(sql,
                DsxAssessmentReportingIssues.TceGeneratedTable,
                transformation.Operator);
        }

        var result = new IntermediateQueryForDbt(
                sql,
                ctx.GetModelName(transformation),
                transformation,
                new DbtArtifactMetadata(null, DbtModelMaterialization.Table)
            );

        return [result];
    }

    /// <summary>
    /// Tells whether the funnel operator needs an EWI flag on the funnel result,
    /// because output order can differ from source semantics.
    /// </summary>
    /// <param name="operatorValue"> The funnel operator</param>
    /// <returns> True if the operator is sequence or sortfunnel; otherwise false.</returns>
    private static bool NeedsOperatorEwi(string operatorValue)
    {
        // The match ignores case; a null operator matches neither and raises no flag.
        return string.Equals(operatorValue, SequenceOperator, StringComparison.OrdinalIgnoreCase)
               || string.Equals(operatorValue, SortFunnelOperator, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Creates the SELECT body used inside each funnel arm CTE.
    /// </summary>
    /// <remarks>
    /// The CTE selects one arm from the DSX partner table using the funnel output column names. Columns that do not have a pin-specific source mapping are
    /// selected by their original output name.
    /// </remarks>
    private static SqlSelect BuildArmCteQuery(DsxFunnelTransformation transformation,
            string convertedPartnerSuffix,
            ReferencedModelKind kind,
            IEtlIrToDbtContext ctx,
            string pinName)
    {
        var columns = transformation.FunnelOutputColumns.Select(column =>
        {
            // Without a source mapped for this pin, the output column is read from the partner
            // under its own name, so that name must exist upstream.
            if (!column.SourceByPin.TryGetValue(pinName, out var qualifiedName))
            {
                qualifiedName = column.Name;
            }
            return Sql.ExprAlias(
                 Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(qualifiedName)),
                 Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name))));
        }).ToArray();

        return Sql.Select(
            Sql.SelectBody(
                null,
                columns,
                new SqlSelectBodyClause[] { Sql.FromClause(
                    true,
                    new SqlFromElement[] { CreateTableRef(convertedPartnerSuffix, kind, ctx) }) }));
    }

    /// <summary>
    /// CREATE a SELECT query to include in the final UNION ALL query that references one funnel arm CTE and aliases the funnel output columns to their target names.
    /// </summary>
    private static SqlSelect BuildArmSelectQuery(DsxFunnelTransformation transformation, string cteAlias)
    {
        // Every branch lists the same output columns in the same order, which UNION ALL needs to
        // line columns up by position.
        var columns = transformation.FunnelOutputColumns.Select(column =>
            Sql.ExprAlias(
                Sql.QualifiedNameExpr(Sql.SingleNameExpr(cteAlias), Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(column.Name))),
                Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name))))
        ).ToArray();

        return Sql.Select(
            Sql.SelectBody(
                null,
                columns,
                new SqlSelectBodyClause[] { Sql.FromClause(
                    true,
                    new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(cteAlias)) }) }));
    }

    private static SqlSetOperation BuildMultipleUnionQuery(List<SqlSelect> unionQueries)
    {
        // A single arm goes through the same path as many; it yields a set operation with no union
        // parts.
        return unionQueries.Count switch
        {
            1 => BuildUnionSetOperation(unionQueries),
            < 1 => throw new InvalidOperationException("PxFunnel must have at least one arm query"),
            _ => BuildUnionSetOperation(unionQueries)
        };
    }

    /// <summary>
    /// Combines the arm selects with UNION ALL operators, preserving funnel output rows without deduplication.
    /// </summary>
    private static SqlSetOperation BuildUnionSetOperation(List<SqlSelect> unionQueries)
    {
        var first = unionQueries[0];
        var parts = new List<ISqlQuery>();

        // Each arm after the first is appended with UNION ALL, so duplicate rows across arms are
        // kept; three arms give two parts.
        for (var i = 1; i < unionQueries.Count; i++)
        {
            var union = Sql.Union(Sql.SetQuantifierAll());
            parts.Add(Sql.SetOperationPart(union, unionQueries[i]));
        }

        return Sql.SetOperation(first, [.. parts]);
    }
}
