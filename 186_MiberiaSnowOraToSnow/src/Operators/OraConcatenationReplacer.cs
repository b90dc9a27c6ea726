using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Operators
{
    /// <summary>
    /// Handles Oracle concatenation operators that don't follow standard SQL/snowflake null behavior.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraConcatenationReplacer : OraSingleReplaceAstDelegate<SqlConcatenation, SqlExpr, OraToSnowContext>
    {
        private const string Nvl = "NVL";
        protected override SqlExpr NewNode(SqlConcatenation node, OraToSnowContext ctx)
        {
            // Checking if the original node is a concatenation too.
            // If so, we would need to check if the operands are concatenation operators too.
            var originalConcat = ctx.OriginalNode as SqlConcatenation;

            // Without an original concatenation to compare against, both operands go through the
            // plain NVL wrapping rule and nested concatenations are left for their own visit.
            if (originalConcat == null)
            {
                // The original node is not a concatenation node.
                return node.Copy(
                    EmitNewConcatenatedExpression(node.Left), // Emit rest of the values with the transformation rule defined.
                    EmitNewConcatenatedExpression(node.Right),
                    ctx);
            }
            else
            {
                // The original node is a concatenation. Checking if left and right values are concatenations too.
                return node.Copy(
                    EmitNewConcatenatedOperand(node.Left, originalConcat.Left),
                    EmitNewConcatenatedOperand(node.Right, originalConcat.Right),
                    ctx);
            }
        }

        /// <summary>
        /// Recurses through nested concatenations and applies the NVL rule to each leaf, rebuilding
        /// the concatenation shape unchanged.
        /// </summary>
        public static SqlExpr WrapConcatenationForNullSafety(SqlExpr expr)
        {
            if (expr is SqlConcatenation concatNode)
            {
                return Sql.Concatenation(
                    WrapConcatenationForNullSafety(concatNode.Left),
                    WrapConcatenationForNullSafety(concatNode.Right));
            }
            else
            {
                return EmitNewConcatenatedExpression(expr);
            }
        }

        private static SqlExpr EmitNewConcatenatedOperand(SqlExpr operand, SqlExpr sourceOperand)
        {
            // A concatenation that did not come from a concatenation in the source was produced by
            // another rewrite, so the whole result is wrapped in NVL(..., '') to keep a NULL from
            // nulling the outer concatenation.
            if (operand is SqlConcatenation && !(sourceOperand is SqlConcatenation))
            {
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr(Sql.Ident(Nvl)),
                    Sql.ArgumentList(
                    new[]
                    {
                        Sql.Argument(operand),
                        Sql.Argument(Sql.LiteralExpr(string.Empty))
                    })
                );
            }
            else
            {
                return EmitNewConcatenatedExpression(operand);
            }
        }

        private static SqlExpr EmitNewConcatenatedExpression(SqlExpr originalExpr)
        {
            var emptyString = Sql.LiteralExpr(string.Empty);

            // Empty string ('') was converted to NULL, Sql.Concat[Str_Null] = Null.
            if ((originalExpr is SqlLiteralExpr sqlLiteralExpr)
                && sqlLiteralExpr.Literal.Kind == LiteralKind.Null)
            {
                return emptyString;
            }

            // If this node is a concatenation node, we don't need to wrap this around for NVL (it would've been visited
            // in the nested node in a call above.) Literals don't need to be wrapped either.
            if (!(originalExpr is SqlConcatenation || originalExpr is SqlLiteralExpr))
            {
                // Non-literal operands are cast to a string type before NVL so that numbers or
                // dates concatenate, and a NULL operand contributes ''. For example, col || 'x'
                // becomes NVL(col::string, '') || 'x'.
                List<SqlArgumentBase> nvlWrapper =
                [
                    Sql.Argument(
                        Sql.ExplicitCast(originalExpr, Sf.StringType())
                    ),
                    Sql.Argument(emptyString)
                ];
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr(
                        Sql.Ident(Nvl)
                    ),
                    Sql.ArgumentList(nvlWrapper)
                );
            }
            // Default return in multiple cases.
            return originalExpr;
        }
    }
}
