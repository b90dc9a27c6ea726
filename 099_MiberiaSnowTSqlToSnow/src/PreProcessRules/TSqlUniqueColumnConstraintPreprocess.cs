using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// <C2SHelper>
    /// Inside an ALTER TABLE, a unique column constraint turns off the IF EXISTS guard.
    /// </C2SHelper>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUniqueColumnConstraintPreprocess
        : BaseSearchAstDelegate<TSqlUniqueColumnConstraint, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlUniqueColumnConstraint node, TSqlPreProcessContext ctx)
        {
            // The flag is a single setting on the shared context, not a per-node mark. Any later
            // reader of ctx sees it turned off for the rest of the ALTER TABLE.
            if (ctx.IsInsideAlterTable)
            {
                ctx.IfExistsNeeded = false;
            }
        }
    }
}
