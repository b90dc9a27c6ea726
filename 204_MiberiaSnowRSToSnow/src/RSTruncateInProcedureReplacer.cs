/*
 * Inside a procedure, while transaction control statements remain pending, a TRUNCATE is followed
 * by a COMMIT. If more than one such statement remains, a fresh BEGIN is added as well. The
 * pending count lives in ctx.TransactionControlStatCount, which is shared with
 * RSTransactionControlStatReplacer. A TRUNCATE marked as being in a dynamic SQL branch, or found
 * inside a dynamic SQL block, is skipped.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSTruncateInProcedureReplacer : MultiReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
    {
        private static RSEmit RS => RSEmit.Instance;

        protected override bool IsApplicable(RSStat node, RSToSnowContext context)
        {
            // Only TRUNCATE TABLE statements are considered; every other statement is left alone.
            if (!(node.Stat is SqlTruncateTableStatement))
            {
                return false;
            }

            if (RSDecorations.IsTruncateInDynamicSqlBranch(
                    (SqlTruncateTableStatement)node.Stat,
                    context.ItemInstance) ||
                context.IsInsideDynamicSqlBlock)
            {
                return false;
            }

            // Only apply inside a procedure that has pending transaction control statements
            return context != null && context.IsInsideProcedure && context.TransactionControlStatCount > 0;
        }

        protected override RSStat[] NewNodes(RSStat node, RSToSnowContext ctx)
        {
            // TRUNCATE -> TRUNCATE; COMMIT; BEGIN TRANSACTION (when more transaction control statements follow)
            RSStat commit = RS.Stat(
                Sql.Commit(null, null),
                semicolon: true);

            List<RSStat> result = new()
            {
                node, // TRUNCATE keeps its original line
                commit
            };

            // At a count of 1 only the COMMIT is added and the counter stays the same. At a count
            // of 2 the output is TRUNCATE; COMMIT; BEGIN, and the counter drops to 1.
            if (ctx.TransactionControlStatCount > 1)
            {
                ctx.TransactionControlStatCount--;
                RSStat beginTransaction = RS.Stat(
                    Sql.BeginTransaction(BeginStartKeywords.Begin),
                    semicolon: true);

                result.Add(beginTransaction);
            }

            return result.ToArray();
        }
    }
}
