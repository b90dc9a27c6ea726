/*
 * Rewrites transaction control statements using ctx.TransactionControlStatCount, a counter it
 * shares with the TRUNCATE replacer. A BEGIN that the decorations mark as consumed is removed. A
 * COMMIT or ROLLBACK seen while more than one control statement is pending is kept and followed by
 * a new BEGIN. Both rewrites lower the counter by one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSTransactionControlStatReplacer : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
    {
        private static RSEmit RS => RSEmit.Instance;

        protected override bool IsApplicable(RSStat node, RSToSnowContext context)
        {
            if (IsConsumedTransactionStart(node, context))
            {
                return true;
            }

            // At a count of 1 the final COMMIT or ROLLBACK is left alone, so no BEGIN follows it.
            // For example, with a count of 2 a COMMIT gains a BEGIN and the count drops to 1, and
            // a later COMMIT is left unchanged.
            return node.Stat is SqlCommit or SqlRollback && context.TransactionControlStatCount > 1;
        }

        protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
        {
            // The check is repeated from IsApplicable. The counter is still lowered when the BEGIN
            // is dropped, and returning an empty array removes the statement.
            if (IsConsumedTransactionStart(node, ctx))
            {
                ctx.TransactionControlStatCount--;
                return Array.Empty<RSStat>();
            }

            ctx.TransactionControlStatCount--;
            RSStat beginTransaction = RS.Stat(
                Sql.BeginTransaction(BeginStartKeywords.Begin),
                semicolon: true);

            return new[] { node, beginTransaction };
        }

        private static bool IsConsumedTransactionStart(RSStat node, RSToSnowContext context)
        {
            return node.Stat is SqlBeginTransaction beginTransaction &&
                   RSDecorations.ShouldConsumeTransactionStart(
                       beginTransaction,
                       context.ItemInstance);
        }
    }
}
