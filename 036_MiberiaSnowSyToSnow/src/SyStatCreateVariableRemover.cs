/*
 * Removes Sybase statement wrappers that hold a CREATE VARIABLE statement during the "Sy->Snow"
 * translation.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyStatCreateVariableRemover : BaseRemoveNodeReplacer<SyStat, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.InnerStructure;

        /// <summary>
        /// Children are still visited, and the removal applies only to the wrapper chosen by
        /// IsApplicable.
        /// </summary>
        protected override bool ShouldSkipChildren => false;

        protected override bool IsApplicable(SyStat node, ToSnowContext context)
        {
            // A SyStat that wraps any other kind of statement is left alone.
            return node.Stat is SyCreateVariable;
        }
    }
}
