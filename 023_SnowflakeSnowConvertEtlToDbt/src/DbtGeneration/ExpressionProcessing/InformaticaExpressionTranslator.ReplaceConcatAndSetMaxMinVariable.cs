using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.InfExpr.AST;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;
using SqlLiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
    {
        /// <summary>
        /// Translates Informatica formula expressions into ANSI SQL expressions
        /// </summary>
        public partial class InformaticaExpressionTranslator
        {
            /// <summary>
            /// Translates REPLACECHR to ANSI SQL using REPLACE, REGEXP_REPLACE or TRANSLATE
            /// Signature: REPLACECHR(CaseFlag, InputString, OldCharSet, NewChar | EmptyString)
            /// </summary>
            private SqlExpr TranslateReplaceChrFunction(InfExprCall call, TranslationContext ctx)
            {
                if (call.Args.Count < 4)
                {
                    return null;
                }

                var caseFlagArg = call.Args[0];
                var inputArg = call.Args[1];
                var oldCharsArg = call.Args[2];
                var newArg = call.Args[3];

                // A literal CaseFlag other than 0 means case-sensitive matching, 0 means
                // case-insensitive; a non-literal CaseFlag is unknown at translation time.
                bool? caseSensitive = caseFlagArg is InfExprLiteralExpr caseFlagLit
                    ? caseFlagLit.Value.Text != "0"
                    : null;

                var inputExpr = Translate(inputArg, ctx);

                // String literal oldChars: build REPLACE for a single char, otherwise
                // REGEXP_REPLACE with a character class of the distinct chars.
                if (oldCharsArg is InfExprLiteralExpr oldCharsLit
                    && oldCharsLit.Value.Kind == InfLiteralKind.String)
                {
                    // The literal text still carries its surrounding single quotes, so they are
                    // trimmed off before the characters are collected.
                    var oldCharsRaw = oldCharsLit.Value.Text.Trim('\'');
                    var distinctChars = new List<char>();
                    var seen = new HashSet<char>();
                    foreach (var ch in oldCharsRaw)
                    {
                        // HashSet.Add returns false for a repeat, so duplicates are dropped and
                        // first-seen order is kept. For example, "aab" gives the list a, b.
                        if (seen.Add(ch))
                        {
                            distinctChars.Add(ch);
                        }
                    }

                    // This check covers a literal such as '' that leaves no characters once the
                    // quotes are trimmed.
                    if (distinctChars.Count == 0)
                    {
                        // Empty oldChars - nothing to replace, return the input unchanged.
                        return inputExpr;
                    }

                    SqlExpr replaceExpr;
                    // A null caseSensitive (a non-literal CaseFlag) also takes the REPLACE path.
                    // Only a known case-insensitive flag forces the regex form, because REPLACE
                    // cannot ignore case.
                    if (distinctChars.Count == 1 && caseSensitive != false)
                    {
                        // Single distinct oldChar and not known to be case-insensitive:
                        // plain SQL REPLACE(input, oldChar, newExpr).
                        var quotedSingle = BuildStringLiteralExpr($"'{distinctChars[0].ToString().Replace(@"\", @"\\")}'");
                        var replaceOneArgs = SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                        {
                            SqlEmit.Instance.Argument(inputExpr),
                            SqlEmit.Instance.Argument(quotedSingle),
                            SqlEmit.Instance.Argument(TranslateOrEmptyIfNull(newArg, ctx)),
                        });
                        replaceExpr = SqlEmit.Instance.FunctionExpr(
                            SqlEmit.Instance.SingleNameExpr((SqlIdent)"REPLACE"),
                            replaceOneArgs
                        );
                    }
                    else
                    {
                        // REGEXP_REPLACE over a [...] class of the distinct chars, with the
                        // class-significant chars escaped. When the CaseFlag is the literal 0
                        // (case-insensitive) the call adds position 1, occurrence 0 and the 'i'
                        // parameter; otherwise the default case-sensitive matching is used.
                        var classContent = new StringBuilder();
                        foreach (var ch in distinctChars)
                        {
                            classContent.Append(EscapeForRegexCharClass(ch));
                        }

                        // Each class character is escaped first, then every backslash is doubled for
                        // the string literal. For example, the chars ], a and - become '[\\]a\\-]'.
                        var quotedClass = BuildStringLiteralExpr($"'[{classContent.ToString().Replace(@"\", @"\\")}]'");

                        SqlArgumentList regexpReplaceArgs;
                        if (caseSensitive == false)
                        {
                            // REGEXP_REPLACE takes its arguments by position, so the 'i' parameter
                            // can only be given after a start position of 1 and an occurrence of
                            // 0, which replaces every match.
                            var one = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("1", SqlLiteralKind.Integer));
                            var zero = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("0", SqlLiteralKind.Integer));
                            var iFlag = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("'i'", SqlLiteralKind.String));
                            regexpReplaceArgs = SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                            {
                                SqlEmit.Instance.Argument(inputExpr),
                                SqlEmit.Instance.Argument(quotedClass),
                                SqlEmit.Instance.Argument(TranslateOrEmptyIfNull(newArg, ctx)),
                                SqlEmit.Instance.Argument(one),
                                SqlEmit.Instance.Argument(zero),
                                SqlEmit.Instance.Argument(iFlag),
                            });
                        }
                        else
                        {
                            // With no parameters given, matching is case-sensitive. That matches a
                            // non-zero literal flag, and is only approximate for a non-literal
                            // flag.
                            regexpReplaceArgs = SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                            {
                                SqlEmit.Instance.Argument(inputExpr),
                                SqlEmit.Instance.Argument(quotedClass),
                                SqlEmit.Instance.Argument(TranslateOrEmptyIfNull(newArg, ctx)),
                            });
                        }

                        replaceExpr = SqlEmit.Instance.FunctionExpr(
                            SqlEmit.Instance.SingleNameExpr((SqlIdent)"REGEXP_REPLACE"),
                            regexpReplaceArgs
                        );
                    }

                    // The result is exact when the CaseFlag is a literal (the matching mode is
                    // known) or when none of the oldChars has a case variant. Otherwise the
                    // case handling may differ and an EWI is attached.
                    if (caseSensitive.HasValue || IsAllCaseless(distinctChars))
                    {
                        return replaceExpr;
                    }
                    return ctx.AddEwiToExpression(replaceExpr, IssueName.REPLACECHROldCharSetRequiresPerCharLoop);
                }
                else
                {
                    // oldChars is not a string literal here, so its characters are unknown at
                    // translation time. TRANSLATE applies the whole set in one call instead of a
                    // character class.
                    var oldCharsExpr = Translate(oldCharsArg, ctx);

                    var translateExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)"TRANSLATE");
                    var translateFuncArgs = SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                    {
                        SqlEmit.Instance.Argument(inputExpr),
                        SqlEmit.Instance.Argument(oldCharsExpr),
                        SqlEmit.Instance.Argument(TranslateOrEmptyIfNull(newArg, ctx)),
                    });

                    var translateResult = SqlEmit.Instance.FunctionExpr(translateExpr, translateFuncArgs);

                    // TRANSLATE is case-sensitive, so it is exact when the CaseFlag is a non-zero
                    // literal, or when oldChars is statically known and contains no char with a
                    // case variant.
                    if (caseSensitive == true
                        || TryGetStaticStringValue(oldCharsArg, out var oldCharsValue) && IsAllCaseless(oldCharsValue))
                    {
                        // This path is exact for a non-zero literal flag, or when oldChars
                        // resolves statically (including || and chr(N) parts) to caseless
                        // characters only.
                        return translateResult;
                    }
                    return ctx.AddEwiToExpression(translateResult, IssueName.REPLACECHROldCharSetRequiresPerCharLoop);
                }
            }

            /// <summary>
            /// Escape a single character for inclusion inside a regex character class ([...]).
            /// The closing bracket, backslash, and the class-specific operators ^ and - get a
            /// backslash. Other chars are passed through unchanged.
            /// </summary>
            private static string EscapeForRegexCharClass(char c) => c switch
            {
                ']' => @"\]",
                '\\' => @"\\",
                '^' => @"\^",
                '-' => @"\-",
                _ => c.ToString(),
            };

            /// <summary>
            /// Returns true when the char has no upper/lower case distinction, i.e. its invariant
            /// upper-case form equals its invariant lower-case form - typical for digits, symbols,
            /// and punctuation.
            /// </summary>
            private static bool IsCaselessChar(char c) =>
                char.ToUpperInvariant(c) == char.ToLowerInvariant(c);

            /// <summary>
            /// Returns true when every char in the given sequence is caseless. Case-sensitive and
            /// case-insensitive matching give the same result for such chars.
            /// </summary>
            private static bool IsAllCaseless(IEnumerable<char> value)
            {
                // An empty sequence has no cased character, so it counts as caseless and the
                // method returns true.
                foreach (var c in value)
                {
                    if (!IsCaselessChar(c))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Attempts to resolve a statically-known string value for an Informatica expression:
            /// a string literal, a || concatenation of resolvable parts, or a chr(N) call.
            /// Any other expression returns false with an empty value.
            /// </summary>
            private static bool TryGetStaticStringValue(InfExprExpression expr, out string value)
            {
                if (expr is InfExprLiteralExpr literal && literal.Value.Kind == InfLiteralKind.String)
                {
                    // The string literal text includes its quotes, so 'ab' yields ab.
                    value = literal.Value.Text.Trim('\'');
                    return true;
                }

                if (expr is InfExprConcatPipe concat)
                {
                    // Both sides must resolve. For example, 'a' || chr(66) yields "aB", but if
                    // either side is a field reference the whole concatenation is unresolved.
                    if (TryGetStaticStringValue(concat.Left, out var leftValue)
                        && TryGetStaticStringValue(concat.Right, out var rightValue))
                    {
                        value = leftValue + rightValue;
                        return true;
                    }
                }

                if (expr is InfExprCall chrCall && TryGetCharFromCodepointCall(chrCall, out var ch))
                {
                    value = ch.ToString();
                    return true;
                }

                // The empty value carries no meaning here. Callers must check the return value
                // before using it.
                value = string.Empty;
                return false;
            }

            /// <summary>
            /// Resolves a single-argument chr(N) call (case-insensitive) to its BMP char when N is a
            /// statically-known integer literal in 0..65535 and the value isn't a UTF-16 surrogate.
            /// Otherwise returns false with ch set to '\0'.
            /// </summary>
            private static bool TryGetCharFromCodepointCall(InfExprCall call, out char ch)
            {
                // ch is set first so that every false return leaves it at '\0'.
                ch = '\0';

                if (call.Args.Count != 1
                    || !string.Equals(call.FunctionName.Text, "chr", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                // A chr(N) call is accepted only when N is an Int literal that parses with the
                // invariant culture. For example, chr(65) resolves to 'A'. Values such as -1 or
                // 70000, and anything in the surrogate range 0xD800 to 0xDFFF, are rejected
                // because one char cannot hold them as a complete character.
                if (!(call.Args[0] is InfExprLiteralExpr codepointLit)
                    || codepointLit.Value.Kind != InfLiteralKind.Number
                    || !int.TryParse(codepointLit.Value.Text,
                        NumberStyles.Integer,
                        CultureInfo.InvariantCulture,
                        out var codepoint)
                    || codepoint < 0
                    || codepoint > 0xFFFF
                    || char.IsSurrogate((char)codepoint))
                {
                    return false;
                }

                ch = (char)codepoint;
                return true;
            }

            /// <summary>
            /// Returns false for an empty range. Otherwise every arg in
            /// [startInclusive, endExclusive) must be a statically-resolvable caseless string.
            /// </summary>
            private static bool AllOperandsStaticAndCaseless(
                InfExprCall call,
                int startInclusive,
                int endExclusive)
            {
                // For an empty range this returns false, not true, so the absence of operands is
                // never taken as proof of caselessness.
                if (endExclusive <= startInclusive)
                {
                    return false;
                }

                for (var i = startInclusive; i < endExclusive; i++)
                {
                    // The first operand that cannot be resolved, or that has a cased character,
                    // stops the loop with false.
                    if (!TryGetStaticStringValue(call.Args[i], out var value) || !IsAllCaseless(value))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Translates REPLACESTR to ANSI SQL using nested REPLACE function calls
            /// Signature: REPLACESTR(CaseFlag, InputString, OldString1, [OldString2, ... OldStringN,] NewString)
            /// </summary>
            private SqlExpr TranslateReplaceStrFunction(InfExprCall call, TranslationContext ctx)
            {
                // Fewer than four arguments leaves no room for at least one old string plus the
                // new string, so no translation is produced.
                if (call.Args.Count < 4)
                {
                    return null;
                }

                var caseFlagArg = call.Args[0];
                var inputArg = call.Args[1];
                // The last argument is always the new string. Every argument from index 2 up to
                // the one before it is an old string.
                var lastArg = call.Args[call.Args.Count - 1];
                var newStrArg = lastArg;

                var inputExpr = Translate(inputArg, ctx);

                SqlExpr result = inputExpr;
                // The REPLACE calls are nested in argument order, so each later old string is
                // searched in the output of the earlier replacements. For example, REPLACESTR(1,
                // s, 'a', 'b', 'x') becomes REPLACE(REPLACE(s, 'a', 'x'), 'b', 'x').
                for (var i = 2; i < call.Args.Count - 1; i++)
                {
                    var replaceExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)"REPLACE");
                    var oldStrExpr = Translate(call.Args[i], ctx);
                    // The new string is translated again on each pass, which gives every REPLACE
                    // call its own expression node.
                    var newStrExpr = TranslateOrEmptyIfNull(newStrArg, ctx);
                    var replaceFuncArgs = SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                    {
                        SqlEmit.Instance.Argument(result),
                        SqlEmit.Instance.Argument(oldStrExpr),
                        SqlEmit.Instance.Argument(newStrExpr),
                    });

                    result = SqlEmit.Instance.FunctionExpr(replaceExpr, replaceFuncArgs);
                }

                // REPLACE is case-sensitive, so the result is exact when the CaseFlag statically
                // resolves to case-sensitive, or when every old string is statically known and
                // caseless. Otherwise an EWI is attached.
                if (IsStaticallyCaseSensitiveCaseFlag(caseFlagArg, ctx)
                    || AllOperandsStaticAndCaseless(call, 2, call.Args.Count - 1))
                {
                    return result;
                }
                return ctx.AddEwiToExpression(result, IssueName.REPLACECHROldCharSetRequiresPerCharLoop);
            }

            /// <summary>
            /// Returns true when the CaseFlag argument (ignoring parentheses) statically resolves to
            /// case-sensitive: an integer literal other than 0, or a flag identifier whose boolean value
            /// is known to be true. Any other expression is treated as not case-sensitive.
            /// </summary>
            private static bool IsStaticallyCaseSensitiveCaseFlag(
                InfExprExpression caseFlagArg,
                TranslationContext ctx)
            {
                var stripped = caseFlagArg;
                // Any number of parentheses is removed, so ((1)) is read as 1.
                while (stripped is InfExprNestedExpr nested)
                {
                    stripped = nested.Expr;
                }

                // The literal's text only has to parse as an integer, whatever its kind. For
                // example, 2 reads as case-sensitive and 0 does not.
                if (stripped is InfExprLiteralExpr literal
                    && int.TryParse(literal.Value.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var asInt))
                {
                    return asInt != 0;
                }

                // A flag identifier counts only when its boolean value can be resolved. An
                // unresolved identifier falls through to false.
                if (stripped is InfExprIdAccess idAccess
                    && TryGetBooleanFlagValue(idAccess.Id.Text, ctx, out var resolved))
                {
                    return resolved;
                }

                // Returning false here does not prove case-insensitivity. It only means the flag
                // could not be shown to be case-sensitive, which leads the caller to attach an
                // EWI.
                return false;
            }

            /// <summary>
            /// Wraps a SQL expression for safe concatenation using ANSI SQL functions
            /// </summary>
            private static SqlExpr WrapForConcatNullSafety(SqlExpr expr)
            {
                // A NULL literal becomes '' directly, so a constant NULL adds nothing to the
                // concatenation.
                if (expr is SqlLiteralExpr sqlLit && sqlLit.Literal?.Kind == SqlLiteralKind.Null)
                {
                    return BuildStringLiteralExpr("''");
                }
                // Any other literal is passed through unchanged, without the TO_VARCHAR and IFNULL
                // wrapping.
                if (expr is SqlLiteralExpr)
                {
                    return expr;
                }
                var varcharCast = SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr((SqlIdent)"TO_VARCHAR"),
                    SqlEmit.Instance.ArgumentList(new SqlArgumentBase[] { SqlEmit.Instance.Argument(expr) })
                );
                // A non-literal operand becomes IFNULL(TO_VARCHAR(x), ''), so a NULL operand adds
                // an empty string instead of making the whole CONCAT NULL.
                return SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr((SqlIdent)"IFNULL"),
                    SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                    {
                        SqlEmit.Instance.Argument(varcharCast),
                        SqlEmit.Instance.Argument(BuildStringLiteralExpr("''")),
                    })
                );
            }

            /// <summary>
            /// Translates the two-argument CONCAT function to ANSI SQL CONCAT. Each argument is made
            /// null-safe as IFNULL(TO_VARCHAR(arg), '') and the result is wrapped in a guard for the
            /// case where every argument is NULL.
            /// </summary>
            private SqlExpr TranslateConcatFunction(InfExprCall call, TranslationContext ctx)
            {
                // Only the two-argument form is handled. Any other count gets no translation from
                // this method.
                if (call.Args.Count != 2)
                {
                    return null;
                }

                // The unwrapped leaves are kept in their own list because the all-NULL guard needs
                // the expressions before their NULLs are replaced by ''.
                var rawLeaves = call.Args
                    .Select(arg => TranslateConcatLeafRaw(arg, ctx))
                    .ToList();

                SqlArgumentBase[] concatArgs = rawLeaves
                    .Select(raw => SqlEmit.Instance.Argument(WrapForConcatNullSafety(raw)))
                    .ToArray();

                var concatExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)"CONCAT");
                var concatFuncArgs = SqlEmit.Instance.ArgumentList(concatArgs);

                var concatResult = SqlEmit.Instance.FunctionExpr(concatExpr, concatFuncArgs);

                // Without the guard, two NULL arguments would produce '' rather than NULL, because
                // of the per-argument IFNULL.
                return BuildAllNullGuard(call.Args, rawLeaves, concatResult, ctx);
            }

            /// <summary>
            /// Translates a regex pattern literal arg so backslashes survive the Snowflake REGEXP_*
            /// parser. Snowflake's REGEXP_* lexer treats `\` as escape in the pattern literal, so a
            /// raw `'.\d'` reaches the regex engine as `.d`. The generator doubles every backslash
            /// inside the literal so the engine sees the intended char class; field references and
            /// expressions are translated unchanged.
            /// </summary>
            private SqlExpr TranslateRegexStringLiteralArg(InfExprExpression arg, TranslationContext ctx)
            {
                if (arg is InfExprLiteralExpr path && path.Value.Kind == InfLiteralKind.String)
                {
                    // Every backslash in the literal is doubled. For example, '.\d' is emitted as
                    // '.\\d', so the regex engine receives .\d.
                    return BuildStringLiteralExpr(path.Value.Text.Replace(@"\", @"\\"));
                }
                return Translate(arg, ctx);
            }

            /// <summary>
            /// Translates SETMAXVARIABLE to the GREATEST_IGNORE_NULLS function
            /// </summary>
            private SqlExpr TranslateSetMaxVariableFunction(InfExprCall call, TranslationContext ctx)
            {
                // Both SETMAXVARIABLE and SETMINVARIABLE go through the same helper, which
                // receives only the SQL function name to emit.
                return TranslateSetVariableFunction(call, ctx, "GREATEST_IGNORE_NULLS");
            }

            /// <summary>
            /// Translates SETMINVARIABLE to the LEAST_IGNORE_NULLS function
            /// </summary>
            private SqlExpr TranslateSetMinVariableFunction(InfExprCall call, TranslationContext ctx)
            {
                return TranslateSetVariableFunction(call, ctx, "LEAST_IGNORE_NULLS");
            }
        }
    }
