/*
 * Handles SELECT statements that carry an INTO clause. The target table name is recorded in the
 * declaration census as declared, and the INTO clause itself is registered with the altered-table
 * index. Both services arrive through MEF. Statements without INTO go straight to the base visit.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DeclarationCensusPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectIntoDeclaredTableCensusPreprocess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
    {
        private readonly ITSqlSupersededDeclarationCensus census;
        private readonly ITSqlAlteredTableIndex alteredTables;

        [ImportingConstructor]
        public TSqlSelectIntoDeclaredTableCensusPreprocess(
            ITSqlSupersededDeclarationCensus census,
            ITSqlAlteredTableIndex alteredTables)
        {
            this.census = census;
            this.alteredTables = alteredTables;
        }

        protected override void Visit(SqlSelect node, TSqlPreProcessContext ctx)
        {
            if (node.TryGetIntoClause(out var into))
            {
                census.RecordDeclaredTable(ReadTargetName(into));
                alteredTables.RegisterSelectIntoTable(into);
            }

            base.Visit(node, ctx);
        }

        /// <summary>
        /// Reads the name from the first INTO argument when its expression is a name. A null
        /// clause, a missing argument list or a non-name expression yields an empty string, which
        /// is still passed to RecordDeclaredTable.
        /// </summary>
        private static string ReadTargetName(SqlInto into)
        {
            return into?.Arguments?.First is SqlArgument { Expr: ISqlName targetName }
                ? TSqlDeclaredName.Read(targetName)
                : string.Empty;
        }
    }
}
