/*
 * Generates the SQL for a NORMALIZER transformation, turning each source row into one row per
 * occurrence. BuildNormalizerWithBody is the single entry point. It builds a chain of CTEs in this
 * order: the caller's source CTE, then occurrence_1 to occurrence_N, then a UNION ALL of those,
 * then a CTE that adds a ROW_NUMBER key. It finishes with SELECT * over that last CTE. Every
 * generated alias is lower-cased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Builds the shared dbt SQL body for PowerCenter NORMALIZER transformations (occurs fan-out: occurrence_N,
/// optional unioned, with_gk + ROW_NUMBER() GK).
/// </summary>
public abstract class InfPcNormalizerTranslatorBase : BaseGenericTransformationTranslator<NormalizerTransformation>
{
    /// <summary>
    /// Fixed CTE names. Later CTEs refer to earlier ones by these names, so renaming one changes
    /// every reference at once.
    /// </summary>
    protected const string NormalizedCte = "normalized";
    protected const string UnionedCte = "unioned";
    protected const string WithGkCte = "with_gk";
    protected const string OccurrencePrefix = "occurrence_";

    /// <summary>
    /// The list order matters because each CTE reads from one defined before it: the source CTE,
    /// then the occurrences, then the union, then the key CTE.
    /// </summary>
    protected static SqlWithCte BuildNormalizerWithBody(NormalizerTransformation transformation, SqlCommonTableExpression sourceCte)
    {
        var occursCount = transformation.OccursCount;
        var occurrenceCtes = new List<SqlCommonTableExpression>();

        for (var i = 1; i <= occursCount; i++)
        {
            occurrenceCtes.Add(BuildOccurrenceCte(transformation, i));
        }

        // The SQL is the same either way. It is named unioned when there is more than one
        // occurrence group or GrpItemName is set, and normalized otherwise.
        var normalizedCteName = transformation.OccurrenceGroups.Count > 1 || transformation.GrpItemName != null
            ? UnionedCte
            : NormalizedCte;

        var unionCte = BuildUnionAllCte(occurrenceCtes, normalizedCteName);
        var gkCte = BuildWithGkCte(transformation, normalizedCteName);

        var allCtes = new List<SqlCommonTableExpression> { sourceCte };
        allCtes.AddRange(occurrenceCtes);
        allCtes.Add(unionCte);
        allCtes.Add(gkCte);

        var finalSelect = BuildFinalSelectFromWithGk();

        return Sql.WithCte(finalSelect, null, allCtes.ToArray());
    }

    /// <summary>
    /// Builds one CTE per occurrence. Its columns are all passthrough columns, then the value for
    /// this occurrence from each group, then each group's GCID as the literal occurrenceIndex. For
    /// example, in occurrence 2 a group over [Q1, Q2, Q3] yields Q2 AS its output port and 2 AS its
    /// GCID port.
    /// </summary>
    private static SqlCommonTableExpression BuildOccurrenceCte(NormalizerTransformation transformation, int occurrenceIndex)
    {
        var selectItems = transformation.PassthroughColumns
            .Select(pt =>
            {
                var upstream = pt.UpstreamColumnName;
                var output = pt.OutputPortName;
                // When the upstream name matches the output port ignoring case, the column is
                // selected bare. Otherwise it is aliased to the lower-cased output port name.
                if (string.Equals(upstream, output, StringComparison.OrdinalIgnoreCase))
                {
                    return (SqlExpr)Sql.SingleNameExpr(upstream);
                }

                return Sql.ExprAlias(
                    Sql.SingleNameExpr(upstream),
                    Sql.AsClause(Sql.SimpleName(output.ToLowerInvariant())));
            })
            .ToList();

        foreach (var group in transformation.OccurrenceGroups)
        {
            // A group with fewer upstream columns than occurrenceIndex adds no value column to
            // this occurrence.
            if (occurrenceIndex - 1 < group.UpstreamColumnNames.Count)
            {
                var upstream = group.UpstreamColumnNames[occurrenceIndex - 1];
                var aliased = Sql.ExprAlias(
                    Sql.SingleNameExpr(upstream),
                    Sql.AsClause(Sql.SimpleName(group.OutputPortName.ToLowerInvariant())));
                selectItems.Add(aliased);
            }
        }

        // GCID columns come after all the value columns. This keeps the same column order in every
        // occurrence CTE, which UNION ALL matches by position.
        foreach (var group in transformation.OccurrenceGroups)
        {
            var gcidExpr = Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(occurrenceIndex)),
                Sql.AsClause(Sql.SimpleName(group.GcidPortName.ToLowerInvariant())));
            selectItems.Add(gcidExpr);
        }

        var from = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));
        var fromClause = Sql.FromClause(true, new[] { from });
        var selectBody = Sql.SelectBody(null, selectItems.ToArray(), new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody);

        return Sql.CommonTableExpression(Sql.SimpleName(OccurrenceCteName(occurrenceIndex)), select, aas: true);
    }

    private static string OccurrenceCteName(int occurrenceIndex) => $"{OccurrencePrefix}{occurrenceIndex}";

    /// <summary>
    /// With one occurrence, the CTE is just SELECT * FROM occurrence_1. With three, it is
    /// occurrence_1 UNION ALL occurrence_2 UNION ALL occurrence_3. ALL keeps duplicate rows.
    /// </summary>
    private static SqlCommonTableExpression BuildUnionAllCte(List<SqlCommonTableExpression> occurrenceCtes, string cteName)
    {
        var firstSelect = BuildSelectFromCte(OccurrenceCteName(1));

        if (occurrenceCtes.Count == 1)
        {
            return Sql.CommonTableExpression(Sql.SimpleName(cteName), firstSelect, aas: true);
        }

        var setOperationParts = new List<SqlSetOperationPart>();
        for (var i = 2; i <= occurrenceCtes.Count; i++)
        {
            var select = BuildSelectFromCte(OccurrenceCteName(i));
            var part = Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), select);
            setOperationParts.Add(part);
        }

        var union = Sql.SetOperation(firstSelect, setOperationParts.ToArray());
        return Sql.CommonTableExpression(Sql.SimpleName(cteName), union, aas: true);
    }

    /// <summary>
    /// Reselects the passthrough, value and GCID columns by their lower-cased output names. It then
    /// adds ROW_NUMBER() as the GK port.
    /// </summary>
    private static SqlCommonTableExpression BuildWithGkCte(NormalizerTransformation transformation, string unionCteName)
    {
        var selectItems = transformation.PassthroughColumns
            .Select(pt => (SqlExpr)Sql.SingleNameExpr(pt.OutputPortName.ToLowerInvariant()))
            .Cast<SqlExpr>()
            .ToList();

        selectItems.AddRange(transformation.OccurrenceGroups
            .Select(group => (SqlExpr)Sql.SingleNameExpr(group.OutputPortName.ToLowerInvariant())));

        selectItems.AddRange(transformation.OccurrenceGroups
            .Select(group => (SqlExpr)Sql.SingleNameExpr(group.GcidPortName.ToLowerInvariant())));

        var orderByValues = new List<SqlOrderDirection>();
        // The window is ordered by the first passthrough column, then by the first group's GCID.
        // Each key is added only if its list is non-empty. For example, with passthrough id and
        // GCID values 1 and 2, the rows for id 5 get consecutive numbers in occurrence order.
        if (transformation.PassthroughColumns.Count > 0)
        {
            orderByValues.Add(Sql.OrderDirection(Sql.SingleNameExpr(transformation.PassthroughColumns[0].OutputPortName.ToLowerInvariant())));
        }

        if (transformation.OccurrenceGroups.Count > 0)
        {
            orderByValues.Add(Sql.OrderDirection(Sql.SingleNameExpr(transformation.OccurrenceGroups[0].GcidPortName.ToLowerInvariant())));
        }

        var orderBy = Sql.OrderBy(orderByValues.ToArray());
        var windowSpec = Sql.WindowSpecification(null, null, orderBy);
        var overExpr = Sql.OverExpression(
            Sql.WindowNameOrSpecification(windowSpec));
        var rowNumberFunc = Sql.CompositeFunction(
            Sql.SingleNameExpr("ROW_NUMBER"),
            Sql.ArgumentList(null),
            new[] { overExpr });

        var gkExpr = Sql.ExprAlias(
            rowNumberFunc,
            Sql.AsClause(Sql.SimpleName(transformation.GkPortName.ToLowerInvariant())));
        selectItems.Add(gkExpr);

        var from = Sql.TableOrQueryFactor(Sql.SimpleName(unionCteName));
        var fromClause = Sql.FromClause(true, new[] { from });
        var selectBody = Sql.SelectBody(null, selectItems.ToArray(), new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody);

        return Sql.CommonTableExpression(Sql.SimpleName(WithGkCte), select, aas: true);
    }

    /// <summary>
    /// This is the outer query of the WITH statement, returning every column of with_gk.
    /// </summary>
    private static SqlSelect BuildFinalSelectFromWithGk()
    {
        return BuildSelectFromCte(WithGkCte);
    }

    /// <summary>
    /// Builds SELECT * FROM the named CTE. It is shared by the union parts and the final select.
    /// </summary>
    private static SqlSelect BuildSelectFromCte(string cteName)
    {
        var from = Sql.TableOrQueryFactor(Sql.SimpleName(cteName));
        var fromClause = Sql.FromClause(true, new[] { from });

        var selectBody = Sql.SelectBody(null, new SqlExpr[] { Sql.SingleNameExpr("*") }, new SqlSelectBodyClause[] { fromClause });

        return Sql.Select(selectBody);
    }
}
