/*
 * Finds a SET QUOTED_IDENTIFIER OFF statement and, when the surrounding region passes every check,
 * adds an issue comment to it and tags each double-quoted single name after it. Visit filters on
 * the option and OFF, gets a root from GetAlwaysReachedRoot and calls TryCollectQuotedStrings.
 * That method walks the root's descendants with the same batch, hidden-effect, jump and
 * repeated-SET bail-outs as the concatenation rule, and also rejects any insert, update, delete or
 * merge. Every double-quoted identifier in the region must be the Name of a collected expression.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

using static Miberia.Snow.Common.Decorations;
using static Miberia.Snow.TSqlToSnow.TSqlDecorations;
using static Miberia.Snow.TSqlToSnow.TSqlSessionOptionRewriteAdmission;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetQuotedIdentifierOffPreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MaximumPriority;

        protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
        {
            // Only the OFF form of this option is handled.
            if (!node.IsOption("QUOTED_IDENTIFIER")
                || !node.IsArgumentOff())
            {
                return;
            }

            // With no root there is no region to check, so the statement gets no issue comment.
            var root = GetAlwaysReachedRoot(ctx.GetParents());
            if (root is null)
            {
                return;
            }

            var names = new List<TSqlSingleNameExpr>();
            if (!TryCollectQuotedStrings(node, root, names))
            {
                return;
            }

            // Reached even when no names were collected, since the collector succeeds once the SET
            // is seen.
            node.SetIssueCodeForComment(ctx.ItemInstance,
                IssueName.OptionOffNeedsTreatment,
                "QUOTED_IDENTIFIER",
                "OFF");

            foreach (var name in names)
            {
                name.SetQuotedIdentifierOffString(ctx.ItemInstance);
            }
        }

        /// <summary>
        /// A double-quoted identifier passes only if its owning name expression was already added
        /// earlier in the walk; otherwise, or before the SET, the region is rejected.
        /// </summary>
        private static bool TryCollectQuotedStrings(
            TSqlSimpleSetStatement node, Compound root, List<TSqlSingleNameExpr> names)
        {
            var seenNode = false;
            // The pre-increment below lets the first batch pass and rejects the second.
            var batches = 0;

            foreach (var child in root.Descendants(false))
            {
                // A double-quoted identifier must belong to a collected name expression
                if (child is SqlIdent identifier && IsDoubleQuotedIdent(identifier))
                {
                    if (!seenNode
                        || !IsCollected(identifier, names))
                    {
                        return false;
                    }
                    continue;
                }

                if (child is not Compound compound)
                {
                    continue;
                }

                if (compound == node)
                {
                    // The SET is only the start point and is not tested against the region rules.
                    seenNode = true;
                    continue;
                }

                if (compound is TSqlsBatch && ++batches > 1)
                {
                    return false;
                }

                if (HidesAnUnconvertedEffect(compound))
                {
                    return false;
                }

                if (JumpsOverStatements(compound))
                {
                    return false;
                }

                // The same option set again inside the region
                if (compound is TSqlSimpleSetStatement innerSet
                    && ChangesTheOptionAgain(innerSet, "QUOTED_IDENTIFIER"))
                {
                    return false;
                }

                // Any data-changing statement anywhere under the root rejects the region.
                if (compound is SqlInsertStatement
                    or SqlUpdateStatement
                    or SqlDeleteStatement
                    or SqlMergeStatement)
                {
                    return false;
                }

                if (compound is TSqlSingleNameExpr singleName
                    && IsDoubleQuotedIdent(singleName.Name))
                {
                    // A quoted name before the SET rejects the region rather than being skipped.
                    if (!seenNode)
                    {
                        return false;
                    }

                    // The identifier is unquoted first, and its content must be expressible as a
                    // Snowflake string literal.
                    if (!TSqlSessionOptionRewriteAdmission.IsRenderableAsSnowflakeStringLiteral(
                            TSqlSessionOptionRewriteAdmission.UnquoteDoubleQuotedIdent(singleName.Name)))
                    {
                        return false;
                    }

                    names.Add(singleName);
                }
            }

            // True once the SET is seen, even with an empty names list.
            return seenNode;
        }

        /// <summary>
        /// Compares by reference against each collected Name, so an equal but separate identifier
        /// does not match.
        /// </summary>
        private static bool IsCollected(SqlIdent identifier, List<TSqlSingleNameExpr> names)
        {
            for (var i = 0; i < names.Count; i++)
            {
                if (ReferenceEquals(names[i].Name, identifier))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
