using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// After the processing of any FOR statement, detects references provided by the loop record from within
    /// SQL statements that appear in the loop body, regardless of deeply in the loop the statement appears, and marks them.
    /// </summary>
    /// <remarks>
    /// Both qualified name expressions used in INSERT and UPDATE etc DML statements and the qualified
    /// name expressions of any SELECT queries that appear in the body of the FOR loop are checked against
    /// the record for their match as the qualified name expressions are collected in <see cref="BQDmlQualifiedNameCollectorPreProcess"/>
    /// as the associated AST nodes are visited. This avoids the need to unnecessarily check qualified
    /// name expressions that appear outside of loops, however it does rely on the FOR preprocessing occurring
    /// after the AST visiting. Also, since only one level of check is done at a time, more deeply nested loops
    /// will be checked as the inner loops are completed first.
    /// </remarks>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQForLoopRecordFieldInSqlStatementPreProcess : BaseSearchAstDelegate<SqlForStatement, BQToSnowPreProcessContext>
    {
        /// <summary>
        /// Runs after the children, so every qualified name in the loop body, including inner loops
        /// already drained, has been collected.
        /// </summary>
        protected override void AfterChildren(SqlForStatement node, BQToSnowPreProcessContext ctx)
        {
            // Only query-driven FOR loops have a record whose fields can be referenced.
            if (node.ForBody is not SqlForQueryBody)
            {
                return;
            }

            // The record name is taken from the first name in the loop's name list.
            var recordName = node.NameList.Names.First.GetName(NameFormat.Normalized);
            // Walks backward so that RemoveAt(i) does not shift the entries still to be visited.
            for (int i = ctx.QualifiedNamesInsideDml.Count - 1; i >= 0; i--)
            {
                var qualifiedNameExpr = ctx.QualifiedNamesInsideDml[i];
                var fullName = qualifiedNameExpr.GetName(NameFormat.Normalized);
                var firstDot = fullName.IndexOf('.');
                // For "rec.Key" the first part is "rec"; a name without a dot is compared whole.
                var firstPart = firstDot >= 0 ? fullName.Substring(0, firstDot) : fullName;

                // Compared case-insensitively, so "REC.Key" also matches a record named "rec".
                if (string.Equals(firstPart, recordName, StringComparison.OrdinalIgnoreCase))
                {
                    BQDecorations.SetDecorationLoopRecordFieldInSqlStatement(qualifiedNameExpr, ctx.ItemInstance);
                    // Removed so that an outer loop with the same record name does not decorate it
                    // again.
                    ctx.QualifiedNamesInsideDml.RemoveAt(i);
                }

            }
        }
    }
}
