/*
 * Removes WITH EXECUTE clauses through BaseRemoveNodeReplacer, but only when all their options are
 * RECOMPILE options.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithExecuteClauseReplacer : BaseRemoveNodeReplacer<TSqlWithExecuteClause, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlWithExecuteClause node, TSqlToSnowContext ctx)
        {
            // All returns true for an empty option list, so a clause with no options also
            // qualifies.
            return node.ExecuteOption.All(option => option is TSqlExecuteRecompileOption);
        }
    }
}
