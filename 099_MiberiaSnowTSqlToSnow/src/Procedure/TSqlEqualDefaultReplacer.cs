/*
 * Rewrites a T-SQL equals-sign parameter default as a DEFAULT clause wrapping the same default
 * expression, for the Sy->Snow and TSql->Snow exports.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlEqualDefaultReplacer : TSqlSingleReplaceAstDelegate<TSqlEqualDefault, ISqlParameterDefaultValue, TSqlToSnowContext>
{
    /// <summary>
    /// A default whose parent in the context is not a parameter declaration does not qualify for
    /// replacement.
    /// </summary>
    protected override bool IsApplicable(TSqlEqualDefault node, TSqlToSnowContext ctx) =>
        ctx.Parent is SqlParameterDeclaration;

    protected override ISqlParameterDefaultValue NewNode(TSqlEqualDefault node, TSqlToSnowContext ctx) =>
        Sql.DefaultClause(
            Sql.DefaultOptionExpression(node.Default)
        );
}
