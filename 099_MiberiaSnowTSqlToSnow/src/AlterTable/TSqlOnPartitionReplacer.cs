/*
 * Registers a BaseRemoveNodeReplacer for TSqlOnPartitionOrExpr nodes under both the TSql and Sy
 * exports.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AlterTable
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOnPartitionReplacer :
        BaseRemoveNodeReplacer<TSqlOnPartitionOrExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Priority is ten below the default PriorityLevel value.
        /// </summary>
        public override PriorityLevel SCPriority => default(PriorityLevel) - 10;
    }
}
