/*
 * Marks WHEN NOT MATCHED BY SOURCE clauses of a MERGE with a partially-supported issue decoration
 * and returns the same clause node, so the emitted SQL is unchanged.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQMergeNotMatchedBySourceReplacer : SingleReplaceAstDelegate<SqlMergeWhenMatchedClause, SqlMergeWhenMatchedClause, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlMergeWhenMatchedClause node, BQToSnowContext context)
        {
            // Both optional parts must be present, and the cast expects the target-or-source part
            // to be a keyword. Only SOURCE qualifies, so BY TARGET clauses are skipped.
            return node.Not.HasValue == true &&
                   node.ByTargetSource.HasValue == true &&
                   ((SqlKeyword)node.ByTargetSource.Value.TargetSource).Kind == Keyword.Source;
        }
        protected override SqlMergeWhenMatchedClause NewNode(SqlMergeWhenMatchedClause node, BQToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PartiallySupported);
            return node;
        }
    }
}
