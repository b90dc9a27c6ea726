/*
 * Two MEF-exported delegates, registered for both the TSql->Snow and Sy->Snow pipelines, match a
 * DML table factor or its source node when the wrapped statement is a MERGE that carries an OUTPUT
 * clause. In both, NewNode returns the very node it was given, so a match leaves the tree
 * unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.FromElements;

/// <summary>
/// Matches DML table factors whose source is a merge statement with an OUTPUT clause
/// and keeps the node as it is.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDmlTableFactorReplacer : TSqlSingleReplaceAstDelegate<TSqlDmlTableFactor, TSqlDmlTableFactor, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlDmlTableFactor node, TSqlToSnowContext context)
    {
        if (node.DmlTableFactorSource.Dml is TSqlMergeStatement mergeStatement)
        {
            // The property pattern is false both when OutputClause is null and when it holds no
            // value.
            return mergeStatement.OutputClause is { HasValue: true };
        }

        return false;
    }

    protected override TSqlDmlTableFactor NewNode(TSqlDmlTableFactor node, TSqlToSnowContext ctx) => node;
}


/// <summary>
/// Applies the same MERGE-with-OUTPUT test as above, but directly to the source node.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDmlTableFactorSourceReplacer : TSqlSingleReplaceAstDelegate<TSqlDmlTableFactorSource, TSqlDmlTableFactorSource, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlDmlTableFactorSource node, TSqlToSnowContext context)
    {
        if (node.Dml is TSqlMergeStatement mergeStatement)
        {
            return mergeStatement.OutputClause is { HasValue: true };
        }

        return false;
    }

    protected override TSqlDmlTableFactorSource NewNode(TSqlDmlTableFactorSource node, TSqlToSnowContext ctx) => node;
}
