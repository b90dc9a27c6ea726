/*
 * Replaces each T-SQL column alias node with a common SQL alias node that keeps the same
 * expression and rebuilds the alias as an AS clause; MEF exports register it for Sy->Snow and
 * TSql->Snow.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select;

/// <summary>
/// SELECT [columnName = alias ...] translation to
/// SELECT [alias as columnName ...]
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnAliasReplacer :
    TSqlSingleReplaceAstDelegate<TSqlExprAlias, SqlExprAlias, TSqlToSnow.TSqlToSnowContext>
{
    protected override SqlExprAlias NewNode(TSqlExprAlias node, TSqlToSnow.TSqlToSnowContext ctx)
    {
        var alias = SqlEmit.Instance.AsClause(node.Alias, aas: true);
        // The expression is passed through as is; this delegate changes only the alias form.
        return SqlEmit.Instance.ExprAlias(node.Expr, alias);
    }
}
