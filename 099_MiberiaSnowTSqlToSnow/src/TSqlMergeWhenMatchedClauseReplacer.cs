/*
 * Rebuilds each WHEN MATCHED clause for Snowflake output, since IsApplicable always returns true.
 * The new clause keeps the query specification, NOT flag and search condition, passes null for
 * byTargetSource, and sets the AND flag from whether the original clause has one.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlMergeWhenMatchedClauseReplacer : TSqlSingleReplaceAstDelegate
    <SqlMergeWhenMatchedClause, SqlMergeWhenMatchedClause, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        SqlMergeWhenMatchedClause node,
        TSqlToSnowContext context)
    {

        return true;
    }

    protected override SqlMergeWhenMatchedClause? NewNode(SqlMergeWhenMatchedClause node,
        TSqlToSnowContext ctx) =>
        SqlEmit.Instance.MergeWhenMatchedClause(
            node.MergeQuerySpecification,
            not: node.Not.GetValueOrDefault(),
            byTargetSource: null,
            and: node.And.HasValue,
            searchCondition: node.SearchCondition.GetValueOrDefault()
            );
}
