/*
 * Attaches a ProcedureSection warning to each WITH aggregate list node in the T12-to-Snow
 * translation and returns the same node unchanged, so the clause is kept but flagged. MEF exports
 * the class as an AST delegate, and the base class calls NewNode for each
 * SqlWithAggregateFunctionList node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdWithAggregateFunctionListReplacer : TdSingleReplaceAstDelegate<SqlWithAggregateFunctionList, SqlWithAggregateFunctionList, T12ToSnowReplacerContext>
    {
        private const string WithClause = "WITH CLAUSE";

        protected override SqlWithAggregateFunctionList NewNode(SqlWithAggregateFunctionList node, T12ToSnowReplacerContext ctx)
        {
            SqlWithAggregateFunctionList sqlWithAggregateFunctionList = node;
            // The warning's single argument names the flagged clause.
            this.EwiProcessor.AddEwiDecoration(sqlWithAggregateFunctionList, ctx, IssueName.ProcedureSection, args: new string[1] { "WITH CLAUSE" });
            return sqlWithAggregateFunctionList;
        }
    }
}
