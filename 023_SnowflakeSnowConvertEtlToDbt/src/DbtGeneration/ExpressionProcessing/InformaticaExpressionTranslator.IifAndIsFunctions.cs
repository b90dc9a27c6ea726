using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using SqlIdent = Miberia.AnsiSql.AST.SqlIdent;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    public partial class InformaticaExpressionTranslator
    {
        /// <summary>
        /// Translates an index-of call into a CASE that returns the 1-based position of the first
        /// search value equal to the target, or 0 when nothing matches.
        /// </summary>
        private SqlExpr TranslateIndexOfFunction(InfExprCall call, TranslationContext ctx)
        {
            // A call needs a target and at least one search value. Returning null means this
            // translator does not handle the call shape.
            if (call.Args.Count < 2) return null;

            SqlExpr targetValue = Translate(call.Args[0], ctx);
            bool hasCaseInsensitiveFlag = false;
            // The flag is recognized only as a literal whose text is exactly "0" or "1", and only
            // when there are more than two arguments. With two arguments the last one is always
            // treated as a search value.
            if (call.Args.Count > 2 &&
                call.Args[^1] is InfExprLiteralExpr flagLiteral &&
                (flagLiteral.Value.Text == "0" || flagLiteral.Value.Text == "1"))
            {
                hasCaseInsensitiveFlag = true;
            }

            // A trailing "0" or "1" literal is the flag, not a search value, so it is dropped from
            // the comparisons. For indexof(x, 'a', 'b', 1), stringArgCount is 3, so only 'a' and
            // 'b' are compared.
            int stringArgCount = hasCaseInsensitiveFlag ? call.Args.Count - 1 : call.Args.Count;

            List<SqlCaseOption> caseOptions = new List<SqlCaseOption>();

            SqlNullPredicate nullPred = SqlEmit.Instance.NullPredicate(
                targetValue,
                SqlEmit.Instance.NullPredicateIsNotNull()
            );
            SqlLiteralExpr nullIdentifierLiteral = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal(InformaticaNullIdentifier, LiteralKind.Null)
            );
            caseOptions.Add(
                SqlEmit.Instance.CaseWhen(nullPred, nullIdentifierLiteral)
            );

            // The loop starts at 1 because argument 0 is the target. Each WHEN returns its own
            // argument position, so the first match is 1, the second is 2, and so on. CASE takes
            // the first true branch, so a duplicate value keeps its lowest position.
            for (int indexOfArgument = 1; indexOfArgument < stringArgCount; indexOfArgument++)
            {
                SqlExpr comparedValue = Translate(call.Args[indexOfArgument], ctx);
                SqlEql eqExpr = SqlEmit.Instance.Eql(targetValue, comparedValue);
                SqlLiteralExpr literal = SqlEmit.Instance.LiteralExpr(indexOfArgument);
                caseOptions.Add(SqlEmit.Instance.CaseWhen(eqExpr, literal));
            }
            // No search value matched, so the result is 0.
            SqlLiteralExpr elseLiteral = SqlEmit.Instance.LiteralExpr(0);
            caseOptions.Add(SqlEmit.Instance.CaseElse(elseLiteral));
            SqlCaseExpr sqlCaseExpr = SqlEmit.Instance.CaseExpr(null, caseOptions.ToArray());
            // The warning is skipped when every compared operand is static and caseless, since a
            // case-insensitive comparison of such operands cannot differ from the emitted
            // case-sensitive equality.
            if (hasCaseInsensitiveFlag && !AllOperandsStaticAndCaseless(call, 1, stringArgCount))
            {
                return ctx.AddEwiToExpression(sqlCaseExpr, IssueName.CaseInsensitiveComparisonNotSupported);
            }
            return sqlCaseExpr;
        }

        /// <summary>
        /// Translates a least-of call with a trailing case flag into LEAST over the remaining
        /// arguments.
        /// </summary>
        private SqlExpr TranslateLeastFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count < 2) return null;
            // The last argument must be the "0"/"1" literal. Without it the call is not handled
            // here and null is returned, so least(a, b) without a flag is never translated by this
            // method.
            if (call.Args[^1] is not InfExprLiteralExpr flagLiteral ||
                (flagLiteral.Value.Text != "0" && flagLiteral.Value.Text != "1"))
            {
                return null;
            }
            List<SqlArgument> arguments = new();
            // The flag is excluded, and only the compared values become LEAST arguments.
            for(int indexOfArgument = 0; indexOfArgument < call.Args.Count - 1; indexOfArgument++)
            {
                arguments.Add(
                    SqlEmit.Instance.Argument(
                        Translate(call.Args[indexOfArgument], ctx)
                    )
                );
            }
            SqlSingleNameExpr leastName = SqlEmit.Instance.SingleNameExpr(
                (SqlIdent)"LEAST"
            );
            SqlArgumentList argList = SqlEmit.Instance.ArgumentList(arguments.ToArray());
            SqlFunctionExpr leastFuncExpr = SqlEmit.Instance.FunctionExpr(leastName, argList);
             // The warning is attached unless all operands are static and caseless, because LEAST
             // compares strings with case sensitivity whatever the flag says.
             if (!AllOperandsStaticAndCaseless(call, 0, call.Args.Count -1))
            {
                return ctx.AddEwiToExpression(leastFuncExpr, IssueName.CaseInsensitiveComparisonNotSupported);
            }
            return leastFuncExpr;
        }

        private SqlExpr TranslateIifFunction(InfExprCall call, TranslationContext ctx)
        {
            // Handle nested iif pattern: iif(A, B, iif(C, D, E))
            if (HasNestedIifPattern(call))
            {
                // Nested chains are checked before the NVL rewrite. This means iif(isnull(x), y,
                // iif(...)) becomes a CASE even when it could match the NVL pattern.
                return TranslateNestedIifPattern(call, ctx);
            }

            // Detect NVL-equivalent pattern: iif(isnull(A), B, X) where X is the same
            // expression as the argument of isnull(). Emit NVL(A, B) instead of
            // IFF(IFF(A IS NULL, TRUE, FALSE), B, X) which re-evaluates A.
            SqlExpr nvlResult = TryRewriteIifIsNullAsNvl(call, ctx);
            if (nvlResult != null)
            {
                return nvlResult;
            }

            // The condition is translated as a boolean predicate because IFF requires a boolean
            // first argument.
            SqlExpr conditionExpr = TranslateIifConditionExpr(call.Args[0], ctx);
            SqlArgument cond = SqlEmit.Instance.Argument(conditionExpr);

            InfExprExpression onTrueValue = call.Args[1];
            SqlArgument onTrue = SqlEmit.Instance.Argument(Translate(onTrueValue, ctx));

            // A missing third argument is passed as null, and TranslateIifOptionalArgument handles
            // that case.
            InfExprExpression onFalseValue = (call.Args.Count > 2) ? call.Args[2] : null;

            SqlArgument onFalse = SqlEmit.Instance.Argument(
                TranslateIifOptionalArgument(onTrueValue, onFalseValue, ctx)
            );

            SqlSingleNameExpr iffName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"IFF");
            SqlArgumentList iffArgs = SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>() { cond, onTrue, onFalse });
            return SqlEmit.Instance.FunctionExpr(iffName, iffArgs);
        }

        /// <summary>
        /// Detects the Informatica idiom iif(isnull(X), Y, X) and rewrites it
        /// to NVL(X, Y) producing a single evaluation of X instead of two.
        /// </summary>
        private SqlExpr TryRewriteIifIsNullAsNvl(InfExprCall call, TranslationContext ctx)
        {
            // A two-argument iif has no false branch to match against the isnull argument, so the
            // NVL rewrite cannot apply.
            if (call.Args.Count <= 2)
            {
                return null;
            }

            // Check if first arg is isnull(X)
            if (call.Args[0] is not InfExprCall isNullCall ||
                !isNullCall.FunctionName.Text.Equals("isnull", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // isnull with any other argument count is left to the general path.
            if (isNullCall.Args.Count != 1)
            {
                return null;
            }

            InfExprExpression isNullArgument = isNullCall.Args[0];
            InfExprExpression onFalseArg = call.Args[2];

            // The rewrite is valid only when the false branch is structurally the same expression
            // as the isnull argument. Otherwise NVL would return the wrong value in the not-null
            // case.
            if (!isNullArgument.SEquals(onFalseArg))
            {
                return null;
            }

            SqlExpr originalExpr = Translate(isNullArgument, ctx);
            SqlExpr defaultExpr = Translate(call.Args[1], ctx);

            return BuildNvl(originalExpr, defaultExpr);
        }

        /// <summary>
        /// Determines if an IIF call has a nested iif in the onFalse position.
        /// An IIF call with 3 arguments where the last argument is another IIF.
        /// </summary>
        /// <param name="call">The IIF function call to check</param>
        /// <returns>True if the call has a nested iif pattern</returns>
        private bool HasNestedIifPattern(InfExprCall call)
        {
            // Only a full three-argument outer call qualifies. A two-argument iif has no false
            // slot to chain through.
            return call.Args.Count == 3 &&
                   ContainsNestedIif(call.Args[2]);
        }

        /// <summary>
        /// Checks if an expression contains a nested iif call.
        /// Returns true only if the expression is directly an iif function call.
        /// </summary>
        /// <param name="expr">The expression to check</param>
        /// <returns>True if the expression is an iif call, false otherwise</returns>
        private bool ContainsNestedIif(InfExprExpression expr)
        {
            // The match ignores case, so IIF and iif are both found. A nested iif with only two
            // arguments does not count, so it becomes the ELSE value instead of being flattened.
            return expr is InfExprCall call &&
                   call.FunctionName.Text.Equals("iif", StringComparison.InvariantCultureIgnoreCase) &&
                   call.Args.Count == 3;
        }

        /// <summary>
        /// Translates a condition argument of a boolean IIF call. Recognizes a small
        /// set of known boolean-predicate function calls (isnull, isnumber, isdate,
        /// isspaces) and translates them directly to their SQL boolean equivalents
        /// instead of the default string-valued translation. If an entry exists in
        /// booleanPredicateTranslators but the translator returns null for the given
        /// call shape, falls back to the default translation as a safety net.
        /// Unregistered function calls use the default translation.
        /// </summary>
        /// <param name="expr">The condition expression</param>
        /// <param name="ctx">The translation context</param>
        /// <returns>SQL expression producing a SQL BOOLEAN value</returns>
        private SqlExpr TranslateIifConditionExpr(InfExprExpression expr, TranslationContext ctx)
        {
            if (expr is InfExprCall call &&
                booleanPredicateTranslators.TryGetValue(call.FunctionName.Text, out FunctionCallTransformer transformer))
            {
                // A registered predicate translator may reject the call shape, for example a wrong
                // argument count, by returning null. The default translation then still produces
                // output.
                return transformer(call, ctx) ?? Translate(expr, ctx);
            }
            return Translate(expr, ctx);
        }

        /// <summary>
        /// Translates nested iif patterns into a CASE expression.
        /// Example: iif(A, B, iif(C, D, E)) becomes CASE WHEN A THEN B WHEN C THEN D ELSE E END
        /// </summary>
        /// <param name="call">The outer IIF call with nested pattern</param>
        /// <param name="ctx">The translation context</param>
        /// <returns>A SQL CASE expression</returns>
        private SqlCaseExpr TranslateNestedIifPattern(InfExprCall call, TranslationContext ctx)
        {
            List<(InfExprExpression condition, InfExprExpression result)> conditionResultPairs = new();

            // Collect all condition-result pairs from the nested pattern
            CollectIifConditionResultPairs(call, conditionResultPairs);

            // Build CASE statement from condition-result pairs
            SqlCaseOption[] caseOptions = conditionResultPairs
                .Select(SqlCaseOption (p) =>
                {
                    // The condition goes through the boolean-predicate path so that WHEN receives
                    // a SQL boolean, not a value-typed result.
                    if (p.condition != null)
                    {
                        // Regular IIF case: WHEN condition THEN result
                        return SqlEmit.Instance.CaseWhen(
                            TranslateIifConditionExpr(p.condition, ctx),
                            Translate(p.result, ctx)
                        );
                    }
                    else
                    {
                        // Final ELSE case
                        return SqlEmit.Instance.CaseElse(Translate(p.result, ctx));
                    }
                })
                .ToArray();

            return SqlEmit.Instance.CaseExpr(null, caseOptions);
        }


        /// <summary>
        /// Recursively collects condition-result pairs from a nested IIF pattern.
        /// For an IIF expression, extracts the condition and onTrue value as a pair,
        /// then recursively processes onFalse. Non-IIF expressions become ELSE clauses.
        /// </summary>
        /// <param name="expr">The expression to process (may be an IIF call or other expression)</param>
        /// <param name="pairs">Accumulator list for collected (condition, result) pairs, where condition is null for ELSE clauses</param>
        /// <example>
        /// For IIF(isnull(a), b, IIF(eq(org, 'nombr'), 1, 0)):
        /// - First call: adds (isnull(a), b), recursively processes IIF(eq(org, 'nombr'), 1, 0)
        /// - Second call: adds (eq(org, 'nombr'), 1), recursively processes 0
        /// - Third call: adds (null, 0) as ELSE clause since 0 is not an IIF
        /// </example>
        private void CollectIifConditionResultPairs(
            InfExprExpression expr,
            List<(InfExprExpression condition, InfExprExpression result)> pairs)
        {
            // The recursion depth equals the chain length. Only the false slot is followed, so an
            // iif in the condition or true slot stays a single expression.
            if (ContainsNestedIif(expr))
            {
                InfExprCall call = (InfExprCall)expr;
                // Pairs keep the source order, and the CASE tests conditions in that same order,
                // so earlier conditions take precedence just as in the nested form.
                pairs.Add((call.Args[0], call.Args[1]));
                CollectIifConditionResultPairs(call.Args[2], pairs);
            }
            else
            {
                // This is the final ELSE case (not an IIF call)
                pairs.Add((null, expr));
            }
        }

        /// <summary>
        /// Translates the optional third argument of an IIF function.
        /// If no false value is provided, returns NULL with a warning.
        /// If provided, translates the false value normally.
        /// </summary>
        /// <param name="onTrueValue">The true value expression (used to determine type of NULL)</param>
        /// <param name="onFalseValue">The false value expression if specified, null otherwise</param>
        /// <param name="ctx">The translation context</param>
        /// <returns>The translated SQL expression</returns>
        private SqlExpr TranslateIifOptionalArgument(
            InfExprExpression onTrueValue,
            InfExprExpression onFalseValue,
            TranslationContext ctx)
        {
            if (onFalseValue is not null)
            {
                return Translate(onFalseValue, ctx);
            }
            SqlLiteralExpr nullLiteral = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal(InformaticaNullIdentifier, LiteralKind.Null)
            );

            // The warning marks the NULL false branch that is supplied when the source has only
            // two arguments.
            return ctx.AddEwiToExpression(nullLiteral, IssueName.IifWithoutFalseValue);
        }
        private SqlExpr TranslateIsNullFunction(InfExprCall call, TranslationContext ctx)
        {
            SqlExpr expr = Translate(call.Args[0], ctx);
            SqlNullPredicate sqlNullPredicate = SqlEmit.Instance.NullPredicate(
                expr,
                SqlEmit.Instance.NullPredicateIsNotNull());

            return SqlEmit.Instance.ParenthesizedExpr(new[] { sqlNullPredicate });
        }

        /// <summary>
        /// Translates the Informatica ISDATE function.
        /// The function evaluates whether a string contains a date in the format MM/DD/YYYY or MM/DD/YY, YYYY/MM/DD or YY/MM/DD, with an optional time.
        /// Also supported is a date in the format MMddyy and MMddyyyy.
        /// Returns TRUE if the value is a valid date, FALSE if it is not, and NULL if value is NULL.
        /// </summary>
        /// <param name="call">The function call expression</param>
        /// <param name="ctx">The translation context</param>
        private SqlExpr TranslateIsDateFunction(InfExprCall call, TranslationContext ctx)
        {
            // Only one or two arguments are accepted: the value and an optional format. Any other
            // count returns null and the call is not handled.
            if (call.Args.Count < 1 || call.Args.Count > 2) return null;
            return TranslateIsDateWithFormat(call, ctx);
        }

        /// <summary>
        /// Translates isnumber(X) into IFF(TRY_TO_DOUBLE(CAST(X AS VARCHAR)) IS NOT
        /// NULL, TRUE, FALSE).
        /// </summary>
        /// <param name="call">The function call expression</param>
        /// <param name="ctx">The translation context</param>
        private SqlExpr TranslateIsNumberFunction(InfExprCall call, TranslationContext ctx)
        {
            SqlExpr tryToDoubleExpr = BuildIsNumberTryToDouble(call, ctx);
            // Null means an unsupported argument count, and it is propagated rather than wrapped.
            if (tryToDoubleExpr == null) return null;
            // This returns an IFF value, for contexts that expect a value. The boolean-predicate
            // form is built separately in TranslateIsNumberAsBooleanPredicate.
            return BuildIffIsNotNull(tryToDoubleExpr);
        }

        private SqlExpr BuildIsNumberTryToDouble(InfExprCall call, TranslationContext ctx)
        {
            // Only single-argument calls are translated, and every caller passes the null result
            // on.
            if (call.Args.Count != 1) return null;
            SqlExpr argumentExpr = Translate(call.Args[0], ctx);
            // TRY_TO_DOUBLE requires a string input. Skip the CAST for already-string
            // expressions.
            SqlExpr castedExpr = IsStringTypedExpression(call.Args[0], ctx)
                ? argumentExpr
                : CastToVarchar(argumentExpr);
            SqlSingleNameExpr tryToDoubleName =
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"TRY_TO_DOUBLE");
            SqlArgumentList tryToDoubleArgs = SqlEmit.Instance.ArgumentList(
                new List<SqlArgumentBase>() { SqlEmit.Instance.Argument(castedExpr) });
            return SqlEmit.Instance.FunctionExpr(tryToDoubleName, tryToDoubleArgs);
        }

        /// <summary>
        /// Builds the IS-NOT-NULL predicate wrapper around an already-translated
        /// TRY_TO_DOUBLE function expression. Used by the BooleanPredicate
        /// translator registry, where the result needs to be a SQL boolean rather
        /// than the IFF-wrapped form.
        /// </summary>
        private SqlExpr TranslateIsNumberAsBooleanPredicate(InfExprCall call, TranslationContext ctx)
        {
            SqlExpr tryToDoubleExpr = BuildIsNumberTryToDouble(call, ctx);
            if (tryToDoubleExpr == null) return null;
            // This returns a bare predicate, so it can sit directly in IFF or WHEN conditions
            // without a nested IFF.
            return BuildIsNotNullPredicate(tryToDoubleExpr);
        }

        /// <summary>
        /// Translates the Informatica isspaces function into an IFF expression over a TRIM-based spaces predicate that yields 1 or 0.
        /// Returns NULL if value is null.
        /// </summary>
        /// <param name="call">The function call expression</param>
        /// <param name="ctx">The translation context</param>
        private SqlExpr TranslateIsSpacesFunction(InfExprCall call, TranslationContext ctx)
        {
            SqlExpr argumentExpr = TranslateIsSpacesArgument(call, ctx);
            if (argumentExpr == null) return null;
            SqlNullPredicate nullCondition = SqlEmit.Instance.NullPredicate(
                argumentExpr,
                SqlEmit.Instance.NullPredicateIsNotNull());
            SqlSingleNameExpr trimName = SqlEmit.Instance.SingleNameExpr((SqlIdent)InformaticaNullIdentifier);
            // The spaces check yields 1 or 0 through the inner IFF.
            SqlExpr spacesPredicate = BuildIsSpacesPredicate(argumentExpr);
            SqlLiteralExpr trueLiteral = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("1", LiteralKind.Decimal));
            SqlLiteralExpr falseLiteral = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("0", LiteralKind.Decimal));
            SqlSingleNameExpr trimIfName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"IFF");
            SqlArgumentList argListOne = SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>() {
                SqlEmit.Instance.Argument(spacesPredicate),
                SqlEmit.Instance.Argument(trueLiteral),
                SqlEmit.Instance.Argument(falseLiteral),
            });
            SqlFunctionExpr ifFunc = SqlEmit.Instance.FunctionExpr(trimIfName, argListOne);

            SqlArgumentList argListTwo = SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>() {
                SqlEmit.Instance.Argument(nullCondition),
                SqlEmit.Instance.Argument(trimName),
                SqlEmit.Instance.Argument(ifFunc),
            });
            // The same IFF name node is reused for both the outer and the inner call.
            SqlFunctionExpr isSpaceCallExpr = SqlEmit.Instance.FunctionExpr(trimIfName, argListTwo);

            // The warning is attached because the TRIM-based check may not behave exactly like the
            // source function.
            return ctx.AddEwiToExpression(isSpaceCallExpr, IssueName.SpaceTrimAsSpace);
        }

        private SqlExpr TranslateIsSpacesArgument(InfExprCall call, TranslationContext ctx)
        {
            // isspaces takes exactly one argument. Null rejects any other count.
            if (call.Args.Count != 1) return null;
            return Translate(call.Args[0], ctx);
        }
    }
}
