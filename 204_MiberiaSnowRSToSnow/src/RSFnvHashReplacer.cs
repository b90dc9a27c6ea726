/*
 * Rewrites FNV_HASH calls as HASH calls and copies the old node's decorations onto the new node. A
 * two-argument call keeps only its first argument, and any other argument count is passed through
 * unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSFnvHashReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const string FnvHash = "FNV_HASH";
    private const string Hash = "HASH";

    protected override object SelectionKey => FnvHash;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        var argumentList = CreateHashFunctionArguments(node, ctx);
        var newNode = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Hash)), argumentList);

        ctx.CurrentItem.SourceBuilder.CopyDecorations(newNode, node);

        return newNode;
    }


    private SqlArgumentList CreateHashFunctionArguments(SqlFunctionExpr node, RSToSnowContext context)
    {
        // Example: FNV_HASH(a, b) becomes HASH(a), while FNV_HASH(a) or a three-argument call
        // keeps all its arguments.
        var arguments = node.ArgumentList.Arguments.Count == 2 ? (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { node.ArgumentList.Arguments[0] } : node.ArgumentList.Arguments;
        return Sql.ArgumentList(arguments);
    }
}
