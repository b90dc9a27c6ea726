/*
 * Adds trimming of trailing blanks to character comparisons in the RS->Snow pipeline. IsApplicable
 * detects one of three shapes: a character operand against an integer literal on the right, the
 * same with the sides swapped, or two character-typed operands. It stores the matched literal and
 * side in the local context, and NewNode reads that context to rebuild the operation. Comparisons
 * directly under an UPDATE SET element or a MERGE update specification are left unchanged.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.RS.SymbolTable;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Inserts an Rtrim() to make the length of an evaluation operation equal to the lenght of the string to compare.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSEvaluationOperationReplacer : SingleReplaceAstDelegate<SqlEvaluationOperation, SqlEvaluationOperation, RSToSnowContext, RSCharacterIntegerLiteralComparisonLocalContext>
    {
        /// <summary>
        /// The checks run in a fixed order. The parent check comes first, then the
        /// literal-on-the-right form, then the literal-on-the-left form, and last the
        /// both-character form. The first match wins, so a literal match never falls through to the
        /// type check.
        /// </summary>
        protected override bool IsApplicable(SqlEvaluationOperation node, RSToSnowContext ctx, out RSCharacterIntegerLiteralComparisonLocalContext localCtx)
        {
            // The context only gets filled on a literal match. Otherwise LiteralTexts stays unset
            // and NewNode takes its both-sides branch.
            localCtx = default;

            if (IsInvalidParent(ctx))
            {
                return false;
            }

            if (TryGetCharacterIntegerLiteralText(
                node,
                node.Left,
                node.Right,
                ctx,
                out string literalText))
            {
                localCtx.LiteralTexts = [literalText];
                return true;
            }

            // This is the mirrored case, for example `5 = col`. CharacterOperandIsRight tells
            // NewNode to keep the literal on the left and trim the right side.
            if (TryGetCharacterIntegerLiteralText(
                node,
                node.Right,
                node.Left,
                ctx,
                out literalText))
            {
                localCtx.LiteralTexts = [literalText];
                localCtx.CharacterOperandIsRight = true;
                return true;
            }

            var leftReferenceExpr = node.Left.GetSingleInnerExpr();
            var rightReferenceExpr = node.Right.GetSingleInnerExpr();

            // Each side's single inner expression is typed through the symbol resolver. A null
            // type fails the check, so an operand of unknown type never triggers the rewrite.
            var leftType = RSTypeSolver.Instance
                .GetType(leftReferenceExpr, symbol => ctx.SymbolResolver.GetSymbol(symbol));
            var rightType = RSTypeSolver.Instance
                .GetType(rightReferenceExpr, symbol => ctx.SymbolResolver.GetSymbol(symbol));

            if (leftType?.Value == SqlType.Character)
            {
                return rightType?.Value == SqlType.Character;
            }

            return false;
        }

        protected override SqlEvaluationOperation NewNode(SqlEvaluationOperation node, RSToSnowContext ctx, ref RSCharacterIntegerLiteralComparisonLocalContext localCtx)
        {
            // This pattern matches only a list with exactly one element. A null list goes to the
            // both-sides branch.
            if (localCtx.LiteralTexts is [var literalText])
            {
                if (localCtx.CharacterOperandIsRight)
                {
                    // Operand order is kept. The literal is rebuilt from its recognized text, and
                    // only the character side goes through Sf.Rtrim.
                    return node.Copy(
                        Sql.LiteralExpr(literalText),
                        Sf.Rtrim(node.Right),
                        ctx);
                }

                return node.Copy(
                    Sf.Rtrim(node.Left),
                    Sql.LiteralExpr(literalText),
                    ctx);
            }

            // With no literal, for example `a = b` where both are character, both operands are
            // passed through Sf.Rtrim.
            var leftRtrimExpr = Sf.Rtrim(node.Left);
            var rightRtrimExpr = Sf.Rtrim(node.Right);

            return node.Copy(leftRtrimExpr, rightRtrimExpr, ctx);
        }

        private static bool TryGetCharacterIntegerLiteralText(
            SqlEvaluationOperation node,
            SqlExpr characterSide,
            SqlExpr literalSide,
            RSToSnowContext ctx,
            out string literalText)
        {
            return RSCharacterIntegerLiteralComparisonRecognizer.TryGetIntegerLiteralText(literalSide, out literalText)
                && RSCharacterIntegerLiteralComparisonRecognizer.IsCharacterOperand(characterSide, node, ctx);
        }

        /// <summary>
        /// Returns true when the direct parent is an UPDATE SET element or a MERGE update
        /// specification. IsApplicable rejects those nodes before any other check.
        /// </summary>
        private static bool IsInvalidParent(RSToSnowContext ctx)
        {
            var parent = ctx.Parent;
            return parent is SqlUpdateSetExprElement
                || parent is SqlMergeUpdateSpecification;
        }
    }
}
