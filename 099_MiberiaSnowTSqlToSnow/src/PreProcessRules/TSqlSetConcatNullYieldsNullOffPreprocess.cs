/*
 * Finds a SET CONCAT_NULL_YIELDS_NULL OFF statement and, when the surrounding region passes every
 * check, adds an issue comment to it and tags each `+` after it as a concatenation under this
 * setting. Visit filters on the option and its OFF argument, gets a root from GetAlwaysReachedRoot
 * and hands it to TryCollectStringPluses. That method walks every descendant of the root and gives
 * up on the first node that disqualifies the region. ClassifyOperand and
 * IsRewritableStringConcatenation call each other to judge nested pluses. Nothing is decorated
 * unless the whole walk succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable.Extensions;

using static Miberia.Snow.Common.Decorations;
using static Miberia.Snow.TSqlToSnow.TSqlDecorations;
using static Miberia.Snow.TSqlToSnow.TSqlSessionOptionRewriteAdmission;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetConcatNullYieldsNullOffPreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
    {
        /// <summary>
        /// Trimmed atom text is compared with these two tokens; a "+=" atom anywhere under the root
        /// makes the whole collection fail.
        /// </summary>
        private const string PlusToken = "+";
        private const string CompoundPlusToken = "+=";

        public override PriorityLevel SCPriority => PriorityLevel.MaximumPriority;

        protected override void Visit(
            TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
        {
            // Only the OFF form of this option is handled; ON, or any other option, returns with
            // no decoration.
            if (!node.IsOption("CONCAT_NULL_YIELDS_NULL")
                || !node.IsArgumentOff())
            {
                return;
            }

            // A null root leaves the statement untouched, with no issue comment.
            var root = GetAlwaysReachedRoot(ctx.GetParents());
            if (root is null)
            {
                return;
            }

            var pluses = new List<SqlPlus>();
            // The list is filled in walk order; on failure it is dropped, so neither the statement
            // nor any plus gets decorated.
            if (!TryCollectStringPluses(node, root, pluses))
            {
                return;
            }

            node.SetIssueCodeForComment(ctx.ItemInstance,
                IssueName.OptionOffNeedsTreatment,
                "CONCAT_NULL_YIELDS_NULL",
                "OFF");

            foreach (var plus in pluses)
            {
                plus.SetConcatNullYieldsNullOffPlus(ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Returns true only if the SET is met, at least one plus follows it, and every plus found
        /// is a rewritable string concatenation. It returns false on a second batch, a compound
        /// flagged by HidesAnUnconvertedEffect or JumpsOverStatements, or a later SET of the same
        /// option.
        /// </summary>
        private static bool TryCollectStringPluses(
            TSqlSimpleSetStatement node, Compound root, List<SqlPlus> pluses)
        {
            // Flips when the walk reaches the SET itself; any SqlPlus met before that rejects the
            // region.
            var seenNode = false;
            // Counts TSqlsBatch compounds; the pre-increment lets the first batch pass and rejects
            // the second.
            var batches = 0;
            // Raw "+" atoms are counted to cross-check against the parsed SqlPlus nodes that get
            // collected.
            var tokenPluses = 0;

            foreach (var child in root.Descendants(false))
            {
                if (child is Atom atom)
                {
                    // A null Text gives a null string, which matches neither token.
                    var text = atom.Text?.Trim();

                    if (text == CompoundPlusToken)
                    {
                        return false;
                    }

                    if (text == PlusToken)
                    {
                        tokenPluses++;
                    }
                    continue;
                }

                if (child is not Compound compound)
                {
                    continue;
                }

                // The SET itself only marks the start point and is not tested against the region
                // rules.
                if (compound == node)
                {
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
                if (compound is TSqlSimpleSetStatement currentSimpleSetStatement
                    && ChangesTheOptionAgain(currentSimpleSetStatement, "CONCAT_NULL_YIELDS_NULL"))
                {
                    return false;
                }

                // Nested pluses are each collected: 'a' + 'b' + 'c' yields two SqlPlus nodes and
                // two "+" atoms, so the final count check gives 2 == 2.
                if (compound is SqlPlus plus)
                {
                    if (!seenNode
                        || !IsRewritableStringConcatenation(plus))
                    {
                        return false;
                    }
                    pluses.Add(plus);
                }
            }

            // No SET reached, or no plus after it, means there is nothing to rewrite.
            if (!seenNode
                || pluses.Count == 0)
            {
                return false;
            }

            // Every `+` token must belong to a collected plus
            return tokenPluses == pluses.Count;
        }

        /// <summary>
        /// Needs both operands classified, neither numeric, and at least one a string. For example,
        /// 'x' + NULL gives String and Null, so true; NULL + NULL gives false; 'x' + 1 gives false
        /// because of the Numeric side.
        /// </summary>
        private static bool IsRewritableStringConcatenation(SqlPlus plus)
        {
            var left = ClassifyOperand(plus.Left);
            var right = ClassifyOperand(plus.Right);

            if (left == OperandKind.Unknown || right == OperandKind.Unknown)
            {
                return false;
            }

            if (left == OperandKind.Numeric
                || right == OperandKind.Numeric)
            {
                return false;
            }

            return left == OperandKind.String
                || right == OperandKind.String;
        }

        private enum OperandKind
        {
            String,
            Null,
            Numeric,
            Unknown,
        }

        /// <summary>
        /// Strips parentheses that hold exactly one expression, repeatedly, so (('a')) is
        /// classified as the literal 'a'.
        /// </summary>
        private static OperandKind ClassifyOperand(SqlExpr expr)
        {
            while (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                expr = parenthesized.Expr.First;
            }

            if (expr is SqlLiteralExpr literal)
            {
                return literal.Literal.Kind switch
                {
                    // The tree has no extended or unpacked string kinds, nor scientific, hex or maximum numeric ones
                    // (a scientific number reads as Real, a money or decimal one as Money, the same as Decimal).
                    LiteralKind.String
                        or LiteralKind.NationalString => OperandKind.String,

                    LiteralKind.Null => OperandKind.Null,

                    LiteralKind.Numeric
                        or LiteralKind.Money
                        or LiteralKind.Boolean
                        or LiteralKind.Real
                        or LiteralKind.Integer => OperandKind.Numeric,

                    _ => OperandKind.Unknown,
                };
            }

            // A cast takes its kind from the target data type; a type that can't be read, or that
            // is neither string, character nor numeric, is Unknown.
            if (expr is SqlCastSpecification cast)
            {
                var type = cast.Target.GetDataType();
                if (!type.HasValue)
                {
                    return OperandKind.Unknown;
                }
                if (type.Value.IsString() || type.Value.IsCharacter())
                {
                    return OperandKind.String;
                }
                if (type.Value.IsIsNumeric())
                {
                    return OperandKind.Numeric;
                }
                return OperandKind.Unknown;
            }

            // An inner plus counts as a string only if it is itself rewritable; otherwise Unknown,
            // which also rejects the outer plus.
            if (expr is SqlPlus innerPlus)
            {
                return IsRewritableStringConcatenation(innerPlus)
                    ? OperandKind.String
                    : OperandKind.Unknown;
            }

            // Any other expression kind is Unknown and blocks the rewrite.
            return OperandKind.Unknown;
        }
    }
}
