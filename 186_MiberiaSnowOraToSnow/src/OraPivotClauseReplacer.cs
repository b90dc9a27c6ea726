/*
 * Rewrites Oracle PIVOT operations into a form with a single aggregate and no extra clauses. A
 * node with more than one aggregate is kept as it is. Otherwise it is rebuilt from its first
 * aggregate, and an Oracle PIVOT XML source also gets a FunctionalityNotPresent decoration above
 * the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPivotClauseReplacer : OraSingleReplaceAstDelegate<SqlPivotOperation, SqlPivotOperation, OraToSnowContext>
    {
        const string XmlFormat = "XML OUTPUT FORMAT";

        protected override SqlPivotOperation NewNode(SqlPivotOperation node, OraToSnowContext ctx)
        {
            SqlPivotOperation pivotOperation;
            // This list can only accept a single element, but having two means
            // that the source code was malformed
            string warning = string.Empty;            
            // Malformed input is returned untouched and, since warning stays empty, gets no
            // decoration.
            if(node.AggregateFunctionList.Count > 1)
            {
                pivotOperation = node;
            }
            else
            {
                pivotOperation = CreateNewPivotClause(node, ref warning);
                // The XML check reads the original node, because the rebuilt node comes from the
                // generic emitter. For example, PIVOT XML (SUM(x) FOR ...) is rebuilt with SUM(x)
                // and decorated with "XML OUTPUT FORMAT".
                if(node is OraPivotOperation pivot && pivot.Xml.HasValue)               
                    warning = XmlFormat;                
            }

            // The decoration goes on whichever node is returned, so it appears in the output next
            // to the rewritten pivot.
            if(!string.IsNullOrEmpty(warning))
                EwiProcessor.AddEwiDecoration(
                    pivotOperation,
                    ctx,
                    IssueName.FunctionalityNotPresent,
                    CommentPos.Above,
                    warning);

            return pivotOperation;
        }

        /// <summary>
        /// Only the aggregate list, the PIVOT/UNPIVOT token and the FOR clause are copied. The
        /// three optional parts and the comments are passed as null or default, so anything the
        /// source had there is dropped.
        /// </summary>
        private SqlPivotOperation CreateNewPivotClause(SqlPivotOperation node,
            ref string warning)
        {
            SqlEmit emit = SqlEmit.Instance;
            var aggregateFunction = node.AggregateFunctionList[0];
            // The one-element sequence is built with no separators, which matches a single
            // aggregate.
            Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = Sequence.Create<SqlAggregateExpressionAs, SqlComma>([aggregateFunction], null);

            return emit.PivotOperation(
               node.PivotUnpivot, 
               node.For, 
               aggregateFunctionList, 
               null,
               null,
               null, default(Comments));
        }        
    }
}
