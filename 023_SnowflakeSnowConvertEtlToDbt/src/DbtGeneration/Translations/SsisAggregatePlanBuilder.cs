/*
 * Builds one SELECT over a named source that reproduces an SSIS-style aggregate. Each output
 * column becomes either a grouping column or an aliased aggregate call, and the GroupBy columns
 * also form the GROUP BY clause. Averages get type-specific handling: float types are cast to
 * DOUBLE before AVG, and numeric or decimal results are truncated to the column's scale.
 * IsReproducible reports whether every Average column has one of those handled types, but
 * BuildSelect does not check it and still emits plain AVG for other types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class SsisAggregatePlanBuilder
{
    public const string ComparisonFlagsIssueArgument =
        "Microsoft.Aggregate AggregationComparisonFlags";

    /// <summary>
    /// Emitted as a bare name so CountAll columns render as COUNT(*) rather than counting a
    /// specific column.
    /// </summary>
    private const string CountAllArgument = "*";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Averages over these types (matched case-insensitively) are wrapped in TRUNC to the column's
    /// Scale.
    /// </summary>
    private static readonly HashSet<string> TruncatedAverageDataTypes =
        new(StringComparer.OrdinalIgnoreCase)
        {
            "numeric",
            "decimal",
        };
    /// <summary>
    /// Averages over these types are cast to DOUBLE before AVG; this check runs before the
    /// truncation check.
    /// </summary>
    private static readonly HashSet<string> FloatAverageDataTypes =
        new(StringComparer.OrdinalIgnoreCase) { "r4", "r8" };

    public static bool IsReproducible(
        System.Collections.Generic.IReadOnlyList<AggregateOutputColumn> columns
    )
    {
        // Non-average columns never affect the result, and an empty list yields true. A single
        // Average column whose DataType is in neither set makes the whole plan false.
        return columns.All(col =>
            col.AggregationType != SsisAggregationType.Average
            || TruncatedAverageDataTypes.Contains(col.DataType)
            || FloatAverageDataTypes.Contains(col.DataType)
        );
    }

    public static SqlSelect BuildSelect(
        System.Collections.Generic.IReadOnlyList<AggregateOutputColumn> columns,
        string sourceName
    )
    {
        var from = Sql.FromClause(
            from: true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(sourceName)) }
        );
        // FROM is always the first body clause. GROUP BY is appended only when at least one
        // GroupBy column exists, so a plan with only aggregates has no GROUP BY and produces a
        // single aggregated row.
        var bodyClauses = new System.Collections.Generic.List<SqlSelectBodyClause> { from };

        var groupByColumns = columns
            .Where(c => c.AggregationType == SsisAggregationType.GroupBy)
            .ToList();
        if (groupByColumns.Count > 0)
        {
            bodyClauses.Add(BuildGroupByClause(groupByColumns));
        }

        var body = Sql.SelectBody(
            null,
            BuildSelectColumns(columns),
            bodyClauses.ToArray()
        );
        return Sql.Select(body);
    }

    private static SqlExpr[] BuildSelectColumns(
        System.Collections.Generic.IReadOnlyList<AggregateOutputColumn> columns
    )
    {
        // Select items keep the input column order. Each aggregate reads EffectiveSourceColumnName
        // and is aliased to Name. Any aggregation type not listed falls back to the bare Name,
        // unaliased.
        return columns
            .Select(col =>
                col.AggregationType switch
                {
                    SsisAggregationType.GroupBy => BuildGroupBySelectExpression(col),
                    SsisAggregationType.Count => Alias(
                        Aggregate("COUNT", Column(col)),
                        col.Name
                    ),
                    SsisAggregationType.CountAll => Alias(
                        Aggregate("COUNT", Sql.SingleNameExpr(CountAllArgument)),
                        col.Name
                    ),
                    SsisAggregationType.CountDistinct => Alias(
                        BuildCountDistinctExpression(col),
                        col.Name
                    ),
                    SsisAggregationType.Sum => Alias(
                        Aggregate("SUM", Column(col)),
                        col.Name
                    ),
                    SsisAggregationType.Average => Alias(
                        BuildAverageExpression(col),
                        col.Name
                    ),
                    SsisAggregationType.Minimum => Alias(
                        Aggregate("MIN", Column(col)),
                        col.Name
                    ),
                    SsisAggregationType.Maximum => Alias(
                        Aggregate("MAX", Column(col)),
                        col.Name
                    ),
                    _ => Sql.SingleNameExpr(col.Name),
                }
            )
            .ToArray();
    }

    /// <summary>
    /// Emits just the name when the source and output names match ignoring case. For example,
    /// source "qty" with output "Qty" gives Qty, while source "amount" with output "Total" gives
    /// amount AS Total.
    /// </summary>
    private static SqlExpr BuildGroupBySelectExpression(AggregateOutputColumn col)
    {
        return string.Equals(
            col.EffectiveSourceColumnName,
            col.Name,
            StringComparison.OrdinalIgnoreCase
        )
            ? Sql.SingleNameExpr(col.Name)
            : Alias(Column(col), col.Name);
    }

    /// <summary>
    /// Float types give AVG(CAST(col AS DOUBLE)). Numeric and decimal give TRUNC(AVG(col), Scale),
    /// so Scale 2 yields TRUNC(AVG(col), 2). Every other type gets plain AVG(col), which is the
    /// case IsReproducible reports as false.
    /// </summary>
    private static SqlExpr BuildAverageExpression(AggregateOutputColumn col)
    {
        if (FloatAverageDataTypes.Contains(col.DataType))
        {
            var castToDouble = Sql.CastSpecification(
                Sql.CastOperand(Column(col)),
                Sql.CastTargetType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(
                            SqlTypeAlias.Double,
                            default
                        ),
                        null
                    )
                )
            );
            return Aggregate("AVG", castToDouble);
        }

        var avg = Aggregate("AVG", Column(col));
        if (TruncatedAverageDataTypes.Contains(col.DataType))
        {
            return Sql.CompositeFunction(
                Sql.SingleNameExpr("TRUNC"),
                Sql.ArgumentList(
                    Sql.Argument(avg),
                    Sql.Argument(Sql.LiteralExpr(col.Scale))
                )
            );
        }

        return avg;
    }

    /// <summary>
    /// Places the DISTINCT set quantifier before the argument to form COUNT(DISTINCT col), which
    /// the single-argument Aggregate helper cannot express.
    /// </summary>
    private static SqlExpr BuildCountDistinctExpression(AggregateOutputColumn col)
    {
        var argument = Sql.CompositeArgument(
            new ISqlPreArgument[] { Sql.SetQuantifierDistinct() },
            Sql.Argument(Column(col))
        );
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("COUNT"),
            Sql.ArgumentList(argument)
        );
    }

    private static SqlExpr Aggregate(string functionName, SqlExpr argument)
    {
        return Sql.CompositeFunction(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(Sql.Argument(argument))
        );
    }

    /// <summary>
    /// Uses EffectiveSourceColumnName, not Name, so aggregates and GROUP BY refer to the input
    /// column rather than the output alias.
    /// </summary>
    private static SqlExpr Column(AggregateOutputColumn col)
    {
        return Sql.SingleNameExpr(col.EffectiveSourceColumnName);
    }

    private static SqlExpr Alias(SqlExpr expression, string alias)
    {
        return Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName(alias)));
    }

    private static SqlGroupBy BuildGroupByClause(
        System.Collections.Generic.List<AggregateOutputColumn> groupByColumns
    )
    {
        // Groups by source column names, not output aliases, in the same order the GroupBy columns
        // have in the input list.
        var elements = groupByColumns
            .Select(col => (SqlGroupingElement)Sql.GroupingExpr(Column(col)))
            .ToArray();
        return Sql.GroupBy(elements);
    }
}
