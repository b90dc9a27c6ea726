using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Adds explicit casting to NULL literals in CASE ... WHEN expressions that may be treated as a different data type in Snowflake.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdCaseExprReplacer : TdSingleReplaceAstDelegate<SqlCaseExpr, SqlCaseExpr, T12ToSnowReplacerContext>
    {
        private const string Null = "NULL";

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <inheritdoc />
        protected override SqlCaseExpr NewNode(SqlCaseExpr node, T12ToSnowReplacerContext ctx)
        {
            return GenerateNewNode(node, ctx);
        }

        /// <summary>
        /// Generates a new CASE expression with appropriate CASTING to NULL literals when necessary.
        /// This is done when a CASE expression is being used in a SELECT and they have NULL literals in either the 
        /// THEN or ELSE parts.
        /// </summary>
        /// <param name="node">The node to be transformed.</param>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>A new CASE expression or the old one if nothing change.</returns>
        private SqlCaseExpr GenerateNewNode(SqlCaseExpr node, T12ToSnowReplacerContext ctx)
        {
            // The CASE is always rebuilt from the original operand and options, even when no cast
            // is added.
            var result = Sql.CaseExpr(node.Expr.Value, node.CaseOption);

            // Casts are added only when the enclosing parents are a SELECT and a view.
            if (TdToSnowTransformationUtilities.ParentsAreSelectAndView(ctx))
            {
                result = AddCastingIfNecessary(ctx, node, result);
            }

            return result;
        }

        private SqlCaseExpr AddCastingIfNecessary(T12ToSnowReplacerContext ctx, SqlCaseExpr node, SqlCaseExpr result)
        {
            // The NULL is cast to VARCHAR(1), giving it a string type that matches the string
            // branch.
            var castingTarget = Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(Sql.LiteralPrecision(1))));
            var castSpec = Sql.CastSpecification(Sql.CastOperand(Sql.SingleNameExpr(Sql.Ident(Null))), castingTarget);
           
            // Only CASE expressions with exactly one or two options are handled; longer CASEs keep
            // their original options.
            if (node.CaseOption.Count == 2)
            {
                var option1 = node.CaseOption[0];
                var option2 = node.CaseOption[1];

                // The WHEN/ELSE check runs first; when it matches, the THEN-null check is not
                // tried.
                if (ShouldAddCastingToNullElse(option1, option2, ctx))
                {
                    var newOptionsOfCase = new List<SqlCaseOption>() { option1, Sql.CaseElse(castSpec) };
                    result = SqlEmit.Instance.CaseExpr(node.Expr.Value, newOptionsOfCase);
                }
                else if (ShouldAddCastingToNullThen(option1, option2, ctx))
                {
                    // This cast is safe because ShouldAddCastingToNullThen only returns true when
                    // option1 is a SqlCaseWhen.
                    var option = (SqlCaseWhen)option1;
                    var newOptionsOfCase = new List<SqlCaseOption>() { Sql.CaseWhen(option.Condition, castSpec), option2 };
                    result = SqlEmit.Instance.CaseExpr(node.Expr.Value, newOptionsOfCase);
                }
            }
            else if (node.CaseOption.Count == 1 && ShouldAddElseWithNullCasting(node.CaseOption[0], ctx))
            {
                // A lone WHEN with a string result gets an explicit ELSE CAST(NULL AS VARCHAR(1)),
                // replacing the implicit NULL.
                var option = (SqlCaseWhen)node.CaseOption[0];
                var newOptionsOfCase = new List<SqlCaseOption>() { Sql.CaseWhen(option.Condition, option.Expr), Sql.CaseElse(castSpec) };
                result = SqlEmit.Instance.CaseExpr(node.Expr.Value, newOptionsOfCase);
            }

            return result;
        }

        /// <summary>
        /// Checks if casting should be added to null in else.
        /// </summary>
        /// <param name="caseOption1">The first option.</param>
        /// <param name="caseOption2">The second option.</param>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>True if should add casting to null in else, otherwise returns false.</returns>
        private bool ShouldAddCastingToNullElse(SqlCaseOption caseOption1, SqlCaseOption caseOption2, T12ToSnowReplacerContext ctx)
        {
            var first = caseOption1 is SqlCaseWhen caseWhen
                && TdToSnowTransformationUtilities.ExprIsString(caseWhen.Expr, ctx);
            // The ELSE must be the literal NULL, compared case-insensitively; a NULL written as a
            // name does not match.
            var second = caseOption2 is SqlCaseElse sqlElse
                && sqlElse.Expr is SqlLiteralExpr literalExpr
                && literalExpr.Literal.Text.Equals(Null, System.StringComparison.OrdinalIgnoreCase);

            return first && second;
        }

        /// <summary>
        /// Checks if casting should be added to null in then.
        /// </summary>
        /// <param name="caseOption1">The first option.</param>
        /// <param name="caseOption2">The second option.</param>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>True if should add casting to null in then, otherwise returns false.</returns>
        private bool ShouldAddCastingToNullThen(SqlCaseOption caseOption1, SqlCaseOption caseOption2, T12ToSnowReplacerContext ctx)
        {
            // Mirrors the ELSE check: the WHEN branch is the literal NULL and the ELSE branch is a
            // string.
            bool here = (caseOption1 is SqlCaseWhen caseWhen && caseWhen.Expr is SqlLiteralExpr literalExpr
                        && literalExpr.Literal.Text.Equals(Null, System.StringComparison.OrdinalIgnoreCase));

            bool second = caseOption2 is SqlCaseElse elseCase && TdToSnowTransformationUtilities.ExprIsString(elseCase.Expr, ctx);

            return here && second;
        }

        private bool ShouldAddElseWithNullCasting(SqlCaseOption caseOption1, T12ToSnowReplacerContext ctx)
        {
            return caseOption1 is SqlCaseWhen caseWhen
                && TdToSnowTransformationUtilities.ExprIsString(caseWhen.Expr, ctx);
        }
    }
}
