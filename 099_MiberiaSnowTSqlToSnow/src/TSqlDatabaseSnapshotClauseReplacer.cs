/*
 * Returns each TSqlDatabaseSnapshotClause unchanged, registered only for TSql->Snow. The clause
 * stays in place for TSqlCreateDatabaseSnapshotReplacer, which reads its source database.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDatabaseSnapshotClauseReplacer
    : TSqlSingleReplaceAstDelegate<TSqlDatabaseSnapshotClause, TSqlDatabaseSnapshotClause, TSqlToSnowContext>
    {
        protected override TSqlDatabaseSnapshotClause NewNode(TSqlDatabaseSnapshotClause node, TSqlToSnowContext ctx)
        {
            return node;
        }
    }
}
