/*
 * Tracks how deeply DO blocks are nested, using a counter on the shared context, for the Pg, GP
 * and Nz conversions. All other handling of the statement comes from the base class, which is
 * built with the missing-dependencies helper.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgDoStatementReplacer : BaseTransformationPendingReplacer<PgDoStatement, PgToSnowContext>
    {
        [ImportingConstructor]
        public PgDoStatementReplacer(MissingDependenciesHelper missingDependenciesHelper)
            : base(missingDependenciesHelper)
        {
        }

        protected override void BeforeChildren(PgDoStatement node, PgToSnowContext ctx)
        {
            // The counter goes up before the children and down after them. With a DO block inside
            // another, it reads 2 inside the inner block and 0 again once the outer block ends.
            ctx.IsInsideDo++;
        }

        protected override void AfterChildren(PgDoStatement node, PgToSnowContext ctx)
        {
            ctx.IsInsideDo--;
        }
    }
}
