/*
 * Replaces a ROLLBACK statement by collecting its options and passing them to the conditional
 * FROM/WHERE helper. Those options are an abort message, a FROM clause and a WHERE clause. The
 * helper builds the output statements from that information. Outside triggers, "ROLLBACK" is also
 * supplied as the statement to raise; inside a trigger it stays null.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSRollbackReplacer : TdMultiReplaceAstDelegate<TdStat, ISqlStatement, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it can be null when no helper export exists.
        /// </summary>
        private readonly ITdConditionalFromWhereHelper TdConditionalFromWhereHelper;
        public override PriorityLevel SCPriority => PriorityLevel.U;

        [ImportingConstructor]
        public TdToSSRollbackReplacer(
            [Import(AllowDefault = true)] ITdConditionalFromWhereHelper tdConditionalFromWhereHelper
            )
        {
            this.TdConditionalFromWhereHelper = tdConditionalFromWhereHelper;
        }

        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            // Applicability depends only on the wrapped statement being SqlRollback, whatever the
            // migration mode.
            return node.Stat is SqlRollback;
        }

        protected override ISqlStatement[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            if (!(node.Stat is SqlRollback rollbackStat))
            {
                // A non-rollback statement is returned unchanged as the single result.
                return [node];
            }

            string messageRaiseStatement = null;

            //Only raise it when the statement is not inside of a trigger
            if (!ctx.ProceduralContext.Is(Miberia.Snow.Common.ProceduralScope.ProceduralObjectKind.Trigger))
            {
                messageRaiseStatement = "ROLLBACK";
            }

            // Each option is the first of its kind in Options; later duplicates are ignored, and
            // an absent option leaves its field null.
            var nodeInformation = new ConditionalFromWhereInformation()
            {
                OptionalMessage = (rollbackStat.Options.FirstOrDefault(x => x is TdRollBackLiteral) as TdRollBackLiteral)?.AbortMessage,
                MessageRaiseStatement = messageRaiseStatement,
                FromClause = rollbackStat.Options.FirstOrDefault(x => x is SqlFromClause) as SqlFromClause,
                WhereClause = rollbackStat.Options.FirstOrDefault(x => x is SqlWhereClause) as SqlWhereClause,
            };
            return TdConditionalFromWhereHelper.ReplaceRollback(node, ctx, nodeInformation);
        }
    }
}
