using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Light-weight replacer that walks every <see cref="SqlLiteralExpr"/> in the Teradata AST
/// and rewrites its literal text via <see cref="TdsToSnowBashVariableReplacingUtils"/>
/// when it contains a bash variable reference.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
internal class TdsToSSBashVariableLiteralExprReplacer
    : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
    {
        // Literals that already carry a parse error are left as they are.
        return !node.IsError
            && TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(node.Literal.Text, context);
    }

    /// <summary>
    /// A new literal replaces the old one, built from the rewritten text of the original.
    /// </summary>
    protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
        => TdsToSnowBashVariableReplacingUtils.TransformLiteral(node.Literal.Text, ctx);
}
