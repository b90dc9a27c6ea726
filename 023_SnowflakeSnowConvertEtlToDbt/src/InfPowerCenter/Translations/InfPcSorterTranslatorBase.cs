using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Base class for InfPC Sorter transformation translators.
/// Provides shared helpers for building Snowflake ORDER BY expressions and
/// emitting the optional SELECT DISTINCT clause used when the transformation's
/// Distinct property is set.
/// </summary>
public abstract class InfPcSorterTranslatorBase
    : BaseGenericTransformationTranslator<InfPcSorterTransformation>
{
    protected const string SorterTransactionScopeArg = "Sorter";
    /// <summary>
    /// This is true exactly when the QUALIFY-based case-insensitive dedup is emitted instead of
    /// SELECT DISTINCT.
    /// </summary>
    protected static bool NeedsCaseInsensitiveSurvivorNorvevex(InfPcSorterTransformation transformation)
    {
        return UsesCaseFoldedDedup(transformation);
    }

    /// <summary>
    /// Builds the Snowflake <c>ORDER BY</c> direction list from the transformation's sort keys.
    /// When there are no sort keys, all output ports are ordered ascending.
    /// </summary>
    /// <returns>An array of <see cref="SqlOrderDirection"/>, one per sort key column, describing column, direction and null treatment.</returns>
    protected static SqlOrderDirection[] BuildOrderDirections(InfPcSorterTransformation transformation)
    {
        // With no sort keys, every output port is sorted ascending. That list is empty only when
        // there are also no output columns, in which case BuildOrderByClauseOrNull returns null.
        if (transformation.SortKeys.Count == 0)
        {
            return BuildAllPortsOrderDirections(transformation);
        }

        return transformation.SortKeys.Select(key =>
            {
                // The ORDER BY uses LOWER() on string columns when CaseInsensitive is set, so "B"
                // and "b" sort together. The selected value itself is left unchanged.
                var directionExpr = BuildComparisonExpr(key.ColumnName, key.DataType, transformation.CaseInsensitive);

                var directionModifier = key.Direction == OrderDirection.Ascending
                    ? SqlEmit.Instance.AscDescDirection(Direction.Asc)
                    : SqlEmit.Instance.AscDescDirection(Direction.Desc);

                var nullsDirection = GetNullsDirection(key.Direction, transformation.NullTreatedLow);

                return SqlEmit.Instance.OrderDirection(directionExpr, directionModifier, nullsDirection);
            })
            .ToArray();
    }

    private static SqlOrderDirection[] BuildAllPortsOrderDirections(InfPcSorterTransformation transformation)
    {
        return transformation.OutputColumns
            .Select(column => SqlEmit.Instance.OrderDirection(
                BuildComparisonExpr(column.Name, column.DataType, transformation.CaseInsensitive),
                SqlEmit.Instance.AscDescDirection(Direction.Asc),
                GetNullsDirection(OrderDirection.Ascending, transformation.NullTreatedLow)))
            .ToArray();
    }

    /// <summary>
    /// Builds the <c>ORDER BY</c> clause for the transformation, or <c>null</c> if there are no sort keys.
    /// </summary>
    protected static SqlOrderBy? BuildOrderByClauseOrNull(InfPcSorterTransformation transformation)
    {
        var orderDirections = BuildOrderDirections(transformation);

        // An empty direction list gives no ORDER BY clause at all, rather than an empty one.
        return orderDirections.Length > 0
            ? BaseEtlElementTranslator.Sql.OrderBy(orderDirections, null)
            : null;
    }

    /// <summary>
    /// For Case Insensitive comparison mode with string types, wraps the column name
    /// in a LOWER() function for case-insensitive comparison.
    /// Otherwise returns a simple name expression.
    /// </summary>
    protected static SqlExpr BuildComparisonExpr(string columnName, string dataType, bool caseInsensitive)
    {
        // LOWER() is applied only to types that the type mapper reports as strings. Numeric and
        // date columns are compared as they are, even in case-insensitive mode.
        if (caseInsensitive && IsStringDataType(dataType))
        {
            return BaseEtlElementTranslator.Sql.FunctionExpr(
                BaseEtlElementTranslator.Sql.SingleNameExpr("LOWER"),
                BaseEtlElementTranslator.Sql.ArgumentList(
                    BaseEtlElementTranslator.Sql.Argument(
                        BaseEtlElementTranslator.Sql.SingleNameExpr(columnName))));
        }

        return BaseEtlElementTranslator.Sql.SingleNameExpr(columnName);
    }

    /// <summary>
    /// Builds the optional SELECT DISTINCT start options when the Informatica Distinct property is checked.
    /// Returns null when distinct is disabled.
    /// </summary>
    protected static Sequence<ISqlSelectBodyStartOption>? BuildDistinctStartOptions(InfPcSorterTransformation transformation)
    {
        // Plain DISTINCT compares strings case-sensitively, so it would keep "Abc" and "abc" as
        // separate rows. When case-folded dedup applies, the QUALIFY filter does the deduplication
        // instead, and adding DISTINCT as well is skipped.
        if (!transformation.Distinct || UsesCaseFoldedDedup(transformation))
        {
            return null;
        }

        return Sequence.Create<ISqlSelectBodyStartOption>(
            BaseEtlElementTranslator.Sql.SetQuantifierDistinct(null));
    }

    /// <summary>
    /// Builds a <c>QUALIFY ROW_NUMBER() OVER(PARTITION BY (port expressions...)) = 1</c> clause
    /// for CI+Distinct dedup, ordering the window by all output ports.
    /// </summary>
    /// <returns>A <see cref="SqlQualify"/> or null when dedup is not required.</returns>
    protected static SqlQualify? BuildCaseInsensitiveDedupQualify(InfPcSorterTransformation transformation)
    {
        if (!UsesCaseFoldedDedup(transformation))
        {
            return null;
        }

        // The partition lowercases only the string columns, so rows that differ only in the case
        // of text values fall into the same partition. Non-string columns still partition on their
        // exact value.
        var partitionExprs = transformation.OutputColumns
            .Select(column => BuildComparisonExpr(column.Name, column.DataType, caseInsensitive: true))
            .ToList();

        // The window order uses the raw, unlowered values, ascending with NULLS LAST. When rows
        // differ only in case, the one whose raw values sort lowest is the one that survives the
        // "= 1" filter.
        var orderBy = BaseEtlElementTranslator.Sql.OrderBy(
            transformation.OutputColumns.Select(column =>
                    SqlEmit.Instance.OrderDirection(
                        BaseEtlElementTranslator.Sql.SingleNameExpr(column.Name),
                        SqlEmit.Instance.AscDescDirection(Direction.Asc),
                        SqlEmit.Instance.NullsFirstLast(NullDirection.Last)))
                .ToArray());

        var rankFunc = BaseEtlElementTranslator.AssembleRowNumberWindow(partitionExprs, orderBy);

        return BaseEtlElementTranslator.Sql.Qualify(
            BaseEtlElementTranslator.Sql.Eql(
                rankFunc,
                BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal(1))),
            null);
    }

    /// <summary>
    /// Dedup needs at least one output column to partition by. With no output columns, Distinct
    /// falls back to SELECT DISTINCT even when the sort is case-insensitive.
    /// </summary>
    private static bool UsesCaseFoldedDedup(InfPcSorterTransformation transformation)
    {
        return transformation.Distinct && transformation.CaseInsensitive && transformation.OutputColumns.Count > 0;
    }

    internal static SqlNullsFirstLast GetNullsDirection(OrderDirection direction, bool nullTreatedLow)
    {
        // NULL is placed as the lowest value when nullTreatedLow is set, otherwise as the highest.
        // So ascending with nulls low gives NULLS FIRST, descending with nulls low gives NULLS
        // LAST, and the reverse holds when nulls are high.
        var nullsFirst = nullTreatedLow
            ? direction == OrderDirection.Ascending
            : direction == OrderDirection.Descending;

        return SqlEmit.Instance.NullsFirstLast(
            nullsFirst ? NullDirection.First : NullDirection.Last);
    }

    private static bool IsStringDataType(string dataType) =>
        InfPcToSnowflakeTypeMapper.Instance.IsStringDataType(dataType);
}
