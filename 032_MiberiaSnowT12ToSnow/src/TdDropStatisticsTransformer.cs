/*
 * Puts Js.EmptyStat() in place of a TdStat that wraps a TdDropStatistics or
 * TdDropStatisticsIndexAtEnd, at highest priority.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdDropStatisticsTransformer : TdBaseTransformAstDelegate<TdStat, T12ToJsTransformerContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override bool IsApplicable(TdStat delegator, T12ToJsTransformerContext context)
        {
            // The embedded check comes first, so neither drop-statistics form applies inside a
            // procedural block.
            if (context.IsEmbeddedInProceduralBlock) { return false; }

            ISqlStatement statement = delegator.Stat;
            return statement is TdDropStatistics || statement is TdDropStatisticsIndexAtEnd;
        }

        protected override void Transform(TdStat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            target.Add(Js.EmptyStat());
        }
    }
}
