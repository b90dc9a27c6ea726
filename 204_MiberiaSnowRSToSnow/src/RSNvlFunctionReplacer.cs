/*
 * Renames NVL calls that have more than two arguments to COALESCE and leaves their arguments as
 * they are.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSNvlFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const string Nvl = "NVL";
    private const string Coalesce = "COALESCE";

    protected override object SelectionKey => Nvl;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        => node.ArgumentList.Arguments.Count > 2;

    /// <summary>
    /// Only the name is replaced, while the nulls keep the original arguments; for example, NVL(a,
    /// b, c) becomes COALESCE(a, b, c).
    /// </summary>
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx) => node.Copy(
        Sql.SingleNameExpr(Coalesce),
        null,
        null
    );
}
