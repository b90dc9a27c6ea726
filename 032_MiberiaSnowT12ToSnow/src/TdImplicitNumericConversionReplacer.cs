/*
 * Rewrites the argument lists of certain numeric function calls so that implicit string or date to
 * number conversions become explicit. For each argument the type solver picks the path: DATE
 * arguments become a call to a registered PUBLIC-schema UDF, and STRING arguments are converted
 * recursively. In that conversion, literals become cleaned numeric literals, CASE results and
 * COALESCE arguments are converted branch by branch, explicit TO_NUMBER/TRY_TO_NUMBER calls are
 * kept, and anything else is wrapped in TRY_TO_NUMBER. Leading unary minus or plus operators are
 * peeled off, the core is converted, and the same number of signs is put back. The recursion
 * shares a reference-identity path set and a depth counter, and converted non-literal expressions
 * are tagged with an EWI issue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Wraps string arguments in numeric functions with TRY_TO_NUMBER
    /// and replaces DATE arguments with a UDF that converts DATE to INT.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdImplicitNumericConversionReplacer :
        TdSingleReplaceAstDelegate<SqlArgumentList, SqlArgumentList, T12ToSnowReplacerContext,
            ImplicitNumericConversionContext>
    {
        /// <summary>
        /// Name of the UDF, used both to register it with the UDF manager and to build the
        /// PUBLIC-qualified call, so the two stay in step.
        /// </summary>
        private const string DateToIntUDF = "DATE_TO_INT_UDF";
        private const string UDFschema = "PUBLIC";
        /// <summary>
        /// Cap on nested conversion of CASE, COALESCE and parenthesized branches; at this depth
        /// ConvertStringExpression returns the expression unchanged instead of recursing further.
        /// </summary>
        private const int MaxStringChoiceDepth = 32;

        /// <summary>
        /// Functions whose argument lists are rewritten; lookups ignore case, so "sin" and "SIN"
        /// both match. SUBSTR is listed, but its first argument is kept as is.
        /// </summary>
        private static readonly HashSet<string> ApplicableFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "ACOS", "ACOSH", "ASIN", "ASINH", "ATAN", "ATAN2", "ATANH",
            "COS", "COSH", "CSUM", "DEGREES", "EXP", "LN", "LOG",
            "MDIFF", "MOD", "RADIANS", "SIN", "SINH", "SUBSTR"
        };

        /// <summary>
        /// Calls that already convert to a number; they are neither wrapped again nor marked with
        /// the EWI issue.
        /// </summary>
        private static readonly HashSet<string> ExplicitNumericConversions = new(StringComparer.OrdinalIgnoreCase)
        {
            "TO_NUMBER", "TRY_TO_NUMBER"
        };

        /// <summary>
        /// Used by GetNumericStringSigns to find the first and last digit of a literal.
        /// </summary>
        private static readonly char[] Digits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;
        /// <summary>
        /// When the parent function has this name (ignoring case), IsApplicable sets SkipFirst so
        /// the string being cut is not turned into a number.
        /// </summary>
        private readonly string substringFunctionName = "SUBSTR";

        /// <summary>
        /// Selects which unary operator TrySplitLeadingSigns peels and ApplySign rebuilds:
        /// SqlNegate for Minus, SqlPositive for Plus.
        /// </summary>
        private enum LeadingSign
        {
            Minus = 0,
            Plus = 1,
        }

        /// <summary>
        /// Applies only when the argument list belongs to a function call whose name is in
        /// ApplicableFunctions. SkipFirst is set before the membership test and matters only when
        /// true is returned.
        /// </summary>
        protected override bool IsApplicable(SqlArgumentList node, T12ToSnowReplacerContext context,
            out ImplicitNumericConversionContext localCtx)
        {
            localCtx = default;
            localCtx.SkipFirst = false;

            if (context.Parent is SqlFunctionExpr functionExpr)
            {
                var functionName = functionExpr.GetFunctionName();
                if (functionName.Equals(substringFunctionName, StringComparison.OrdinalIgnoreCase))
                {
                    localCtx.SkipFirst = true;
                }

                return ApplicableFunctions.Contains(functionName);
            }

            return false;
        }

        /// <summary>
        /// Builds a new argument list in the original order. When SkipFirst is set, the first
        /// argument is copied and the flag is cleared, so only one argument is skipped. Each
        /// remaining argument first tries the leading-plus path; otherwise its type from
        /// TdTypeSolver picks the rewrite. An argument whose type can't be solved is kept
        /// unchanged.
        /// </summary>
        protected override SqlArgumentList NewNode(SqlArgumentList node, T12ToSnowReplacerContext ctx,
            ref ImplicitNumericConversionContext localCtx)
        {
            var newArguments = new List<SqlArgumentBase>();

            foreach (var argument in node.Arguments)
            {
                if (localCtx.SkipFirst)
                {
                    localCtx.SkipFirst = false;
                    newArguments.Add(argument);
                    continue;
                }

                // Arguments made of one or more unary plus operators over a string core are
                // handled here: the core is converted and the pluses are restored.
                if (TryConvertLeadingPositive(argument, ctx, out var convertedArgument))
                {
                    newArguments.Add(convertedArgument);
                    continue;
                }

                var argType = TdTypeSolver.Instance.GetType(
                    argument,
                    key => ctx.SymbolResolver.GetSymbol(key),
                    null);

                if (argType != null)
                {
                    newArguments.Add(GetModifiedArgument(argType.Value, argument, ctx));
                }
                else
                {
                    newArguments.Add(argument);
                }
            }

            return SqlEmit.ArgumentList(newArguments);
        }

        /// <summary>
        /// Registers the UDF with the context's UDF manager when there is one. It then returns
        /// PUBLIC.DATE_TO_INT_UDF(dateExpr), with the date expression as the only argument; this
        /// happens once per date argument.
        /// </summary>
        private SqlExpr GenerateDateToIntUDF(SqlExpr dateExpr, T12ToSnowReplacerContext context)
        {
            context.UdfManager?.AddUDF(DateToIntUDF, context);

            var argumentsUDFcall = new List<SqlArgumentBase>()
            {
                SqlEmit.Argument(dateExpr)
            };

            var UDFName = SqlEmit.QualifiedNameExpr(
                SqlEmit.SingleNameExpr(UDFschema),
                SqlEmit.SingleNameExpr(DateToIntUDF));

            var functionExpr =
                SqlEmit.FunctionExpr(UDFName, SqlEmit.ArgumentList(argumentsUDFcall));

            return functionExpr;
        }

        /// <summary>
        /// Only DATE and STRING types are rewritten; every other type returns the original argument
        /// object.
        /// </summary>
        private SqlArgumentBase GetModifiedArgument(SqlType argumentType, SqlArgumentBase originalArgument,
            T12ToSnowReplacerContext context)
        {
            switch (argumentType)
            {
                case SqlType.Date:
                    var expr = GenerateDateToIntUDF(originalArgument.GetExpression(), context);
                    return SqlEmit.Argument(expr);

                case SqlType.String:
                    return ConvertStringArgument(originalArgument, context);

                default:
                    return originalArgument;
            }
        }

        /// <summary>
        /// Converts the argument's expression and decides on the EWI marker. When conversion
        /// returns the same object, nothing is rebuilt, but a marker-requiring expression is still
        /// decorated in place. Otherwise the marker goes on the new expression and a new argument
        /// wraps it.
        /// </summary>
        private SqlArgumentBase ConvertStringArgument(SqlArgumentBase originalArgument,
            T12ToSnowReplacerContext context)
        {
            var originalExpression = originalArgument.GetExpression();

            if (originalExpression is null)
            {
                return originalArgument;
            }

            var convertedExpression = ConvertStringExpression(originalExpression, context);

            if (ReferenceEquals(convertedExpression, originalExpression))
            {
                if (RequiresDifferenceMarker(originalExpression))
                {
                    EwiProcessor.AddEwiDecoration(originalExpression, originalExpression, context,
                        IssueName.EwiCs0261ImplicitNumericConversion);
                }

                return originalArgument;
            }

            if (RequiresDifferenceMarker(originalExpression))
            {
                EwiProcessor.AddEwiDecoration(convertedExpression, context,
                    IssueName.EwiCs0261ImplicitNumericConversion);
            }

            return SqlEmit.Argument(convertedExpression);
        }

        /// <summary>
        /// Returns false for literals and for TO_NUMBER/TRY_TO_NUMBER calls, also when these sit
        /// under one or more unary minus operators, e.g. -'5' or -(-TO_NUMBER(x)). Every other
        /// expression, such as a column reference, returns true.
        /// </summary>
        private static bool RequiresDifferenceMarker(SqlExpr expression)
        {
            if (expression is SqlLiteralExpr || IsExplicitNumericConversion(expression))
            {
                return false;
            }

            if (TrySplitLeadingSigns(expression, LeadingSign.Minus, out var signedCore, out _) &&
                (signedCore is SqlLiteralExpr || IsExplicitNumericConversion(signedCore)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles arguments that start with unary plus. Example: +'1E' splits into core '1E' and
        /// one sign; if the core types as STRING, it is converted to 1E0 and one plus is reapplied,
        /// giving +1E0. Returns false, leaving the argument unchanged, when there is no leading
        /// plus, when the core's type is unsolvable or not STRING, or when the converted expression
        /// is null.
        /// </summary>
        private bool TryConvertLeadingPositive(SqlArgumentBase argument, T12ToSnowReplacerContext context,
            out SqlArgumentBase convertedArgument)
        {
            convertedArgument = argument;
            var originalExpression = argument.GetExpression();

            if (originalExpression is null ||
                !TrySplitLeadingSigns(originalExpression, LeadingSign.Plus, out var positiveCore, out var signCount))
            {
                return false;
            }

            // The core is wrapped in a temporary argument only so TdTypeSolver and
            // ConvertStringArgument can take it.
            var candidateArgument = SqlEmit.Argument(positiveCore);
            var argType = TdTypeSolver.Instance.GetType(
                candidateArgument,
                key => context.SymbolResolver.GetSymbol(key),
                null);

            if (argType is null || argType.Value != SqlType.String)
            {
                return false;
            }

            var modifiedArgument = ConvertStringArgument(candidateArgument, context);
            var modifiedExpression = modifiedArgument.GetExpression();

            if (modifiedExpression is null)
            {
                return false;
            }

            for (int i = 0; i < signCount; i++)
            {
                modifiedExpression = ApplySign(modifiedExpression, LeadingSign.Plus);
            }

            convertedArgument = SqlEmit.Argument(modifiedExpression);
            return true;
        }

        /// <summary>
        /// Entry point for the recursive conversion; it starts with an empty reference-identity
        /// path and depth 0.
        /// </summary>
        private SqlExpr ConvertStringExpression(SqlExpr expression, T12ToSnowReplacerContext context)
        {
            return ConvertStringExpression(expression,
                new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance),
                0,
                context);
        }

        /// <summary>
        /// Guard layer around ConvertPeeledStringExpression. A null expression, a depth at or past
        /// MaxStringChoiceDepth, or a node already on the current path each return the expression
        /// unchanged, which stops endless recursion on cyclic trees. The node is removed
        /// afterwards, so the set holds only the current chain of ancestors and a node may still be
        /// converted on a sibling branch.
        /// </summary>
        private SqlExpr ConvertStringExpression(SqlExpr expression, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (expression is null || depth >= MaxStringChoiceDepth)
            {
                return expression;
            }

            if (!path.Add(expression))
            {
                return expression;
            }

            var converted = ConvertPeeledStringExpression(expression, path, depth, context);

            path.Remove(expression);
            return converted;
        }

        /// <summary>
        /// Peels leading unary minus operators, converts the core, and puts back the same number of
        /// minus signs. Example: -(-'7') gives core '7' and two signs; the core becomes 7, and two
        /// ApplySign calls rebuild -(-7).
        /// </summary>
        private SqlExpr ConvertPeeledStringExpression(SqlExpr expression, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (!TrySplitLeadingSigns(expression, LeadingSign.Minus, out var core, out var signCount))
            {
                return ConvertStringCore(expression, path, depth, context);
            }

            var convertedCore = ConvertStringCore(core, path, depth, context);
            for (int i = 0; i < signCount; i++)
            {
                convertedCore = ApplySign(convertedCore, LeadingSign.Minus);
            }

            return convertedCore;
        }

        /// <summary>
        /// Walks down through single-item parentheses and unary operators of the requested sign,
        /// counting the signs. It returns true only if at least one sign was found; core is then
        /// the first expression that is neither. Parentheses are skipped, so -((x)) gives core x
        /// and count 1. Revisiting a node reports false, with the original expression and a count
        /// of zero.
        /// </summary>
        private static bool TrySplitLeadingSigns(SqlExpr expression, LeadingSign sign, out SqlExpr core,
            out int signCount)
        {
            core = expression;
            signCount = 0;
            var seen = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
            var current = expression;

            while (true)
            {
                if (!seen.Add(current))
                {
                    core = expression;
                    signCount = 0;
                    return false;
                }

                if (current is SqlParenthesizedExpr parenthesized &&
                    parenthesized.Expr is not null &&
                    parenthesized.Expr.Count == 1)
                {
                    var inner = parenthesized.Expr.First;
                    // An empty or self-referencing parenthesis ends the walk at the parenthesis
                    // itself.
                    if (inner is null || ReferenceEquals(inner, current))
                    {
                        core = current;
                        return signCount > 0;
                    }

                    current = inner;
                    continue;
                }

                if (!TryReadSignedOperand(current, sign, out var operand))
                {
                    core = current;
                    return signCount > 0;
                }

                signCount++;
                current = operand;
            }
        }

        /// <summary>
        /// Returns the operand of a SqlNegate when sign is Minus, or of a SqlPositive when sign is
        /// Plus; a null operand counts as no sign.
        /// </summary>
        private static bool TryReadSignedOperand(SqlExpr expression, LeadingSign sign, out SqlExpr operand)
        {
            operand = null;

            if (sign == LeadingSign.Minus && expression is SqlNegate negate && negate.Expr is not null)
            {
                operand = negate.Expr;
                return true;
            }

            if (sign == LeadingSign.Plus && expression is SqlPositive positive && positive.Expr is not null)
            {
                operand = positive.Expr;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the rewrite for an expression already stripped of leading minus signs. String
        /// literals become cleaned numeric literals and explicit conversions stay. CASE/COALESCE
        /// choices are converted branch by branch, and any other expression is wrapped in
        /// TRY_TO_NUMBER.
        /// </summary>
        private SqlExpr ConvertStringCore(SqlExpr expression, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (expression is SqlLiteralExpr literalExpr)
            {
                return ProduceNumericStringEquivalent(literalExpr);
            }

            if (IsExplicitNumericConversion(expression))
            {
                return expression;
            }

            if (TryRewriteStringChoice(expression, path, depth, context, out var rewritten))
            {
                return rewritten;
            }

            return WrapWithTryToNumber(expression);
        }

        /// <summary>
        /// Returns true for a CASE or COALESCE even when nothing inside changed, so such
        /// expressions are never wrapped in TRY_TO_NUMBER as a whole. A parenthesized expression
        /// counts only when a choice sits inside its single-item parentheses.
        /// </summary>
        private bool TryRewriteStringChoice(SqlExpr expression, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context, out SqlExpr rewritten)
        {
            rewritten = expression;

            if (expression is SqlParenthesizedExpr wrappedChoice &&
                TryRewriteParenthesizedChoice(wrappedChoice, path, depth, context, out rewritten))
            {
                return true;
            }

            if (expression is SqlCaseExpr caseExpr)
            {
                rewritten = RewriteCaseResults(caseExpr, path, depth, context);
                return true;
            }

            if (expression is SqlFunctionExpr functionExpr && IsCoalesce(functionExpr))
            {
                rewritten = RewriteCoalesceArguments(functionExpr, path, depth, context);
                return true;
            }

            return false;
        }

        private bool TryRewriteParenthesizedChoice(SqlParenthesizedExpr parenthesized, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context, out SqlExpr rewritten)
        {
            rewritten = parenthesized;

            if (parenthesized.Expr is null || parenthesized.Expr.Count != 1)
            {
                return false;
            }

            var inner = parenthesized.Expr.First;
            if (inner is null || !ContainsStringChoice(inner))
            {
                return false;
            }

            // The inner expression goes one level deeper through the guarded entry point, so the
            // path and depth checks still apply.
            var rewrittenInner = ConvertStringExpression(inner, path, depth + 1, context);
            // An unchanged inner expression still returns true, so the parentheses are kept as is
            // rather than wrapped in TRY_TO_NUMBER.
            if (ReferenceEquals(rewrittenInner, inner))
            {
                rewritten = parenthesized;
                return true;
            }

            rewritten = parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(rewrittenInner), context);
            return true;
        }

        /// <summary>
        /// Converts the result of each WHEN that has both a condition and a result, and the ELSE
        /// result; conditions are never touched, and other options are carried over. A new CASE is
        /// built only if at least one result changed. Otherwise the original object is returned,
        /// which lets callers detect "no change" by reference.
        /// </summary>
        private SqlExpr RewriteCaseResults(SqlCaseExpr caseExpr, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (caseExpr.CaseOption is null)
            {
                return caseExpr;
            }

            var rewrittenOptions = new List<SqlCaseOption>();
            var changed = false;

            foreach (var caseOption in caseExpr.CaseOption)
            {
                if (caseOption is SqlCaseWhen caseWhen && caseWhen.Expr is not null && caseWhen.Condition is not null)
                {
                    var rewrittenExpr = ConvertChoiceResult(caseWhen.Expr, path, depth, context);
                    if (ReferenceEquals(rewrittenExpr, caseWhen.Expr))
                    {
                        rewrittenOptions.Add(caseOption);
                    }
                    else
                    {
                        changed = true;
                        rewrittenOptions.Add(caseWhen.Copy(null, rewrittenExpr, context));
                    }

                    continue;
                }

                if (caseOption is SqlCaseElse caseElse && caseElse.Expr is not null)
                {
                    var rewrittenExpr = ConvertChoiceResult(caseElse.Expr, path, depth, context);
                    if (ReferenceEquals(rewrittenExpr, caseElse.Expr))
                    {
                        rewrittenOptions.Add(caseOption);
                    }
                    else
                    {
                        changed = true;
                        rewrittenOptions.Add(caseElse.Copy(rewrittenExpr, context));
                    }

                    continue;
                }

                rewrittenOptions.Add(caseOption);
            }

            if (!changed)
            {
                return caseExpr;
            }

            return caseExpr.Copy(null, Sequence.Create(rewrittenOptions), context);
        }

        /// <summary>
        /// Converts every COALESCE argument as a choice result, keeping arguments that have no
        /// expression. If no argument changed, the original call is returned; otherwise a copy with
        /// a rebuilt argument list is returned.
        /// </summary>
        private SqlExpr RewriteCoalesceArguments(SqlFunctionExpr functionExpr, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (functionExpr.ArgumentList is null)
            {
                return functionExpr;
            }

            var rewrittenArgs = new List<SqlArgumentBase>();
            var changed = false;

            foreach (var arg in functionExpr.ArgumentList.Arguments)
            {
                var argExpr = arg.GetExpression();
                if (argExpr is null)
                {
                    rewrittenArgs.Add(arg);
                    continue;
                }

                var rewrittenArgExpr = ConvertChoiceResult(argExpr, path, depth, context);
                if (ReferenceEquals(rewrittenArgExpr, argExpr))
                {
                    rewrittenArgs.Add(arg);
                    continue;
                }

                changed = true;

                // SqlArgument instances are copied with the new expression; other argument kinds
                // are replaced by a plain argument.
                if (arg is SqlArgument named)
                {
                    rewrittenArgs.Add(named.Copy(null, rewrittenArgExpr, context));
                }
                else
                {
                    rewrittenArgs.Add(SqlEmit.Argument(rewrittenArgExpr));
                }
            }

            if (!changed)
            {
                return functionExpr;
            }

            return functionExpr.Copy(null, SqlEmit.ArgumentList(rewrittenArgs), context);
        }

        /// <summary>
        /// NULL results are left untouched so they are not wrapped in TRY_TO_NUMBER; other results
        /// go one depth level down.
        /// </summary>
        private SqlExpr ConvertChoiceResult(SqlExpr expression, HashSet<SqlExpr> path, int depth,
            T12ToSnowReplacerContext context)
        {
            if (ExpressionUtils.IsNullExpression(expression))
            {
                return expression;
            }

            return ConvertStringExpression(expression, path, depth + 1, context);
        }

        /// <summary>
        /// True when the expression is a CASE or COALESCE, either directly or inside any number of
        /// single-item parentheses; a cycle in the chain of parentheses ends the walk with false.
        /// </summary>
        private static bool ContainsStringChoice(SqlExpr expression)
        {
            var seen = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
            var current = expression;

            while (current is not null && seen.Add(current))
            {
                if (IsStringChoice(current))
                {
                    return true;
                }

                if (current is not SqlParenthesizedExpr parenthesized ||
                    parenthesized.Expr is null ||
                    parenthesized.Expr.Count != 1)
                {
                    return false;
                }

                current = parenthesized.Expr.First;
            }

            return false;
        }

        private static bool IsStringChoice(SqlExpr expression)
        {
            if (expression is SqlCaseExpr)
            {
                return true;
            }

            return expression is SqlFunctionExpr functionExpr && IsCoalesce(functionExpr);
        }

        private static bool IsCoalesce(SqlFunctionExpr functionExpr)
        {
            var functionName = functionExpr.GetFunctionName();
            return functionName is not null && functionName.Equals("COALESCE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Prefixes the expression with a minus or plus operator. When it already starts with the
        /// same sign (a SqlNegate or a literal whose text begins with '-' for Minus, a SqlPositive
        /// for Plus), it is parenthesized first, so 5 then -5 becomes -(-5) rather than two
        /// adjacent signs.
        /// </summary>
        private static SqlExpr ApplySign(SqlExpr expression, LeadingSign sign)
        {
            var signedExpression = expression;

            if (IsSameSign(expression, sign))
            {
                signedExpression = SqlEmit.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expression));
            }

            return sign == LeadingSign.Minus
                ? SqlEmit.Negate(signedExpression)
                : SqlEmit.Positive(signedExpression);
        }

        private static bool IsSameSign(SqlExpr expression, LeadingSign sign)
        {
            return sign == LeadingSign.Minus
                ? expression is SqlNegate ||
                  (expression is SqlLiteralExpr literal && literal.Literal?.Text?.StartsWith('-') == true)
                : expression is SqlPositive;
        }

        /// <summary>
        /// True only for a function call named TO_NUMBER or TRY_TO_NUMBER, in any letter case.
        /// </summary>
        private static bool IsExplicitNumericConversion(SqlExpr expression)
        {
            if (expression is not SqlFunctionExpr functionExpr)
            {
                return false;
            }

            return ExplicitNumericConversions.Contains(functionExpr.GetFunctionName());
        }

        /// <summary>
        /// Builds TRY_TO_NUMBER(expression), used for string expressions that are not literals,
        /// explicit conversions or choices.
        /// </summary>
        private static SqlExpr WrapWithTryToNumber(SqlExpr expression)
        {
            var tryToNumberArgs = new List<SqlArgumentBase>
            {
                SqlEmit.Argument(expression)
            };

            return SqlEmit.FunctionExpr(
                SqlEmit.SingleNameExpr("TRY_TO_NUMBER"),
                SqlEmit.ArgumentList(tryToNumberArgs)
            );
        }

        /// <summary>
        /// Inspects where '-' characters sit in a literal's text. With an E, a minus before the E
        /// marks a negative mantissa, and a minus after it sets the second flag; e.g. "-1.5E-3"
        /// gives (true, true). Without an E, a minus before the first digit or after the last
        /// counts as negative, e.g. "12-" gives (true, false). Text with no '-' gives (false,
        /// false).
        /// </summary>
        private (bool negativeScientific, bool invalidNegativeExponent) GetNumericStringSigns(string numericString)
        {
            bool startsWithNegativeScientific = false;
            bool hasInvalidNegativeExponent = false;

            int firstNegativeIndex = numericString.IndexOf('-');

            if (firstNegativeIndex > -1)
            {
                int lastNegativeIndex = numericString.LastIndexOf('-');
                int eIndex = numericString.IndexOf("E", StringComparison.OrdinalIgnoreCase);

                if (eIndex > -1)
                {
                    startsWithNegativeScientific = firstNegativeIndex < eIndex;
                    hasInvalidNegativeExponent = lastNegativeIndex > eIndex;
                }
                else
                {
                    int firstDigitIndex = numericString.IndexOfAny(Digits);
                    int lastDigitIndex = numericString.LastIndexOfAny(Digits);

                    startsWithNegativeScientific = firstNegativeIndex < firstDigitIndex ||
                                                   lastNegativeIndex > lastDigitIndex;
                }
            }

            return (startsWithNegativeScientific, hasInvalidNegativeExponent);
        }

        /// <summary>
        /// Turns a string literal into a numeric literal. Quotes are trimmed, blank text becomes 0,
        /// and every character other than digits, '.', 'E' and 'e' is removed before the recorded
        /// signs are put back. Example: '-1.5E-3' strips to 1.5E3, gets '-' after the E, then a
        /// leading '-', giving -1.5E-3.
        /// </summary>
        private SqlExpr ProduceNumericStringEquivalent(SqlLiteralExpr literalExpr)
        {
            var literalValue = literalExpr.Literal.Text.Trim('\'');

            if (string.IsNullOrWhiteSpace(literalValue))
            {
                return SqlEmit.LiteralExpr(SqlEmit.Literal(0));
            }

            var (startsWithNegativeScientific, hasInvalidNegativeExponent) =
                GetNumericStringSigns(literalValue);

            // Signs are removed here, so the flags from GetNumericStringSigns are the only record
            // of them.
            var modifiedLiteral = System.Text.RegularExpressions.Regex.Replace(
                literalValue, @"[^Ee0-9.]", string.Empty);

            // A lone E at either end gets a zero added: 'E5' becomes 0E5 and '5E' becomes 5E0.
            // When nothing survives stripping, as with 'abc', IndexOf is -1, which equals Length -
            // 1, so the result is "0".
            int scientificIndex = modifiedLiteral.IndexOf("E", StringComparison.OrdinalIgnoreCase);
            bool startsWithScientific = scientificIndex == 0;
            bool endsWithScientific = scientificIndex == modifiedLiteral.Length - 1;

            // The minus goes in before the zero padding, so '5E-' becomes 5E- and then 5E-0.
            if (hasInvalidNegativeExponent)
            {
                modifiedLiteral = modifiedLiteral.Insert(scientificIndex + 1, "-");
            }

            if (endsWithScientific)
            {
                modifiedLiteral = modifiedLiteral + "0";
            }

            if (startsWithScientific)
            {
                modifiedLiteral = "0" + modifiedLiteral;
            }

            // The minus is prefixed last so it precedes any added leading zero; e.g. '-E5' becomes
            // -0E5.
            if (startsWithNegativeScientific)
            {
                modifiedLiteral = "-" + modifiedLiteral;
            }

            return SqlEmit.LiteralExpr(SqlEmit.Literal(modifiedLiteral));
        }
    }
}
