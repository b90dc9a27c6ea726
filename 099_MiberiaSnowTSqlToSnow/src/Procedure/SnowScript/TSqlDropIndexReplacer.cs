/*
 * Exported to both the Sy->Snow and TSql->Snow pipelines, this remove-node replacer targets
 * statements wrapping DROP INDEX, at priority level 10.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDropIndexReplacer : BaseRemoveNodeReplacer<TSqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.PriorityLevel10;

    /// <summary>
    /// Checks only the wrapped statement's type, with no context flags.
    /// </summary>
    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        => node.Stat is TSqlDropIndex;
}
