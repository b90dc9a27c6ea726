/*
 * Tracks how deeply compound statement blocks are nested during preprocessing. The shared context
 * counter goes up on entering each block and down on leaving it. Outside routine bodies,
 * IsEmbedded is set on entry and cleared only when the outermost block closes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQCompoundStatPreProcess : BaseSearchAstDelegate<SqlCompoundStat, BQToSnowPreProcessContext>
    {
        protected override void BeforeChildren(SqlCompoundStat node, BQToSnowPreProcessContext ctx)
        {
            // Every block is counted, including those inside routine bodies, so the increments
            // here stay balanced with the decrements in AfterChildren.
            ctx.CompoundStatementCounter += 1;

            if (!ctx.InsideRoutineBody)
                ctx.IsEmbedded = true;
        }

        protected override void AfterChildren(SqlCompoundStat node, BQToSnowPreProcessContext ctx)
        {
            ctx.CompoundStatementCounter -= 1;

            // This resets to false only once the outermost block has closed.
            if (!ctx.InsideRoutineBody && ctx.CompoundStatementCounter == 0)
                ctx.IsEmbedded = false;
        }
    }
}
