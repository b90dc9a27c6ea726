/*
 * Builds a MERGE that updates existing target rows from a source row matched on primary key. Build
 * takes the target's key and non-key column names, ANDs the key equalities into the ON predicate,
 * and makes each non-key column a SET assignment in one WHEN MATCHED UPDATE clause. The target is
 * aliased "tgt" and the source is referenced as "src", so the caller's USING source has to carry
 * that alias.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

internal static class InfPcMergeStatementBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <param name="sourceColumnName">
    /// Maps the target-table column to its source-table column name. <c>null</c> means the two
    /// share a name (the unqualified / one-to-one case).
    /// </param>
    internal static ISqlStatement Build(
        TargetTransformation target, SqlName qualifiedName, SqlMergeUsing usingSource, Func<string, string>? sourceColumnName = null)
    {
        var primaryKeyColumns = InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(target);
        var nonPrimaryKeyColumns = InfPcUpdateStrategyTranslatorBase.NonPrimaryKeyColumnNames(target);
        // The identity fallback compares same-named columns, for example tgt.ID = src.ID.
        var resolveSource = sourceColumnName ?? (column => column);

        // Keys A and B give tgt.A = src.A AND tgt.B = src.B.
        SqlExpr on = InfPcUpdateStrategyTranslatorBase.BuildAndPredicate(
            primaryKeyColumns.Select(primaryKey => Sql.Eql(
                InfPcUpdateStrategyTranslatorBase.QualifiedName("tgt", primaryKey),
                InfPcUpdateStrategyTranslatorBase.QualifiedName("src", resolveSource(primaryKey)))));

        // Non-PK columns are SET from the incoming row; PK columns are untouched.
        var setExpressions = nonPrimaryKeyColumns
            .Select(column => Sql.Eql(
                InfPcUpdateStrategyTranslatorBase.QualifiedName("tgt", column),
                InfPcUpdateStrategyTranslatorBase.QualifiedName("src", resolveSource(column))))
            .Cast<SqlExpr>()
            .ToList();

        // With no WHEN NOT MATCHED clause, unmatched source rows insert nothing.
        var whenMatched = Sql.MergeWhenMatchedClause(Sql.MergeUpdateSpecification(setExpressions));

        return Sql.MergeStatement(
            Sql.MergeTargetName(qualifiedName),
            usingSource,
            on,
            true,
            Sql.AsCorrelationName(new System.Nullable<bool>(true), Sql.SimpleName((SqlIdent)"tgt")),
            Zenletia.Common.AST.Sequence.Create<ISqlMergeMatchOperation>(
                new List<ISqlMergeMatchOperation> { whenMatched }));
    }

}
