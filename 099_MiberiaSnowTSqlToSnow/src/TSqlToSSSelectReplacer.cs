/*
 * Replaces each result-set-producing SELECT statement in a batch that is lowered to an anonymous
 * block, but only when the SELECT is decorated as needing a declared result set. With exactly one
 * result set in total, the statement becomes a single assignment to the fixed name BlockResultSet.
 * Otherwise each SELECT gets its own numbered name, built from the context's CurrentResultSet
 * counter. That name is declared as a VARIANT in the block's shared declaration list and filled
 * through a temporary table whose name is appended to an array. The counter is bumped after every
 * replacement, so SELECTs must be visited in statement order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSSelectReplacer : TSqlStatHandler
    {
        private const string BlockResultSetConst = "BlockResultSet";

        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
            => node.Stat is ISqlSetQuery setQuery
            && context.BatchToAnonymousBlock
            && TSqlDecorations.GetShouldDeclareResultset(setQuery, context.ItemInstance);


        /// <summary>
        /// Always reports success; the decision to act is made entirely in IsApplicable.
        /// </summary>
        public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
        {
            var select = (ISqlSetQuery)node.Stat;
            var replacements = new List<SqlStat>();
            if (ctx.TotalResultSet == 1)
            {
                replacements.Add(TSqlToSSReturnResultsetsEmitter.EmitSingleNameAsignment(select, BlockResultSetConst));
            }
            else
            {
                // For example, when CurrentResultSet is 2 the variable is named BlockResultSet2,
                // because the counter is read before it is incremented below.
                var resultSetVariableName = BlockResultSetConst + ctx.CurrentResultSet;
                AddDeclareResultsetVariable(ctx, resultSetVariableName);
                // The three emitted statements must stay in this order: the name is assigned, the
                // temporary table is created from the SELECT, and then the table is appended to
                // the array.
                replacements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment(resultSetVariableName));
                replacements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(select, resultSetVariableName));
                replacements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend(resultSetVariableName));
            }

            result = replacements.ToArray();
            // Incremented only after the name is built, so the next SELECT receives the following
            // number.
            ctx.CurrentResultSet++;
            return true;
        }

        private void AddDeclareResultsetVariable(TSqlToSnowContext ctx, string resultSetVariableName)
        {
            // Each numbered variable is declared with the VARIANT alias type.
            var dataTypeAttr = Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant)));
            SqlLocalVariableDeclare declare = Sql.LocalVariableDeclare(Sql.NameList(new List<SqlName>() { Sql.SimpleName(resultSetVariableName) }), dataTypeAttr);
            // The declaration list is created on first use and shared by the whole anonymous
            // block, so later handlers see every variable added here.
            ctx.AnonymousBlockDeclarations ??= [];
            ctx.AnonymousBlockDeclarations.Add(Sql.DeclarationItemWithSemiColon(declare));
        }
    }
}
