/*
 * Removes empty T-SQL statements from the TSql and Sy to Snow output through the shared
 * node-removal base, at normal priority.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStatReplacer : BaseRemoveNodeReplacer<TSqlEmptyStat, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;
}
