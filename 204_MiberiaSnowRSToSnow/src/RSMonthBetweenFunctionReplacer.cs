/*
 * Rewrites MONTHS_BETWEEN calls by wrapping every argument in an explicit cast to TIMESTAMP_NTZ,
 * while keeping the function name and the rest of the node.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;


namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSMonthBetweenFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override object SelectionKey
    {
        get { return "MONTHS_BETWEEN"; }
    }
    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Every argument is cast, whatever their count; for example, MONTHS_BETWEEN(a, b) gets a
        // and b each cast explicitly to TIMESTAMP_NTZ.
        var newArguments = node.ArgumentList.Arguments
                .Select<SqlArgumentBase, SqlArgumentBase>(arg => Sql.Argument(Sql.ExplicitCast(arg, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.TIMESTAMP_NTZ)))))
                .ToList();
        // The null name keeps the original function name, and only the argument list is swapped.
        return node.Copy(null, Sql.ArgumentList(newArguments), ctx);
    }

}
