/*
 * Removes WITH index option nodes in both the TSql and Sy pipelines, using BaseRemoveNodeReplacer
 * at low priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWithIndexOptionReplacer
: BaseRemoveNodeReplacer<TSqlWithIndexOption, TSqlToSnowContext>
{
    /// <summary>
    /// Low priority places this removal after higher-priority delegates in the SCPriority ordering.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;
}
