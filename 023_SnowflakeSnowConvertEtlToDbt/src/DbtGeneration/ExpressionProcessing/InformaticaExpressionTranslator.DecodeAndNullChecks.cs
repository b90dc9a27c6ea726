/*
 * Translates Informatica expression calls into Snowflake SQL AST nodes built through
 * SqlEmit.Instance. It covers a whitespace-only check, DECODE (as a searched CASE or as NVL), date
 * validation (as a 1/0 value or as a boolean predicate) and integer conversion with a
 * truncate/round flag. Each translator first checks the call's argument shape and returns null
 * when the shape doesn't fit. Otherwise it translates operands through Translate and assembles the
 * output from shared builders such as BuildNvl, BuildIffIsNotNull, BuildIsNotNullPredicate and
 * WrapNullPreserving. Where the result may behave differently, an issue is attached with
 * ctx.AddEwiToExpression.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    public partial class InformaticaExpressionTranslator
    {
        /// <summary>
        /// Builds LENGTH(arg) &gt; 0 AND REGEXP_LIKE(arg, pattern). The pattern is anchored at both
        /// ends and needs one or more whitespace characters, so the predicate holds only when the
        /// whole value is whitespace. The same translated argument node is passed to both calls.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr BuildIsSpacesPredicate(Miberia.AnsiSql.AST.SqlExpr translatedArg)
        {
            var lengthFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"LENGTH");
            var lengthArgs = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(new Miberia.AnsiSql.AST.SqlArgument[]
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(translatedArg),
            });
            var lengthCall = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(lengthFn, lengthArgs);

            var zeroLit = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Miberia.AnsiSql.AST.SqlEmit.Instance, "0", Miberia.AnsiSql.AST.LiteralKind.Number));
            var lengthGtZero = Miberia.AnsiSql.AST.SqlEmit.Instance.Gt(lengthCall, zeroLit);

            var regexpLikeFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"REGEXP_LIKE");
            // The C# text holds two backslashes, so the emitted single-quoted SQL literal escapes
            // the backslash and the regex receives \s. The surrounding single quotes belong to the
            // literal text itself.
            var patternLit = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Miberia.AnsiSql.AST.SqlEmit.Instance, "'^\\\\s+$'", Miberia.AnsiSql.AST.LiteralKind.String));
            var regexpArgs = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(new Miberia.AnsiSql.AST.SqlArgument[]
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(translatedArg),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(patternLit),
            });
            var regexpCall = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(regexpLikeFn, regexpArgs);

            return Miberia.AnsiSql.AST.SqlEmit.Instance.And(lengthGtZero, regexpCall);
        }

        /// <summary>
        /// Returns null whenever TranslateIsSpacesArgument yields null. Otherwise it returns the
        /// whitespace predicate with an issue marker attached for use of the function as a boolean
        /// expression.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateIsSpacesAsBooleanPredicate(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, TranslationContext ctx)
        {
            var translatedArg = TranslateIsSpacesArgument(call, ctx);
            if (translatedArg is null)
                return null;

            return ctx.AddEwiToExpression(BuildIsSpacesPredicate(translatedArg), Miberia.Snow.Issues.IssueName.ISSPACESFunctionAsBooleanExpressionNotSupported);
        }

        private Miberia.AnsiSql.AST.SqlExpr TranslateDecodeFunction(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, TranslationContext ctx)
        {
            // The NVL rewrite runs first, so a four-argument null-check DECODE becomes NVL even
            // though the CASE path below could also accept it.
            var nvlExpression = TryRewriteDecodeNullCheckAsNvl(call, ctx);
            if (nvlExpression is not null)
                return nvlExpression;

            // Only the searched form is handled: the first argument must be the identifier TRUE
            // (any case), and at least one condition/result pair must follow it.
            if (call.Args.Count < 3 || call.Args[0] is not Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess id0
                                    || !id0.Id.Text.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                return null;

            var whenThenClauses = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlCaseOption>();

            // i is declared outside the loop so that it afterwards points at the first unpaired
            // argument. Example with 6 args (TRUE, c1, r1, c2, r2, d): the loop pairs 1–2 and 3–4
            // and stops at i = 5.
            var i = 1;
            for (; i + 1 < call.Args.Count; i += 2)
            {
                var condition = Translate(call.Args[i], ctx);
                var result = Translate(call.Args[i + 1], ctx);
                whenThenClauses.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.CaseWhen(condition, result));
            }

            // An odd argument left over becomes the ELSE branch, so in the 6-arg example d becomes
            // ELSE. With 5 args the loop ends at i = 5, which equals the count, so no ELSE is
            // added.
            if (i < call.Args.Count)
            {
                var elseResult = Translate(call.Args[i], ctx);
                whenThenClauses.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.CaseElse(elseResult));
            }

            // The null operand produces a searched CASE WHEN condition THEN result rather than a
            // simple CASE on a value.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CaseExpr(
                null,
                whenThenClauses.ToArray());
        }

        /// <summary>
        /// Recognises two four-argument shapes and rewrites both as NVL(x, fallback): DECODE(TRUE,
        /// ISNULL(x), fallback, x) and DECODE(x, NULL-identifier, fallback, x). Any other shape
        /// returns null.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TryRewriteDecodeNullCheckAsNvl(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count != 4)
            {
                return null;
            }

            var id0 = call.Args[0] as Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess;
            Snowflake.SnowConvert.InfExpr.AST.InfExprExpression value;
            // If the first argument is TRUE but the second is not a one-argument ISNULL call, the
            // method returns null without trying the second shape.
            if (id0 is not null && id0.Id.Text.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                var isNullCall = call.Args[1] as Snowflake.SnowConvert.InfExpr.AST.InfExprCall;
                if (isNullCall is null
                    || !isNullCall.FunctionName.Text.Equals("isnull", StringComparison.OrdinalIgnoreCase)
                    || isNullCall.Args.Count != 1)
                {
                    return null;
                }

                value = isNullCall.Args[0];
            }
            else if (call.Args[1] is Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess cmpIdAccess
                     && cmpIdAccess.Id.Text.Equals(InformaticaNullIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                value = call.Args[0];
            }
            else
            {
                return null;
            }

            // SEquals compares the source trees, so the fourth argument must repeat the tested
            // value. For example, DECODE(x, NULL, 0, x) passes, while DECODE(x, NULL, 0, y) is
            // left for the CASE path.
            if (!value.SEquals(call.Args[3]))
            {
                return null;
            }

            // Only the tested value and the fallback are translated. The fourth argument is not
            // translated, because it equals the value.
            var replacement = Translate(value, ctx);
            var fallback = Translate(call.Args[2], ctx);

            return BuildNvl(replacement, fallback);
        }

        /// <summary>
        /// Emits NVL(first, second), which yields first unless it is null.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr BuildNvl(Miberia.AnsiSql.AST.SqlExpr first, Miberia.AnsiSql.AST.SqlExpr second)
        {
            var args = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(new Miberia.AnsiSql.AST.SqlArgumentBase[]
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(first),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(second),
            });
            var nvlFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"NVL");
            return Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(nvlFn, args);
        }

        /// <summary>
        /// Produces an IS_DATE result as the integer 1 or 0 via IFF(TRY_TO_DATE(...) IS NOT NULL,
        /// 1, 0). It reads Args[0] without a count check, so the call must have at least one
        /// argument.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateIsDateWithFormat(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, TranslationContext ctx)
        {
            var dateExpr = Translate(call.Args[0], ctx);
            var innerArgs = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgument>
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(dateExpr),
            };

            // When the format is not a string literal it cannot be transformed at translation
            // time, so the translated expression is passed to TRY_TO_DATE unchanged and no issue
            // is attached.
            if (!TryGetIsDateLiteralFormat(call, out var format))
            {
                var formatExpr = Translate(call.Args[1], ctx);
                innerArgs.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(formatExpr));

                var innerNonLiteralFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"TRY_TO_DATE");
                var innerNonLiteralArgs = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(innerArgs.ToArray());
                var innerNonLiteralFn2 = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(innerNonLiteralFn, innerNonLiteralArgs);
                return BuildIffIsNotNull(innerNonLiteralFn2);
            }

            // BuildShortYearDate may supply its own date expression for certain literal formats.
            // In that case its result is wrapped so that a null input stays null instead of
            // becoming 0.
            var shortYearDate = BuildShortYearDate(dateExpr, format);
            if (shortYearDate is not null)
            {
                return WrapNullPreserving(dateExpr, BuildIffIsNotNull(shortYearDate));
            }

            var provider = new Snowflake.SnowConvert.EtlToDbt.Utils.InformaticaToDateFormatInformationProvider();
            var hasUnsupported = Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer.HasUnsupportedFormatElements(format, provider);
            var hasRR = RRFormatRegex.IsMatch(format);
            // The literal format is mapped to Snowflake format elements and then re-quoted. For
            // example, the default "MM/DD/YYYY HH24:MI:SS" is quoted again after transformation.
            var sfFormat = Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer.TransformFormat(format, provider, false);
            var formatLit = BuildStringLiteralExpr("'" + sfFormat + "'");
            innerArgs.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(formatLit));

            var innerFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"TRY_TO_DATE");
            var innerArgs2 = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(innerArgs.ToArray());
            var innerFn3 = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(innerFn, innerArgs2);
            var rewritten = BuildIffIsNotNull(innerFn3);

            // Issue checks run in a fixed order and each one returns. Only one issue is attached:
            // unsupported elements first (carrying the source format), then RR years, then the
            // missing-format case.
            if (hasUnsupported)
            {
                return ctx.AddEwiToExpression(rewritten, Miberia.Snow.Issues.IssueName.ISDATEFormatWithoutDayTranslationIssue, format);
            }

            if (hasRR)
            {
                return ctx.AddEwiToExpression(rewritten, Miberia.Snow.Issues.IssueName.ISDATEYearHalfAwayFromZeroBehaviorDifference);
            }

            // With a single argument the default format was used, and the result is wrapped so
            // that a null input yields null.
            if (call.Args.Count == 1)
            {
                var nullPropagated = WrapNullPreserving(dateExpr, rewritten);
                return ctx.AddEwiToExpression(nullPropagated, Miberia.Snow.Issues.IssueName.ISDATEFormatNotSpecifiedWasEnabled);
            }

            return rewritten;
        }

        /// <summary>
        /// Emits IFF(predicate, NULL-literal, result). Unlike BuildIsNotNullPredicate, the null
        /// predicate here is built without the NOT keyword, so the null literal is chosen when the
        /// value is null and the result otherwise.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr WrapNullPreserving(Miberia.AnsiSql.AST.SqlExpr valueExpr, Miberia.AnsiSql.AST.SqlExpr resultExpr)
        {
            var isNotNull = Miberia.AnsiSql.AST.SqlEmit.Instance.NullPredicate(
                valueExpr,
                Miberia.AnsiSql.AST.SqlEmit.Instance.NullPredicateIsNotNull()
            );
            var nullLit = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Miberia.AnsiSql.AST.SqlEmit.Instance, InformaticaNullIdentifier, Miberia.AnsiSql.AST.LiteralKind.Null));
            return Call("IFF", isNotNull, nullLit, resultExpr);
        }

        /// <summary>
        /// Returns true with the default format when there is no second argument, and true with the
        /// literal text when the second argument is a string literal. It returns false for any
        /// other second argument; the out value is then the default, which callers ignore.
        /// </summary>
        private static bool TryGetIsDateLiteralFormat(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, out string format)
        {
            var defaultFormat = "MM/DD/YYYY HH24:MI:SS";
            format = defaultFormat;

            if (call.Args.Count < 2)
            {
                return true;
            }

            if (call.Args[1] is not Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralExpr literal || literal.Value.Kind != Snowflake.SnowConvert.InfExpr.AST.LiteralKind.String)
            {
                return false;
            }

            // Trim strips every leading and trailing single quote, so the text "'YYYY-MM-DD'"
            // becomes YYYY-MM-DD.
            format = literal.Value.Text.Trim('\'');
            return true;
        }

        /// <summary>
        /// Turns a possibly-null expression into the integer 1 when it is not null and 0 otherwise,
        /// giving IS_DATE its numeric result.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlFunctionExpr BuildIffIsNotNull(Miberia.AnsiSql.AST.SqlExpr expr)
        {
            var isNotNull = BuildIsNotNullPredicate(expr);

            var one = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Miberia.AnsiSql.AST.SqlEmit.Instance, "1", Miberia.AnsiSql.AST.LiteralKind.Number));
            var zero = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Miberia.AnsiSql.AST.SqlEmit.Instance, "0", Miberia.AnsiSql.AST.LiteralKind.Number));

            var args = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(new Miberia.AnsiSql.AST.SqlArgumentBase[]
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(isNotNull),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(one),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(zero),
            });

            return Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(
                Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"IFF"), args);
        }

        /// <summary>
        /// The NOT keyword passed here is what makes the predicate IS NOT NULL rather than IS NULL.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr BuildIsNotNullPredicate(Miberia.AnsiSql.AST.SqlExpr expr)
        {
            return Miberia.AnsiSql.AST.SqlEmit.Instance.NullPredicate(expr, Miberia.AnsiSql.AST.SqlEmit.Instance.NullPredicateIsNotNull(Miberia.AnsiSql.AST.SqlEmit.Instance.NotKeyword()));
        }

        /// <summary>
        /// Boolean counterpart of TranslateIsDateWithFormat: the same format handling and the same
        /// issue order, but it returns the bare IS NOT NULL predicate with no 1/0 IFF and no
        /// null-preserving wrap. It accepts only one or two arguments.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateIsDateAsBooleanPredicate(Snowflake.SnowConvert.InfExpr.AST.InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count < 1 || call.Args.Count > 2)
                return null;

            var dateExpr = Translate(call.Args[0], ctx);

            var innerArgs = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgument>
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(dateExpr),
            };

            if (!TryGetIsDateLiteralFormat(call, out var format))
            {
                var formatExpr = Translate(call.Args[1], ctx);
                innerArgs.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(formatExpr));

                var innerNonLiteralFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"TRY_TO_DATE");
                var innerNonLiteralArgs = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(innerArgs.ToArray());
                var innerNonLiteralFn2 = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(innerNonLiteralFn, innerNonLiteralArgs);
                return BuildIsNotNullPredicate(innerNonLiteralFn2);
            }

            var shortYearDate = BuildShortYearDate(dateExpr, format);
            if (shortYearDate is not null)
            {
                return BuildIsNotNullPredicate(shortYearDate);
            }

            var provider = new Snowflake.SnowConvert.EtlToDbt.Utils.InformaticaToDateFormatInformationProvider();
            var hasUnsupported = Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer.HasUnsupportedFormatElements(format, provider);
            var hasRR = RRFormatRegex.IsMatch(format);
            var sfFormat = Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer.TransformFormat(format, provider, false);
            var formatLit = BuildStringLiteralExpr("'" + sfFormat + "'");
            innerArgs.Add(Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(formatLit));

            var innerFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"TRY_TO_DATE");
            var innerArgs2 = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(innerArgs.ToArray());
            var innerFn3 = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(innerFn, innerArgs2);
            var rewritten = BuildIsNotNullPredicate(innerFn3);

            if (hasUnsupported)
            {
                return ctx.AddEwiToExpression(rewritten, Miberia.Snow.Issues.IssueName.ISDATEFormatWithoutDayTranslationIssue, format);
            }

            if (hasRR)
            {
                return ctx.AddEwiToExpression(rewritten, Miberia.Snow.Issues.IssueName.ISDATEYearHalfAwayFromZeroBehaviorDifference);
            }

            if (call.Args.Count == 1)
            {
                return ctx.AddEwiToExpression(rewritten, Miberia.Snow.Issues.IssueName.ISDATEFormatNotSpecifiedWasEnabled);
            }

            return rewritten;
        }

        /// <summary>
        /// Converts a value to an integer type as CAST(ROUND(x) AS type) or CAST(TRUNC(x) AS type).
        /// String-typed operands are handed to EmitTryToNumberCast instead. The optional flag is
        /// read only when the argument count equals maxArgs; it returns null on a bad arity or an
        /// unreadable flag.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlExpr TranslateToIntegerTypeFunction(
            Snowflake.SnowConvert.InfExpr.AST.InfExprCall call,
            TranslationContext ctx,
            int minArgs,
            int maxArgs,
            Miberia.AnsiSql.AST.SqlTypeAlias targetType)
        {
            if (call.Args.Count < minArgs || call.Args.Count > maxArgs)
                return null;

            var arg = Translate(call.Args[0], ctx);
            var isStringTyped = IsStringTypedExpression(call.Args[0], ctx);
            var shouldTruncate = false;
            if (call.Args.Count == maxArgs)
            {
                var flagExpression = call.Args[1];
                if (TryGetIntegerLiteralFlag(flagExpression, out var flagValue))
                {
                    // A literal flag other than 0 or 1 is rejected when the operand might be
                    // boolean.
                    if (flagValue != 0L && flagValue != 1L && MayBeBooleanOperand(call.Args[0], ctx))
                        return null;

                    // A negative flag counts as special only when the target is Integer and the
                    // operand is not string-typed. It then requires a known non-string operand and
                    // forces rounding. Example: flag -1 gives isNegative true and therefore ROUND.
                    // Flag -1 with a non-Integer target gives isNegative false and therefore
                    // TRUNC.
                    var isNegative = flagValue < 0L && targetType == Miberia.AnsiSql.AST.SqlTypeAlias.Integer && !isStringTyped;
                    if (isNegative && !IsKnownNonStringOperand(call.Args[0], ctx))
                        return null;

                    // Flag 0 rounds and flag 1 truncates; when no flag is given, shouldTruncate
                    // stays false and the value is rounded.
                    shouldTruncate = flagValue != 0L && !isNegative;
                }
                else if (flagExpression is Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess flagIdReference
                         && TryGetBooleanFlagValue(flagIdReference.Id.Text, ctx, out var flagValueRef))
                {
                    // A flag given as an identifier is resolved to a boolean through
                    // TryGetBooleanFlagValue. If it cannot be resolved, the method falls to the
                    // null return.
                    shouldTruncate = flagValueRef;
                }
                else
                {
                    return null;
                }
            }

            var dataType = Miberia.AnsiSql.AST.SqlEmit.Instance.SimpleDataType(
                Miberia.AnsiSql.AST.SqlEmit.Instance.TypeAliasKeyword(targetType));

            if (isStringTyped)
                return EmitTryToNumberCast(arg, dataType, shouldTruncate);

            var roundFn = Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)(shouldTruncate ? "TRUNC" : "ROUND"));
            var roundArgs = Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(new Miberia.AnsiSql.AST.SqlArgument[]
            {
                Miberia.AnsiSql.AST.SqlEmit.Instance.Argument(arg),
            });

            var roundFn2 = Miberia.AnsiSql.AST.SqlEmit.Instance.FunctionExpr(roundFn, roundArgs);
            var castExpr = Miberia.AnsiSql.AST.SqlEmit.Instance.ExplicitCast(roundFn2, dataType);

            // Only the rounding path carries the issue marker. An explicit truncating flag returns
            // the plain cast.
            if (!shouldTruncate)
            {
                return ctx.AddEwiToExpression(castExpr, Miberia.Snow.Issues.IssueName.UNSPECIFIEDRADIXWASENABLED);
            }

            return castExpr;
        }
    }
}
