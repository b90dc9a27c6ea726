/*
 * Counts the constraints the traversal is currently inside: the count goes up before an
 * OraConstraint's children and down after them, so it is positive exactly while inside one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraConstraintPreProcess : BaseSearchAstDelegate<OraConstraint, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraConstraint node, OraPreprocessContext ctx)
        {
            ctx.ConstraintNestingLevel++;
        }

        protected override void AfterChildren(OraConstraint node, OraPreprocessContext ctx)
        {
            ctx.ConstraintNestingLevel--;
        }
    }
}
