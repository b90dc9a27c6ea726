/*
 * Replaces a BigQuery PERCENT node in a table sample with just its number expression, so `10
 * PERCENT` becomes `10`.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;


/// <summary>
/// Delegate handler to replace a <see cref="Miberia.BQ.Sql.Ast.BQPercent"/>.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTableSamplePercentReplacer : SingleReplaceAstDelegate<BQPercent, SqlExpr, BQToSnowContext>
{
    protected override SqlExpr NewNode(BQPercent node, BQToSnowContext ctx)
    {
        return node.Number;
    }
}
