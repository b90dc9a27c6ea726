using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// TdEmptyExpr has no AnsiToSnow counterpart, so it is replaced with a <c>default</c>
/// name expression.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdEmptyExprReplacer
    : TdSingleReplaceAstDelegate<TdEmptyExpr, SqlSingleNameExpr, T12ToSnowReplacerContext>
{
    protected override SqlSingleNameExpr NewNode(TdEmptyExpr node, T12ToSnowReplacerContext ctx)
    {
        // Every empty expression becomes the identifier default, wherever it appears.
        return SqlEmit.Instance.SingleNameExpr("default");
    }
}
