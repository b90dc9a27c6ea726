/*
 * Turns a Sort stage into one intermediate dbt query that selects the stage's output columns from
 * its incoming data. When Unique is set and sort keys exist, a QUALIFY ROW_NUMBER() filter keeps
 * one row per distinct sort-key combination and an ORDER BY then sorts the result. Otherwise only
 * the ORDER BY is added, and with no keys the query is a plain projection. The QUALIFY and ORDER
 * BY both come from the same sort-key list.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Translates DsxSortTransformation IR to dbt model output.
/// Orders all rows with optional Unique deduplication using QUALIFY ROW_NUMBER().
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxSortTranslator : BaseGenericTransformationTranslator<DsxSortTransformation>
{
    /// <summary>
    /// Translates a DSX Sort transformation to SQL: ORDER BY + optional DISTINCT-like UNIQUE via QUALIFY.
    /// </summary>
    protected override ITranslationResult[] Translate(DsxSortTransformation transformation, IEtlIrToDbtContext ctx)
    {
        // Clauses are added as FROM, then QUALIFY, then ORDER BY, which is their position in a
        // SELECT.
        var bodyClauses = new System.Collections.Generic.List<SqlSelectBodyClause>();
        var fromClause = CreateFromClause(transformation, ctx);
        // TryCreate may return null, and then the query is built without a FROM clause.
        if (fromClause != null)
        {
            bodyClauses.Add(fromClause);
        }

        // Unique with zero keys falls to the else branch, where BuildOrderByClause returns null,
        // so nothing is added.
        if (transformation.Unique && transformation.SortKeys.Count > 0)
        {
            bodyClauses.Add(BuildUniqueQualify(transformation));
            bodyClauses.Add(BuildOrderByClause(transformation));
        }
        else
        {
            var orderBy = BuildOrderByClause(transformation);
            if (orderBy != null)
            {
                bodyClauses.Add(orderBy);
            }
        }
        
        // The select list is just the output column names, so rows pass through unchanged.
        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(
            null,
            CreatePassthroughColumns(transformation),
            bodyClauses.ToArray()
        );

        var selectStatement = BaseEtlElementTranslator.Sql.Select(selectBody, null);

        string modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(Materialization: null);
        return [new IntermediateQueryForDbt(selectStatement, modelName, transformation, metadata)];
    }

    /// <summary>
    /// For keys [A ascending, B descending] this builds QUALIFY ROW_NUMBER() OVER (PARTITION BY A,
    /// B ORDER BY A ASC, B DESC) = 1, keeping the row numbered 1 in each key group.
    /// </summary>
    private static SqlQualify BuildUniqueQualify(DsxSortTransformation transformation)
    {
        // Partition columns ignore direction and use only the quoted column names.
        SqlExpr[] partitionExprs = transformation.SortKeys.Select(key =>
            (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(DsxSqlIdentifiers.QuoteIfNeeded(key.ColumnName))).ToArray();

        var overExpr = BaseEtlElementTranslator.Sql.OverExpression(
            BaseEtlElementTranslator.Sql.WindowNameOrSpecification(
                BaseEtlElementTranslator.Sql.WindowSpecification(
                    null,
                    BaseEtlElementTranslator.Sql.WindowPartitionClause(null, partitionExprs, null),
                    BuildOrderByClause(transformation),
                    null
                )
            )
        );

        var rowNumExpr = BaseEtlElementTranslator.Sql.CompositeFunction(
            BaseEtlElementTranslator.Sql.SingleNameExpr("ROW_NUMBER"),
            BaseEtlElementTranslator.Sql.ArgumentList(),
            new ISqlPostFunction[] { overExpr });

        return BaseEtlElementTranslator.Sql.Qualify(
            BaseEtlElementTranslator.Sql.Eql(
                rowNumExpr,
                BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal(1))
            )
        );
    }

    /// <summary>
    /// Returns null when there are no sort keys, so callers must check before adding the result.
    /// The Unique branch in Translate skips this check because it has already ensured keys exist.
    /// </summary>
    private static SqlOrderBy BuildOrderByClause(DsxSortTransformation transformation)
    {
        if (transformation.SortKeys.Count == 0)
        {
            return null;
        }
        
        SqlOrderByValue[] orderByItems = transformation.SortKeys
            .Select(key =>
            {
                var expr = BaseEtlElementTranslator.Sql.SingleNameExpr(DsxSqlIdentifiers.QuoteIfNeeded(key.ColumnName));
                return BaseEtlElementTranslator.Sql.OrderDirection(
                    expr,
                    ToSqlDirection(key.Direction),
                    null
                );
            })
            .ToArray();
        
        return BaseEtlElementTranslator.Sql.OrderBy(
            orderByItems
        );
    }

    /// <summary>
    /// A missing or unmatched direction yields null, so no ASC or DESC is written and the SQL
    /// default applies.
    /// </summary>
    private static SqlDirection ToSqlDirection(OrderDirection? direction)
    {
        return direction switch
        {
            OrderDirection.Ascending => BaseEtlElementTranslator.Sql.AscDescDirection(Direction.Asc),
            OrderDirection.Descending => BaseEtlElementTranslator.Sql.AscDescDirection(Direction.Desc),
            _ => null
        };
    }

    private static SqlExpr[] CreatePassthroughColumns(DsxSortTransformation transformation)
    {
        var expressions = new System.Collections.Generic.List<SqlExpr>();

        foreach (Column column in transformation.OutputColumns)
        {
            // Each name passes through QuoteIfNeeded, the same quoting used for the sort keys.
            expressions.Add(BaseEtlElementTranslator.Sql.SingleNameExpr(DsxSqlIdentifiers.QuoteIfNeeded(column.Name)));
        }

        return expressions.ToArray();
    }

    private static SqlFromClause CreateFromClause(DsxSortTransformation transformation, IEtlIrToDbtContext ctx)
    {
        return DsxIncomingFromClause.TryCreate(transformation, ctx, null);
    }
}
