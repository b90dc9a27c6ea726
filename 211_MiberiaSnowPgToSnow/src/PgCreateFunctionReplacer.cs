/*
 * Rewrites CREATE FUNCTION nodes for the GP, Nz, Pg and RS conversions. It merges the function's
 * Specs into its characteristics and adds an object-tag comment to that list. BeforeChildren and
 * AfterChildren bracket the visit of the function's children. They raise and lower the context's
 * embedded level and set or clear IsInsideFunction, state on the shared context that stays set
 * while children are processed.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateFunctionReplacer :
        PgTopLevelObjectReplaceAstDelegate<PgCreateFunction, PgCreateFunction>
    {
        protected override void BeforeChildren(PgCreateFunction node, PgToSnowContext ctx)
        {
            // This must pair with DecreaseEmbeddedLevel in AfterChildren so the level returns to
            // its earlier value once the function is done.
            ctx.IncreaseEmbeddedLevel();
            ctx.IsInsideFunction = true;
        }

        protected override bool ReplaceTopLevel(
            PgCreateFunction node,
            PgToSnowContext ctx,
            out PgCreateFunction result)
        {
            // Specs come first, then the existing characteristics; for example, two specs and one
            // characteristic give a three-item list in that order.
            var newCharacteristics =
                node.Specs.Concat(node.Characteristics).ToList<ISqlRoutineCharacteristic>();
            // When tagging applies, the tag comment is added to this list in place.
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(newCharacteristics, ctx);
            // Only two slots get explicit values: the merged list goes into characteristics and
            // Specs becomes empty, so each spec now sits only in the merged list.
            result = node.Copy(
                null,
                null,
                default(Option<SqlParameterList>?),
                default(Option<SqlReturnsClause>?),
                Sequence.Create(newCharacteristics),
                default(Option<SqlDispatchClause>?),
                default(Option<SqlRoutineBody>?),
                Sequence<ISqlRoutineCharacteristic>.Empty,
                ctx);
            return true;
        }

        protected override void AfterChildren(PgCreateFunction node, PgToSnowContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
            // The flag is set to false when the function ends, not restored to the value it had
            // before.
            ctx.IsInsideFunction = false;
        }
    }
}
