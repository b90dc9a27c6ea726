/*
 * Converts a T-SQL UNIQUE constraint definition into the ANSI SQL node through TSqlEmit, and first
 * marks its UNIQUE token as migrated for assessment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.TSqlToSnow;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUniqueConstraintDefinitionReplacer
    : TSqlSingleReplaceAstDelegate<TSqlUniqueConstraintDefinition, SqlUniqueConstraintDefinition, TSqlToSnowContext>
{
    /// <summary>
    /// The Migrated mark goes on the original node's Unique token when ctx.OriginalNode is a
    /// SqlUniqueConstraintDefinition, and otherwise on this node's token.
    /// </summary>
    protected override SqlUniqueConstraintDefinition NewNode(
        TSqlUniqueConstraintDefinition node,
        TSqlToSnowContext ctx)
    {
        (ctx.OriginalNode as SqlUniqueConstraintDefinition ?? node).Unique.MarkTransformation(ctx, AssessmentStatus.Migrated, true);
        // Optional parts are unwrapped to their value or null, while the parentheses are passed
        // only as a flag for whether they were present.
        return TSqlEmit.Instance.UniqueConstraintDefinition(
            node.Unique,
            node.Keyword.HasValue ? node.Keyword.Value : null,
            node.Lpar.HasValue,
            node.ColumnList,
            node.OverlapsSpecification.HasValue ? node.OverlapsSpecification.Value : null,
            node.Rpar.HasValue,
            node.UniqueColumnConstraintWith.HasValue ? node.UniqueColumnConstraintWith.Value : null,
            node.OnPartitionOrExpr.HasValue ? node.OnPartitionOrExpr.Value : null);
    }
}
