/*
 * Tracks in the context whether the traversal is inside a routine body, setting InsideRoutineBody
 * before the body's children are visited and clearing it after them.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQRoutineBodyPreProcess : BaseSearchAstDelegate<BQRoutineBody, BQToSnowPreProcessContext>
    {
        protected override void BeforeChildren(BQRoutineBody node, BQToSnowPreProcessContext ctx)
        {
            ctx.InsideRoutineBody = true;
        }

        protected override void AfterChildren(BQRoutineBody node, BQToSnowPreProcessContext ctx)
        {
            // The flag is set to false here, not restored to any earlier value.
            ctx.InsideRoutineBody = false;
        }
    }
}
