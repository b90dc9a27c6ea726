/*
 * Recognizes Oracle's built-in SQLERRM and classifies its argument so that SQLERRM(n) with an
 * arbitrary error number can be rewritten or flagged. OraSqlErrmReplacer selects function calls
 * keyed by SQLERRM. It asks the helper class whether the call is the built-in rather than a
 * user-defined homonym, and whether its single argument is neither SQLCODE nor NULL. It then
 * either returns the rejected-row error message reference under FORALL error logging or attaches
 * an EWI. The helper class also provides IsBuiltInVariable and IsCurrentMessageCall for other
 * SQLERRM replacers.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Handles Oracle built-in SQLERRM(n), where the argument is an error number other than
    /// the current SQLCODE or NULL.  Inside a FORALL error logging handler it is replaced with
    /// the reference to the rejected row's error message; otherwise an EWI is added.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSqlErrmReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        protected override object SelectionKey => "SQLERRM";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return OraSqlErrmReplacerUtils.IsBuiltInFunction(node, context)
                && OraSqlErrmReplacerUtils.HasArbitraryErrorNumberArgument(node);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The context flag is checked first. If it is not set, the ancestor walk below still
            // catches calls nested in a statement decorated as FORALL error logging for this item
            // instance.
            if (ctx.InForAllErrorLoggingHandler)
            {
                return ForAllRejectFields.Reference("ERROR_MESSAGE");
            }

            foreach (var parent in ctx.GetParents())
            {
                if (OraDecorations.IsForAllErrorLoggingStatement(parent, ctx.ItemInstance))
                {
                    // Both FORALL paths yield the same ERROR_MESSAGE field reference, which
                    // replaces the whole SQLERRM call.
                    return ForAllRejectFields.Reference("ERROR_MESSAGE");
                }
            }

            // No FORALL error logging context was found, so the call is kept unchanged and only
            // the arbitrary error code issue is attached.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraSqlErrmArbitraryErrorCode);

            return node;
        }
    }

    /// <summary>
    /// Stateless predicates over SQLERRM nodes; they read only the node, the symbol resolver and
    /// the context's user-defined function transformation map.
    /// </summary>
    internal static class OraSqlErrmReplacerUtils
    {
        private const string StandardPackageName = "STANDARD";

        /// <summary>
        /// Determines whether the function is Oracle's built-in SQLERRM (optionally qualified
        /// with the STANDARD package) rather than a user-defined function with the same name.
        /// </summary>
        public static bool IsBuiltInFunction(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Rejects names that are not ISqlName or are neither SQLERRM nor STANDARD.SQLERRM, for
            // example PKG.SQLERRM or A.B.SQLERRM.
            if (node.Name is not ISqlName sqlFunctionName || !IsBuiltInName(sqlFunctionName))
            {
                return false;
            }

            var isQualifiedName = sqlFunctionName.Names.Count() > 1;

            // An unqualified call counts as user-defined when the map holds any SQLERRM key, plain
            // or ending in .SQLERRM. STANDARD.SQLERRM skips this check because its package prefix
            // already names the built-in.
            if (!isQualifiedName && HasAnyCategorizedUserDefinedFunctionHomonym(context))
            {
                return false;
            }

            return !OraUdfTransformationService.IsUserDefinedFunctionCall(node, context);
        }

        /// <summary>
        /// True only for an unqualified SQLERRM name that has a user-defined function target
        /// transformation registered under the node's name.
        /// </summary>
        public static bool IsCategorizedStandaloneFunction(SqlFunctionExpr node, OraToSnowContext context)
        {
            return node.Name is ISqlName sqlFunctionName
                && sqlFunctionName.Names.Count() == 1
                && IsOracleIdentifier(sqlFunctionName.Names.Single(), "SQLERRM")
                && UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                    context.UserDefinedFunctionTargetTransformation,
                    node.GetNodeName(),
                    out _);
        }

        /// <summary>
        /// Determines whether an unqualified column/variable reference resolves to the built-in
        /// SQLERRM value rather than a user-declared symbol of the enclosing program unit.
        /// </summary>
        public static bool IsBuiltInVariable(SqlSingleNameExpr node, OraToSnowContext context)
        {
            // Unlike the function check, only an exact unqualified SQLERRM key in the map blocks
            // this. Qualified keys such as PKG.SQLERRM do not.
            if (!IsOracleIdentifier(node.Name.Text, "SQLERRM") || HasCategorizedUnqualifiedUserDefinedFunctionHomonym(context))
            {
                return false;
            }

            var symbol = context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(node.GetName()));

            // An unresolved name, or one resolving to a built-in function symbol, counts as the
            // built-in value; any other resolved symbol is rejected.
            return symbol == null || symbol is IFunctionSymbol { IsBuiltInElement: true };
        }

        public static bool IsCurrentMessageCall(SqlFunctionExpr node)
        {
            // SQLERRM() and SQLERRM(SQLCODE) both ask for the current error's message.
            return node.ArgumentList.Arguments.Count == 0 || HasCurrentMessageArgument(node);
        }

        public static bool HasCurrentMessageArgument(SqlFunctionExpr node)
        {
            return TryGetSingleArgument(node, out var argument)
                && IsSqlCodeIdentity(argument, true);
        }

        public static bool HasNullArgument(SqlFunctionExpr node)
        {
            return TryGetSingleArgument(node, out var argument)
                && ExpressionUtils.IsNullExpression(UnwrapParentheses(argument));
        }

        public static bool HasArbitraryErrorNumberArgument(SqlFunctionExpr node)
        {
            // SQLERRM(-1403) qualifies. SQLERRM(SQLCODE), SQLERRM((SQLCODE + 0)), SQLERRM(NULL),
            // SQLERRM() and any two-argument call do not.
            return node.ArgumentList.Arguments.Count == 1
                && !HasCurrentMessageArgument(node)
                && !HasNullArgument(node);
        }

        private static bool IsBuiltInName(ISqlName name)
        {
            var names = name.Names.ToList();

            return names.Count switch
            {
                1 => IsOracleIdentifier(names[0], "SQLERRM"),
                2 => IsOracleIdentifier(names[0], StandardPackageName) && IsOracleIdentifier(names[1], "SQLERRM"),
                _ => false,
            };
        }

        private static bool HasAnyCategorizedUserDefinedFunctionHomonym(OraToSnowContext context)
        {
            return context.UserDefinedFunctionTargetTransformation?
                .Keys
                .Any(key =>
                    key.Equals("SQLERRM", StringComparison.OrdinalIgnoreCase)
                    || key.EndsWith(".SQLERRM", StringComparison.OrdinalIgnoreCase)) == true;
        }

        private static bool HasCategorizedUnqualifiedUserDefinedFunctionHomonym(OraToSnowContext context)
        {
            return context.UserDefinedFunctionTargetTransformation?.ContainsKey("SQLERRM") == true;
        }

        /// <summary>
        /// A quoted identifier must equal the quoted expected name exactly, so "SQLERRM" matches
        /// but "sqlerrm" does not. Unquoted text matches case-insensitively.
        /// </summary>
        private static bool IsOracleIdentifier(string actual, string expected)
        {
            if (CommonUtils.StartsAndEndsWithDoubleQuotes(actual))
            {
                return actual.Equals($"\"{expected}\"", StringComparison.Ordinal);
            }

            return actual.Equals(expected, StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryGetSingleArgument(SqlFunctionExpr node, [NotNullWhen(true)] out SqlExpr argument)
        {
            argument = null;

            if (node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            // When the only argument is not a regular argument, ToRegularArgument yields null and
            // the method returns false.
            argument = node.ArgumentList.Arguments[0].ToRegularArgument()?.Expr;

            return argument != null;
        }

        private static bool IsSqlCodeIdentity(SqlExpr expression, bool allowAdditiveIdentity)
        {
            var unwrappedExpression = UnwrapParentheses(expression);

            switch (unwrappedExpression)
            {
                case SqlSingleNameExpr { Name: { } name }:
                    // A quoted "SQLCODE" is rejected, so only the unquoted name counts.
                    return !CommonUtils.StartsAndEndsWithDoubleQuotes(name.Text)
                        && name.Text.Equals("SQLCODE", StringComparison.OrdinalIgnoreCase);
                case SqlPositive positive:
                    return IsSqlCodeIdentity(positive.Expr, allowAdditiveIdentity);
                // Only one additive identity is accepted. SQLCODE + 0 passes, but the recursion
                // clears the flag, so (SQLCODE + 0) + 0 fails. 0 + SQLCODE fails because only the
                // right operand is tested for zero. Unary plus keeps the flag, so +(SQLCODE + 0)
                // passes.
                case SqlPlus plus when allowAdditiveIdentity && IsLiteralZero(plus.Right):
                    return IsSqlCodeIdentity(plus.Left, false);
                default:
                    return false;
            }
        }

        private static bool IsLiteralZero(SqlExpr expression)
        {
            // Only the exact literal text 0 counts, so 0.0 or 00 are not treated as zero.
            return UnwrapParentheses(expression) is SqlLiteralExpr literal
                && literal.Literal.Kind == LiteralKind.Numeric
                && literal.Literal.Text.Equals("0", StringComparison.Ordinal);
        }

        private static SqlExpr UnwrapParentheses(SqlExpr expression)
        {
            var current = expression;

            // Peels nested single-expression parentheses, so ((SQLCODE)) becomes SQLCODE. A
            // parenthesized list holding more than one expression stops the loop.
            while (current is SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized)
            {
                current = parenthesized.Expr.First;
            }

            return current;
        }
    }
}
