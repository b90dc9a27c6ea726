/*
 * Upper-cases the names in procedure parameter declarations, using their JavaScript-format name,
 * so a parameter myParam is written as MYPARAM.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdParameterNameReplacer : TdSingleReplaceAstDelegate<SqlName, SqlName, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Limited to names whose direct parent is a parameter declaration, so other names are left
    /// alone.
    /// </summary>
    protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context) =>
        context.Parent is SqlParameterDeclaration;

    protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
    {
        return CommonUtils.EmitSqlName(node.GetName(NameFormat.Javascript).ToUpper());
    }
}
