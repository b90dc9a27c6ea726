/*
 * Records the name of each view created by a CREATE VIEW statement as a declared table in the
 * census received through MEF composition, then lets the base search continue below the node.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DeclarationCensusPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDeclaredViewCensusPreprocess : BaseSearchAstDelegate<SqlCreateView, TSqlPreProcessContext>
    {
        private readonly ITSqlSupersededDeclarationCensus census;

        [ImportingConstructor]
        public TSqlDeclaredViewCensusPreprocess(ITSqlSupersededDeclarationCensus census)
        {
            this.census = census;
        }

        protected override void Visit(SqlCreateView node, TSqlPreProcessContext ctx)
        {
            census.RecordDeclaredTable(TSqlDeclaredName.Read(node.ViewName));
            // Calling the base keeps the walk going into the view definition, so nodes inside it
            // are still visited.
            base.Visit(node, ctx);
        }
    }
}
