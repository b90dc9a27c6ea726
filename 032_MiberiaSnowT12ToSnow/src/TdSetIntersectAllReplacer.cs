/*
 * Finds a set operation made of one INTERSECT ALL and keeps the query as it is, tagging the ALL
 * quantifier with an issue comment. IsApplicable checks the node's shape first, so ReplaceTopLevel
 * can cast straight to the intersect operator and read its quantifier.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// [a INTERSECT ALL b] is kept and marked with an EWI because the ALL quantifier is not supported.
    /// </summary>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdSetIntersectAllReplacer : TdBaseTopLevelQueryAstDelegate<SqlSetOperation, SqlQuery>
    {        
        /// <inheritdoc/>
        public override PriorityLevel SCPriority { get { return PriorityLevel.Low; } }

        /// <inheritdoc/>        
        protected override bool IsApplicable(SqlSetOperation node, T12ToSnowReplacerContext context) {
            // Only a single-part operation such as a INTERSECT ALL b matches; chained ones like a
            // INTERSECT ALL b UNION c are skipped.
            if (node.Parts.Count != 1) return false;
            var part = (SqlSetOperationPart)node.Parts.First;
            if (part.Operator is SqlIntersect intersect)
            {
                var quant = intersect.Quantifier;
                // A missing quantifier or a non-ALL one returns false, so plain INTERSECT is left
                // to other replacers.
                return quant.HasValue && quant.Value is SqlSetQuantifierAll;
            }
            return false;
        }
        /// <inheritdoc/>        
        protected override bool ReplaceTopLevel(SqlSetOperation node, T12ToSnowReplacerContext ctx, out SqlQuery result)
        {
            // EWI
            var quant = ((SqlIntersect)((SqlSetOperationPart)node.Parts.First).Operator).Quantifier;
            var ewiInfo = quant.Value;
            EwiProcessor.AddEwiDecoration(ewiInfo, ctx, IssueName.SetQuantifierAll, CommentPos.Left, "INTERSECT ALL QUANTIFIER");
            
            // Also records the quantifier as the item's invalid top-level object.
            ctx.ItemInstance.SetInvalidTopLevelObject(ewiInfo);

            // Returning the unchanged node with true keeps the original query text.
            result = node;
            return true;
        }
    }
}
