/*
 * Removes DEALLOCATE PREPARE statements when migrating to Snow script, but only those whose name
 * is listed in the context as a converted prepared statement. IsApplicable checks the migration
 * flag, the statement kind, a present name and membership in that set, and NewNodes then returns
 * no replacement statements.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using AstNode = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSDeallocatePrepareReplacer : TdMultiReplaceAstDelegate<TdStat, AstNode.SqlStat, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            return context.ShouldMigrateToSnowScript &&
                node.Stat is SqlDeallocatePrepared deallocate &&
                deallocate.Name.HasValue &&
                context.ConvertedPreparedStatementNames.Contains(deallocate.Name.Value.GetName());
        }

        protected override AstNode.SqlStat[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            return [];
        }
    }
}
