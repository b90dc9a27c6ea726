/*
 * Turns a DataStage target dataset transformation into a single intermediate dbt query: a SELECT
 * whose columns, FROM clause and optional QUALIFY come from the transformation, topped with line
 * comments that describe the write. Translate first decides whether the link is a runtime
 * passthrough, and that one flag then steers the column list, whether the FROM clause keeps the
 * link name, and the header text. Append mode maps to an incremental materialization and every
 * other mode to a table. A transformation that does not own its relation gets a not-supported
 * issue attached before the header comments are applied.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Compiles a DataStage target dataset link into the dbt model that holds the rows
/// written over it. The model applies the write link's column mapping over the FROM
/// clause built from the link's incoming relations.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxDataSetTargetTranslator
    : BaseGenericTransformationTranslator<DsxDataSetTargetTransformation>
{
    protected override ITranslationResult[] Translate(DsxDataSetTargetTransformation transformation, IEtlIrToDbtContext ctx)
    {
        // Computed once and handed to each helper so the columns, the FROM clause and the header
        // comments all agree on passthrough handling.
        var isPassthrough = IsRuntimePassthrough(transformation);
        var selectBodyClauses = new List<SqlSelectBodyClause>();

        var fromClause = CreateFromClause(transformation, ctx, isPassthrough);
        // CreateFromClause can return null, and the SELECT is then built with no FROM clause at
        // all.
        if (fromClause is not null)
        {
            selectBodyClauses.Add(fromClause);
        }

        // A write link sorted with -unique keeps one record per sort key.
        if (!isPassthrough && transformation.DedupKeys.Any())
        {
            // Skipped for a passthrough, whose FROM clause drops the link name that the sort
            // operands are qualified with.
            selectBodyClauses.Add(BuildDedupQualify(transformation));
        }

        // Clauses keep list order, so FROM always precedes QUALIFY when both are present.
        var selectBody = Sql.SelectBody(
            null,
            CreateColumns(transformation, isPassthrough),
            selectBodyClauses.ToArray()
        );

        var selectAst = Sql.Select(selectBody);
        if (!transformation.OwnsRelation)
        {
            // A dataset this transformation does not own is flagged as an unsupported
            // persistent-dataset write, with the dataset path as the issue argument; the SQL is
            // still emitted.
            selectAst = ctx.AddIssueToElement(selectAst, DataStageNotSupportedIssueList.DataStagePersistentDatasetWrite, transformation.DatasetPath);
        }

        selectAst = ApplyHeaderComments(transformation, isPassthrough, selectAst);

        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(Materialization: ResolveMaterialization(transformation));

        return new ITranslationResult[]
        {
            new IntermediateQueryForDbt(selectAst, modelName, transformation, metadata),
        };
    }

    // Runtime propagation with no declared link columns: the written schema is whatever
    // the upstream stage produces, so the projection is `SELECT * FROM <relation>`.
    private static bool IsRuntimePassthrough(DsxDataSetTargetTransformation transformation) =>
        transformation.PropagatesColumnsAtRuntime && !transformation.DeclaredColumns.Any();

    /// <summary>
    /// Append writes accumulate rows across runs, so they become an incremental model; overwrite
    /// and any other mode produce a table.
    /// </summary>
    private static DbtModelMaterialization ResolveMaterialization(DsxDataSetTargetTransformation transformation) =>
        transformation.Mode == DsxDataSetMode.Append
            ? DbtModelMaterialization.Incremental
            : DbtModelMaterialization.Table;

    /// <summary>
    /// Lines are gathered in a fixed order (mode, then passthrough, then dedup), and each starts
    /// with a space that separates the text from the comment marker.
    /// </summary>
    private static SqlSelect ApplyHeaderComments(DsxDataSetTargetTransformation transformation, bool isPassthrough, SqlSelect selectAst)
    {
        var lines = new List<string>();
        if (transformation.Mode == DsxDataSetMode.Append)
        {
            lines.Add($" DataStage PxDataSet write, append (datasetmode \">> [ds\"): {transformation.DatasetPath}");
            lines.Add(" Rows accumulate across runs, in DataStage and here: re-running this model does not reproduce a");
            lines.Add(" previous state, it adds to it. The model is faithful and not idempotent.");
        }
        else
        {
            lines.Add($" DataStage PxDataSet write, overwrite: {transformation.DatasetPath}");
        }

        if (isPassthrough)
        {
            lines.Add(" Runtime column propagation (RTColumnProp \"1\") with no declared link columns: the written schema is");
            lines.Add(" whatever the upstream stage produces, so the projection is a passthrough.");
        }

        if (transformation.DedupKeys.Any())
        {
            lines.Add(" The write link sorts with -unique, so DataStage stores one record per sort key; which record of a");
            lines.Add(" duplicate key survives is unspecified, here and in DataStage.");
        }

        // Every collected line goes into the comments above the select, in the order it was added.
        return selectAst.ApplyToComments(above: above =>
        {
            foreach (var line in lines)
            {
                above.Add(Sql.LineComment(line));
            }
        });
    }

    // The declared link columns, qualified by the link name; `*` when there are none.
    private static SqlExpr[] CreateColumns(DsxDataSetTargetTransformation transformation, bool isPassthrough)
    {
        if (isPassthrough)
        {
            return [Sql.SingleNameExpr("*")];
        }

        var columns = new List<SqlExpr>();
        foreach (var column in transformation.DeclaredColumns)
        {
            columns.Add(DsxDataSetProjection.QualifiedColumn(transformation.LinkName, column.Name));
        }

        // A non-passthrough link with no declared columns also falls back to `*`, for example when
        // runtime propagation is off and the link declares zero columns.
        return columns.Count == 0
            ? [Sql.SingleNameExpr("*")]
            : columns.ToArray();
    }

    // The write link's unique sort, replayed as `ROW_NUMBER() OVER (PARTITION BY <sort keys>
    // ORDER BY <sort keys, direction>) = 1`.
    private static SqlQualify BuildDedupQualify(DsxDataSetTargetTransformation transformation)
    {
        // Partition and order use the same operands in the same key order, so inside a partition
        // every row ties on the ordering and the row numbered 1 is not determined.
        var partitionBy = transformation.DedupKeys.Select(key => DsxDataSetProjection.SortOperand(transformation.LinkName, key)).ToArray();
        var orderBy = transformation.DedupKeys.Select(key =>
            Sql.OrderDirection(
                DsxDataSetProjection.SortOperand(transformation.LinkName, key),
                ToSqlDirection(key),
                ToNullsDirection(key))).ToArray();

        var rowNumber = Sql.CompositeFunction(
            Sql.SingleNameExpr("ROW_NUMBER"),
            Sql.ArgumentList(null),
            [Sql.OverExpression(Sql.WindowNameOrSpecification(Sql.WindowSpecification(partitionClause: Sql.WindowPartitionClause(partitionReference: partitionBy), orderByClause: Sql.OrderBy(orderBy))))]
        );

        // For example, keys A (descending) and B give PARTITION BY the operands for A and B, ORDER
        // BY A DESC, B ASC, and keep only the rows where ROW_NUMBER equals 1.
        return Sql.Qualify(Sql.Eql(rowNumber, Sql.LiteralExpr(Sql.Literal(1))));
    }

    private static SqlDirection ToSqlDirection(DsxDataSetSortKey key) =>
        Sql.AscDescDirection(key.IsDescending ? Direction.Desc : Direction.Asc);

    /// <summary>
    /// Only NULLS FIRST is written explicitly; otherwise the clause is omitted and the database's
    /// default null ordering applies.
    /// </summary>
    private static SqlNullsFirstLast? ToNullsDirection(DsxDataSetSortKey key) =>
        key.NullsFirst ? Sql.NullsFirstLast(NullDirection.First) : null;

    // The FROM clause over the link's incoming relations; the link name is dropped for a
    // passthrough or when it is blank.
    private static SqlFromClause? CreateFromClause(DsxDataSetTargetTransformation transformation, IEtlIrToDbtContext ctx, bool isPassthrough)
    {
        var linkName = transformation.LinkName;
        // A blank or whitespace link name counts as absent, and a passthrough never passes one on.
        if (isPassthrough || string.IsNullOrWhiteSpace(linkName))
        {
            linkName = null;
        }

        // A null result makes Translate leave the FROM clause out.
        return DsxIncomingFromClause.TryCreate(transformation, ctx, linkName);
    }
}
