/*
 * Two exported preprocess delegates report to a census interface by calling
 * RecordUnprovenDeclarationChange when a node falls outside what they accept. The first checks
 * each script unit for parse errors in the unit itself or in its descendant compounds. The second
 * checks each data definition statement against a fixed list of create, routine alter, index and
 * drop forms. Both record before passing the node to the base Visit.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DeclarationCensusPreprocess
{
    /// <summary>
    /// Records an unproven declaration change for every script unit that is,
    /// or contains, a statement the parser could not handle.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUnparsedStatementCensusPreprocess
        : BaseSearchAstDelegate<IScriptUnit, TSqlPreProcessContext>
    {
        /// <summary>
        /// Supplied through the importing constructor; this class only records into it.
        /// </summary>
        private readonly ITSqlSupersededDeclarationCensus census;

        [ImportingConstructor]
        public TSqlUnparsedStatementCensusPreprocess(
            ITSqlSupersededDeclarationCensus census)
        {
            this.census = census;
        }

        protected override void Visit(IScriptUnit node, TSqlPreProcessContext ctx)
        {
            // A unit with several error statements still records once, because Any stops at the
            // first error it finds.
            if (node.IsError
                || node.DescendentCompounds(false)
                    .Any(statement => statement.IsError))
            {
                census.RecordUnprovenDeclarationChange();
            }

            // Runs whether or not a record was made, so the base search still gets every unit.
            base.Visit(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUnprovenDeclarationCensusPreprocess
        : BaseSearchAstDelegate<Miberia.AnsiSql.AST.SqlDataDefinitionLanguage,
            TSqlPreProcessContext>
    {
        private readonly ITSqlSupersededDeclarationCensus census;

        [ImportingConstructor]
        public TSqlUnprovenDeclarationCensusPreprocess(
            ITSqlSupersededDeclarationCensus census)
        {
            this.census = census;
        }

        protected override void Visit(
            Miberia.AnsiSql.AST.SqlDataDefinitionLanguage node,
            TSqlPreProcessContext ctx)
        {
            // A CREATE TABLE leaves the census untouched, while any data definition kind missing
            // from the list is recorded.
            if (!LeavesEveryDeclarationAsDeclared(node))
            {
                census.RecordUnprovenDeclarationChange();
            }

            // Runs for recorded and unrecorded statements alike.
            base.Visit(node, ctx);
        }

        /// <summary>
        /// Definition and drop forms that are not recorded as unproven
        /// declaration changes. Every other data definition statement is
        /// recorded.
        /// </summary>
        private static bool LeavesEveryDeclarationAsDeclared(
            Miberia.AnsiSql.AST.SqlDataDefinitionLanguage node) =>
            node is Miberia.AnsiSql.AST.SqlCreateTable
                or Miberia.AnsiSql.AST.SqlCreateProcedure
                or Miberia.AnsiSql.AST.SqlCreateFunction
                or Miberia.AnsiSql.AST.SqlCreateMethod
                or Miberia.AnsiSql.AST.SqlCreateView
                or Miberia.AnsiSql.AST.SqlCreateTrigger
                or Miberia.AnsiSql.AST.SqlAlterRoutineStatement
                or Miberia.AnsiSql.AST.SqlCreateIndex
                or Miberia.AnsiSql.AST.SqlDropStatement
                or Miberia.AnsiSql.AST.SqlDropTrigger
                or Miberia.AnsiSql.AST.SqlDropSynonym;
    }
}
