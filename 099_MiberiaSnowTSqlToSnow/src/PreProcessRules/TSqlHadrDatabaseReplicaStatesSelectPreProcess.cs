/*
 * For each select body, asks the injected matcher, using the context's symbol resolver, whether it
 * is a HADR monitor select. When it is, the body is marked for the current item instance; bodies
 * that do not match are left untouched.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlHadrDatabaseReplicaStatesSelectPreProcess
        : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        private readonly ITSqlHadrDatabaseReplicaStatesSelectMatcher selectMatcher;

        [ImportingConstructor]
        public TSqlHadrDatabaseReplicaStatesSelectPreProcess(ITSqlHadrDatabaseReplicaStatesSelectMatcher selectMatcher)
        {
            this.selectMatcher = selectMatcher;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            if (selectMatcher.IsHadrMonitorSelect(node, ctx.SymbolResolver))
            {
                node.MarkHadrMonitorSelect(ctx.ItemInstance);
            }
        }
    }
}
