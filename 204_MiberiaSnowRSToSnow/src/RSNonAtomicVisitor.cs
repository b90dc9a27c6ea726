/*
 * A NONATOMIC procedure option marks the context as non-atomic and keeps the option node;
 * RSBeginTransactionVisitor reads that flag to decide whether to count a transaction start.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSNonAtomicVisitor : BaseSearchAstDelegate<RSNonAtomic, RSToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(RSNonAtomic node, RSToSnowPreProcessContext ctx)
        {
            ctx.IsNonAtomicProcedure = true;
            ctx.NonAtomicOption = node;
        }
    }
}
