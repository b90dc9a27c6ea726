/*
 * Rewrites a SELECT that must declare a result set inside an anonymous block into Snow Script
 * statements. When the batch has exactly one result set, the query is assigned to BlockResultSet.
 * Otherwise each SELECT gets its own TABLE variable, named BlockResultSet plus the current counter
 * and added to ctx.AnonymousBlockDeclarations. It is then assigned, declared as a temporal table
 * and appended to the result array. CurrentResultSet advances on every replacement, so visit order
 * decides the numbering.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlScriptStatToSSSelectReplacer : TSqlsStatHandler
    {
        private const string BlockResultSetConst = "BlockResultSet";

        /// <summary>
        /// Highest priority lets this handler claim the SELECT before lower-priority handlers.
        /// </summary>
        public override PriorityLevel SCPriority { get { return PriorityLevel.Highest; } } //We want to be the first one

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // All three must hold: the statement is a SELECT, the batch becomes an anonymous
            // block, and the SELECT is marked as declaring a result set.
            return node.Statement is SqlSelect select
                && context.BatchToAnonymousBlock
                && TSqlDecorations.GetShouldDeclareResultset(select, context.ItemInstance);
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            // Any TotalResultSet other than exactly one, including zero, takes the
            // multi-result-set path.
            bool replaceToResultSet = ctx.TotalResultSet == 1;

            List<ITSqlsStatement> returnStatements = new List<ITSqlsStatement>();

            if (replaceToResultSet)
            {
                var assignToBlockResultSet = (SfStat)TSqlToSSReturnResultsetsEmitter.EmitSingleNameAsignment(node.Statement as SqlSelect, BlockResultSetConst);
                returnStatements.Add(TSqls.Stat(assignToBlockResultSet.Stat));
            }
            else
            {
                // Example: with CurrentResultSet equal to 2, the variable is BlockResultSet2.
                var temporalResultSet = BlockResultSetConst + ctx.CurrentResultSet;

                // The variable is declared at block level, not among the returned statements.
                AddDeclareResultsetVariable(ctx, temporalResultSet);

                /// asignamos query a TemporalResultSet
                var assignTemporalResultSet = (SfStat)SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment(temporalResultSet);
                // The three emitted statements are assignment, temporal table declaration, then
                // array append, in that order.
                returnStatements.Add(TSqls.Stat(assignTemporalResultSet.Stat));

                var createTemporalResultSet = (SfStat)SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(node.Statement as ISqlQuery, temporalResultSet);
                returnStatements.Add(TSqls.Stat(createTemporalResultSet.Stat));

                var appendTableToResultset = (SfStat)SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend(temporalResultSet);
                returnStatements.Add(TSqls.Stat(appendTableToResultset.Stat));
            }
            result = returnStatements.ToArray();
            // Incremented on both paths, so the next SELECT gets the next suffix.
            ctx.CurrentResultSet++;
            return true;
        }

        /// <summary>
        /// Builds DECLARE &lt;name&gt; TABLE and queues it for the anonymous block.
        /// </summary>
        private void AddDeclareResultsetVariable(TSqlToSnowContext ctx, string resultSetVariableName)
        {
            var dataType = Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Table)));

            var simpleName = Sql.SimpleName(resultSetVariableName);

            var nameList = Sql.NameList(new List<SqlName>() { simpleName });

            var declareStatement = Sql.LocalVariableDeclare(nameList, dataType);

            // The list is created lazily on the first multi-result-set SELECT.
            ctx.AnonymousBlockDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();

            ctx.AnonymousBlockDeclarations.Add(Sql.DeclarationItemWithSemiColon(declareStatement));

        }
    }
}
