/*
 * Each EXECUTE statement found is reported to the census as a declaration change that cannot be
 * proven from the script, and the visit then continues below the node; the census comes in through
 * MEF.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DeclarationCensusPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExecutedStatementCensusPreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
    {
        private readonly ITSqlSupersededDeclarationCensus census;

        [ImportingConstructor]
        public TSqlExecutedStatementCensusPreprocess(ITSqlSupersededDeclarationCensus census)
        {
            this.census = census;
        }

        protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
        {
            // No arguments are passed, so every EXECUTE counts the same whatever it runs.
            census.RecordUnprovenDeclarationChange();
            base.Visit(node, ctx);
        }
    }
}
