/*
 * Matches calls by the DECODE selection key and returns each matched call unchanged, adding no
 * issue and building no new node.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraDecodeFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "DECODE" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx) => node;
}
