/*
 * Puts an ALTER SESSION statement that sets GEOGRAPHY_OUTPUT_FORMAT to 'WKT' in front of each
 * terminated statement that carries the table-with-geography-column flag. IsApplicable reads that
 * flag through BQDecorations from the context's ItemInstance, so the flag has to be saved on that
 * same instance and node first. NewNodes then returns the new statement followed by the untouched
 * original.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Script.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQAlterGeographyOutputFormatReplacer : MultiReplaceAstDelegate<BQsStatWithTermination, BQsStatWithTermination, BQToSnowContext>
    {
        private const string AlterSessionParameter = "GEOGRAPHY_OUTPUT_FORMAT";
        private const string GeographyOutputFormat = "WKT";
        private static readonly BQsEmit BQs = BQsEmit.Instance;

        protected override bool IsApplicable(BQsStatWithTermination node, BQToSnowContext context)
        {
            return BQDecorations.GetDecorationTableWithGeographyColumn(node, context.ItemInstance);
        }

        protected override BQsStatWithTermination[] NewNodes(BQsStatWithTermination node, BQToSnowContext ctx)
        {
            var nodes = new List<BQsStatWithTermination>();

            var alterSessionSetParameter = Sf.AlterSessionSetParameter(Sql.SimpleName(AlterSessionParameter), Sql.LiteralExpr(GeographyOutputFormat));
            var commands = Sf.AlterSessionSet(Sequence.Create<Miberia.SnowFlake.Sql.Ast.SfAlterSessionSetParameter, SqlComma>(alterSessionSetParameter));

            // The session statement is added before the original node so the output format is
            // already set when the original statement runs.
            nodes.Add(BQs.StatWithTermination(Sf.AlterSession(commands), true));
            nodes.Add(node);
            return nodes.ToArray();
        }
    }
}
