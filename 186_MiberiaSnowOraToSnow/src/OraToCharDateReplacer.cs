/*
 * Translates an Oracle TO_CHAR call on a DATE or TIMESTAMP value into Snowflake SQL during
 * Oracle-to-Snowflake conversion. IsApplicable admits only calls whose first argument resolves to
 * a date or timestamp and that have two arguments, or three with an ignorable NLS parameter.
 * NewNode then drops that third argument and dispatches on the literal format string. Fill-mode
 * name and number formats, a few special elements, UDF-backed formats, rejected formats,
 * pass-through formats and fully tokenizable formats each take their own path, and anything else
 * is returned with a warning decoration. The static sets and helpers hold no mutable state, so the
 * order of checks in NewNode alone decides which path wins.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Functions.To_Char;
using Miberia.Ora.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Registers the delegate under the "Ora-&gt;Snow" export contract as an
    /// IExtensibleAstDelegate, so MEF composition can find it.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToCharDateReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Serves both as the SelectionKey and as the name IsApplicable compares,
        /// case-insensitively, with the call's base name.
        /// </summary>
        private const string ToChar = "TO_CHAR";
        private const string ToCharUdf = "TO_CHAR_UDF";
        private const string FullDayNameUdf = "FULL_DAY_NAME_UDF";
        private const string YearNameUdf = "YEAR_NAME_UDF";
        /// <summary>
        /// Argument counts accepted by HasTranslatableArgumentCount: value plus format, or value,
        /// format and an NLS parameter that NewNode later drops.
        /// </summary>
        private const int ValueAndFormatCount = 2;
        private const int ValueAndFormatAndNlsParamCount = 3;

        /// <summary>
        /// Single instance shared by every FormatTransformer call and by ApplyNameCase when it
        /// looks up the case category of an element.
        /// </summary>
        private static readonly OraToCharDateFormatInformation DateFormatInformation = new OraToCharDateFormatInformation();

        /// <summary>
        /// Whole formats, matched case-insensitively after RR normalization, that are forwarded to
        /// TO_CHAR_UDF with the call's arguments. The entire format must equal an entry, so "D"
        /// matches but "D-MM" does not.
        /// </summary>
        private static readonly HashSet<string> HandledByUdf = new(StringComparer.OrdinalIgnoreCase)
        {
            "AD", "BC", "A.D.", "B.C.",
            "SCC", "D", "DL", "DS", "I", "IY", "IYY", "IYYY", "J", "SS", "SSSS", "TS", "W", "Y", "Y,YYY", "SYEAR"
        };

        /// <summary>
        /// Whole formats that are left as written but decorated with a complex-statement EWI and
        /// marked Pending. They are checked after HandledByUdf.
        /// </summary>
        private static readonly HashSet<string> UnsupportedFormats = new(StringComparer.OrdinalIgnoreCase)
        {
            "a.m.", "ff", "fm", "fx", "hh", "p.m.", "tzd", "tzr", "syyyy"
        };

        /// <summary>
        /// Whole formats kept as a native TO_CHAR call: the node is returned unchanged, or with its
        /// format literal replaced when normalization rewrote RR elements.
        /// </summary>
        private static readonly HashSet<string> SupportedFormats = new(StringComparer.OrdinalIgnoreCase)
        {
            "dd", "mm", "mm/dd,yyyy", "yy", "yyyy",
            "YYYYMMDDHH24MISS", "hh12", "hh24", "mi"
        };

        /// <summary>
        /// Elements recognized by IsFullyMappableFormat, tried in array order with the first match
        /// winning. Longer forms must stay ahead of their prefixes: "HH24" before "HH", "YYYY"
        /// before "YYY" and "YY", "FF1" to "FF9" before "FF", and "MONTH" before "MON". If "HH"
        /// came first, "HH24" would split into "HH" plus an unmatched "24" and the format would be
        /// rejected.
        /// </summary>
        private static readonly string[] MappableElements =
        {
            "HH24", "HH12", "YYYY", "YYY", "FF1", "FF2", "FF3", "FF4", "FF5", "FF6", "FF7", "FF8", "FF9",
            "MONTH", "DDD", "DAY", "MON", "IW", "WW", "CC", "YY", "MM", "DD", "DY",
            "HH", "MI", "SS", "FF", "AM", "PM", "RM", "Q"
        };

        /// <summary>
        /// Characters skipped between elements while tokenizing; they stay in the format that is
        /// passed on to FormatTransformer.
        /// </summary>
        private static readonly HashSet<char> FormatSeparators = new() { ' ', '-', '/', ':', '.', ',', '_' };

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => ToChar;

        /// <summary>
        /// A call with one argument, or with three whose third is not an ignorable NLS parameter,
        /// or whose value is not a DATE or TIMESTAMP, is not rewritten here. A name that is not a
        /// SqlExprName also fails.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return node.Name is SqlExprName nameExpr &&
                   nameExpr.GetName(NameFormat.BaseName).Equals(ToChar, StringComparison.OrdinalIgnoreCase) &&
                   HasTranslatableArgumentCount(node) &&
                   IsTypeDateOrTimeStamp(node.ArgumentList.Arguments.First!, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The NLS argument is dropped first so that the format is both the last argument and
            // index 1, which is the slot ReplaceFormatLiteral overwrites.
            if (node.ArgumentList.Arguments.Count == 3)
            {
                node = DropNlsParameterArgument(node, ctx);
            }

            // Only a string or national-string literal can be analyzed. A column or any other
            // expression used as the format leaves the call as is, with a warning.
            if (FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.Last!) is not SqlLiteralExpr formatArg ||
                formatArg.Literal.Kind is not (LiteralKind.String or LiteralKind.NlString))
            {
                return AddWarningCommentary(node, ctx);
            }

            // Trim strips every leading and trailing single quote from the literal text.
            var format = formatArg.Literal.Text.Trim('\'');

            // Fill-mode forms are tested on the format before RR normalization, as written,
            // because ApplyNameCase reads the letter case of the remainder.
            if (TryReplaceFillModeName(node, format, ctx, out var fillModeReplacement))
            {
                return fillModeReplacement;
            }

            // Kept so the SupportedFormats branch can tell whether normalization changed anything.
            var sourceFormat = format;
            format = NormalizeFormat(format, out var containsFillMode);
            // Any FM still present here, such as in "FMDD-MM", is not one of the single-element
            // fill-mode cases handled above, so the call is left untranslated.
            if (containsFillMode)
            {
                return AddWarningCommentary(node, ctx);
            }

            if (format.Equals("YEAR", StringComparison.OrdinalIgnoreCase))
            {
                // Passing true for resultIsUppercase marks YEAR_NAME_UDF's result as uppercase. An
                // uppercase element therefore needs no wrapper, while a first-letter element gets
                // INITCAP.
                return ApplyNameCase(InvokeSingleArgumentUdf(node, YearNameUdf, ctx), format, true);
            }

            if (format.Equals("DDTH", StringComparison.OrdinalIgnoreCase))
            {
                // Only the case of the first two characters picks the literal: "DDTH" or "DDth"
                // gives "DDTH", while "ddth" or "Ddth" gives "DDth".
                var normalizedFormat = format.StartsWith("DD", StringComparison.Ordinal)
                    ? "DDTH"
                    : "DDth";
                var normalized = ReplaceFormatLiteral(node, normalizedFormat, ctx);
                return ctx.UdfManager.GetUdfInvocation(ToCharUdf, normalized.ArgumentList, ctx);
            }

            // If the first argument yields no expression, this branch is skipped and the later
            // whole-format checks decide.
            if (format.Equals("SSSSS", StringComparison.OrdinalIgnoreCase) && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First!) is { } ssssValue)
            {
                return FormatTransformer.TransformFormat(format, ssssValue, DateFormatInformation, ctx);
            }

            // Order matters: UDF-backed formats win over the unsupported and supported sets, and
            // all three are whole-format matches tried before the element-by-element check.
            if (HandledByUdf.Contains(format))
            {
                return ctx.UdfManager.GetUdfInvocation(ToCharUdf, node.ArgumentList, ctx);
            }

            if (UnsupportedFormats.Contains(format))
            {
                return AddUnsupportedComentary(node, format, ctx);
            }

            if (SupportedFormats.Contains(format))
            {
                // NormalizeFormat changes only RR and RRRR elements, so an ordinal match means
                // none were present and the node is returned untouched. By contrast, "rrrr"
                // normalizes to "YYYY", matches the set, and becomes the new literal.
                if (format.Equals(sourceFormat, StringComparison.Ordinal))
                {
                    return node;
                }

                return ReplaceFormatLiteral(node, format, ctx);
            }

            // Reached only by formats not matched whole above. For example, "DD-MON-YYYY HH24:MI"
            // tokenizes into DD, MON, YYYY, HH24 and MI with separators, and is rewritten by
            // FormatTransformer.
            if (IsFullyMappableFormat(format) && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First!) is { } valueArg)
            {
                // Spaces are separators of the format (kept, as Oracle prints them); the elements are upper-cased as before.
                return FormatTransformer.TransformFormat(format.ToUpperInvariant(), valueArg, DateFormatInformation, ctx, removeWhiteSpaces: false);
            }

            // Fallback for any other format, such as one with an unknown element, an unclosed
            // double quote or only separators.
            return AddWarningCommentary(node, ctx);
        }

        /// <summary>
        /// Rewrites RR and RRRR elements to YY and YYYY outside double-quoted text, and reports
        /// whether an FM followed by a letter occurs there. For example, "DD-MON-RR" becomes
        /// "DD-MON-YY". The char array is allocated only on the first rewrite, so an unchanged
        /// format comes back as the same string instance.
        /// </summary>
        private static string NormalizeFormat(string format, out bool containsFillMode)
        {
            char[]? chars = null;
            var inQuotedLiteral = false;
            containsFillMode = false;

            for (var i = 0; i < format.Length; i++)
            {
                if (format[i] == '"')
                {
                    // Each double quote toggles literal mode, and the quote itself is never
                    // rewritten.
                    inQuotedLiteral = !inQuotedLiteral;
                    continue;
                }

                if (inQuotedLiteral)
                {
                    continue;
                }

                // Detection does not stop the scan, so RR elements after FM are still rewritten.
                if (IsFillModeAt(format, i))
                {
                    containsFillMode = true;
                }

                var roundedYearLength = GetRoundedYearLengthAt(format, i);
                if (roundedYearLength == 0)
                {
                    continue;
                }

                // Replacements are always uppercase Y, whatever the case of the R letters.
                chars ??= format.ToCharArray();
                for (var j = 0; j < roundedYearLength; j++)
                {
                    chars[i + j] = 'Y';
                }

                // Skips the rest of the rewritten element; the loop increment then moves past its
                // last character.
                i += roundedYearLength - 1;
            }

            return chars is null ? format : new string(chars);
        }

        /// <summary>
        /// Returns how many characters of an RR-family element start at index, or 0. Runs that are
        /// not exactly RR or RRRR are left alone. In "RRR", position 0 is followed by a third R and
        /// positions 1 and 2 are preceded by R, so nothing is rewritten; the same holds for five or
        /// more R letters.
        /// </summary>
        private static int GetRoundedYearLengthAt(string format, int index)
        {
            if (index > 0 && char.ToUpperInvariant(format[index - 1]) == 'R')
            {
                return 0;
            }

            if (IsElementAt(format, index, "RRRR") &&
                (index + 4 == format.Length || char.ToUpperInvariant(format[index + 4]) != 'R'))
            {
                return 4;
            }

            if (IsElementAt(format, index, "RR") &&
                (index + 2 == format.Length || char.ToUpperInvariant(format[index + 2]) != 'R'))
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// FM counts only when a letter follows it, so a trailing "FM", or "FM" before a digit or
        /// separator, is not fill mode. A format that is exactly "fm" therefore reaches the
        /// UnsupportedFormats check.
        /// </summary>
        private static bool IsFillModeAt(string format, int index)
        {
            if (!IsElementAt(format, index, "FM") || index + 2 >= format.Length)
            {
                return false;
            }

            var next = char.ToUpperInvariant(format[index + 2]);
            return next is >= 'A' and <= 'Z';
        }

        /// <summary>
        /// Handles a format made of FM plus exactly one element, keyed on the remainder compared
        /// case-insensitively. On false, replacement is the unchanged node and NewNode carries on.
        /// DAY and YEAR go to name UDFs, MONTH and MON become the literals "MMMM" and "MON", and
        /// numeric elements become integer date-part extractions.
        /// </summary>
        private static bool TryReplaceFillModeName(SqlFunctionExpr node, string format, OraToSnowContext ctx, out SqlExpr replacement)
        {
            replacement = node;

            if (!format.StartsWith("FM", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var remainder = format.Substring(2);
            switch (remainder.ToUpperInvariant())
            {
                case "DAY":
                    replacement = ApplyNameCase(InvokeSingleArgumentUdf(node, FullDayNameUdf, ctx), remainder, false);
                    return true;

                case "DY":
                    // Returning false here lets NormalizeFormat flag the FM, and NewNode then
                    // emits a warning.
                    if (FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First!) is not { } dayAbbreviationValue)
                    {
                        return false;
                    }

                    replacement = FormatTransformer.TransformFormat(remainder, dayAbbreviationValue, DateFormatInformation, ctx);
                    return true;

                case "MONTH":
                    // The case helper gets the remainder as written, so "FMMonth" and "FMMONTH"
                    // can produce different wrappers.
                    replacement = ApplyNameCase(ReplaceFormatLiteral(node, "MMMM", ctx), remainder, false);
                    return true;

                case "MON":
                    replacement = ApplyNameCase(ReplaceFormatLiteral(node, "MON", ctx), remainder, false);
                    return true;

                case "YEAR":
                    replacement = ApplyNameCase(InvokeSingleArgumentUdf(node, YearNameUdf, ctx), remainder, true);
                    return true;

                case "MM":
                    return TryReplaceFillModeNumber(node, "MONTH", false, out replacement);

                case "DD":
                    return TryReplaceFillModeNumber(node, "DAY", false, out replacement);

                case "HH24":
                    return TryReplaceFillModeNumber(node, "HOUR", true, out replacement);

                case "MI":
                    return TryReplaceFillModeNumber(node, "MINUTE", true, out replacement);

                case "SS":
                    return TryReplaceFillModeNumber(node, "SECOND", true, out replacement);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds an integer cast of a date-part call; for example, FMMI becomes
        /// MINUTE(TO_TIMESTAMP_NTZ(value)) cast to INTEGER. The integer result has no zero padding,
        /// which matches FM's suppression of leading zeros.
        /// </summary>
        private static bool TryReplaceFillModeNumber(SqlFunctionExpr node, string datePartFunction, bool isTimeField, out SqlExpr replacement)
        {
            replacement = node;
            if (FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First!) is not { } value)
            {
                return false;
            }

            // Time parts are taken from a TO_TIMESTAMP_NTZ conversion of the value, while date
            // parts use the value directly.
            if (isTimeField)
            {
                value = Sql.FunctionExpr(
                    Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
                    Sql.ArgumentList(
                        Sql.Argument(value)));
            }

            var part = Sql.FunctionExpr(
                Sql.SingleNameExpr(datePartFunction),
                Sql.ArgumentList(
                    Sql.Argument(value)));
            replacement = Sql.ExplicitCast(
                part,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer)));

            return true;
        }

        /// <summary>
        /// resultIsUppercase states whether expression already returns uppercase text. The case
        /// category comes from DateFormatInformation for the element as written. An uppercase
        /// category adds UPPER unless the result is already uppercase. A first-letter category adds
        /// INITCAP only when the result is uppercase. Lowercase always adds LOWER, and any other
        /// category falls back to INITCAP.
        /// </summary>
        private static SqlExpr ApplyNameCase(SqlExpr expression, string formatElement, bool resultIsUppercase)
        {
            switch (DateFormatInformation.GetCaseSensitiveFormatElementResultCase(formatElement))
            {
                case "uppercase":
                    return resultIsUppercase ? expression : WrapWithCaseFunction(expression, "UPPER");

                case "firstOnly":
                    return resultIsUppercase ? WrapWithCaseFunction(expression, "INITCAP") : expression;

                case "lowercase":
                    return WrapWithCaseFunction(expression, "LOWER");

                default:
                    return WrapWithCaseFunction(expression, "INITCAP");
            }
        }

        private static SqlExpr WrapWithCaseFunction(SqlExpr expression, string functionName)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(
                    Sql.Argument(expression)));
        }

        /// <summary>
        /// One argument, or four or more, is never translatable. The three-argument case depends on
        /// OraNlsParameterUtils judging the NLS value ignorable.
        /// </summary>
        private static bool HasTranslatableArgumentCount(SqlFunctionExpr node)
        {
            var argumentCount = node.ArgumentList.Arguments.Count;
            if (argumentCount == ValueAndFormatCount)
            {
                return true;
            }

            return argumentCount == ValueAndFormatAndNlsParamCount && OraNlsParameterUtils.IsIgnorableNlsParam(node);
        }

        /// <summary>
        /// Called only after HasTranslatableArgumentCount has accepted the third argument as an
        /// ignorable NLS parameter. It keeps the value and format arguments.
        /// </summary>
        private static SqlFunctionExpr DropNlsParameterArgument(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments
                .Take(ValueAndFormatCount)
                .ToList();

            return node.Copy(argumentList: Sql.ArgumentList(arguments), trackerTokenSource: ctx);
        }

        /// <summary>
        /// Expects two arguments, so index 1 is the format; for example, FMMONTH passes "MMMM"
        /// here.
        /// </summary>
        private static SqlFunctionExpr ReplaceFormatLiteral(SqlFunctionExpr node, string newFormat, OraToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments.ToList();
            arguments[1] = Sql.Argument(Sql.LiteralExpr(newFormat));

            return node.Copy(argumentList: Sql.ArgumentList(arguments), trackerTokenSource: ctx);
        }

        /// <summary>
        /// Passes only the date value, so the UDF receives one argument and the format literal is
        /// not forwarded.
        /// </summary>
        private static SqlFunctionExpr InvokeSingleArgumentUdf(SqlFunctionExpr node, string udfName, OraToSnowContext ctx)
        {
            var argumentList = Sql.ArgumentList(node.ArgumentList.Arguments.First!);
            return ctx.UdfManager.GetUdfInvocation(udfName, argumentList, ctx);
        }

        /// <summary>
        /// Tokenizes the format from left to right into separators, double-quoted literals and
        /// MappableElements, returning false on the first piece it cannot accept. A format of
        /// separators only, such as "--", has no element and also yields false. For example,
        /// "HH24:MI:SS.FF3" passes, while "HH24:MI:SS.FF3FF" fails on its second fractional-seconds
        /// element.
        /// </summary>
        private static bool IsFullyMappableFormat(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return false;
            }

            var sawElement = false;
            var hasFractionalSecondsElement = false;
            var position = 0;
            while (position < format.Length)
            {
                var separator = format[position];
                if (FormatSeparators.Contains(separator))
                {
                    position++;
                    continue;
                }

                if (separator == '"')
                {
                    // A quoted literal counts as an element and its contents are not checked; an
                    // unclosed quote rejects the whole format.
                    var closingQuote = format.IndexOf('"', position + 1);
                    if (closingQuote < 0)
                    {
                        return false;
                    }

                    position = closingQuote + 1;
                    sawElement = true;
                    continue;
                }

                var matched = MatchElementAt(format, position);
                if (matched == 0)
                {
                    return false;
                }

                // Rejects runs longer than the matched element, such as "YYYYY" or "DDDD", which
                // would otherwise split into two elements.
                if (IsRepeatedLetterElement(format, position, matched))
                {
                    return false;
                }

                // For example, "DYYYY" is refused instead of being read as DY followed by YYY.
                if (matched == 2 && IsElementAt(format, position, "DY") && IsElementAt(format, position + 2, "Y"))
                {
                    return false;
                }

                // YYY directly after a comma or a Y is refused; for example, "MM,YYY" fails.
                if (matched == 3 && IsElementAt(format, position, "YYY") && position > 0)
                {
                    var previous = format[position - 1];
                    if (previous == ',' || previous == 'Y' || previous == 'y')
                    {
                        return false;
                    }
                }

                // Only the exact uppercase spellings AM and PM are accepted, so "am", "Pm" or "pM"
                // reject the format.
                if (matched == 2 && IsMeridianAt(format, position))
                {
                    var firstChar = format[position];
                    if (firstChar != 'A' && firstChar != 'P')
                    {
                        return false;
                    }

                    if (format[position + 1] != 'M')
                    {
                        return false;
                    }
                }

                // FF and FF1 to FF9 all count as fractional seconds, and at most one of them may
                // appear.
                if (matched >= 2 && IsElementAt(format, position, "FF"))
                {
                    if (hasFractionalSecondsElement)
                    {
                        return false;
                    }

                    hasFractionalSecondsElement = true;
                }

                position += matched;
                sawElement = true;
            }

            return sawElement;
        }

        /// <summary>
        /// Returns the length of the first MappableElements entry found at index, or 0, so array
        /// order settles any clash between prefixes.
        /// </summary>
        private static int MatchElementAt(string format, int index)
        {
            foreach (var element in MappableElements)
            {
                if (IsElementAt(format, index, element))
                {
                    return element.Length;
                }
            }

            return 0;
        }

        /// <summary>
        /// Case-insensitive test that element appears at index. It returns false when the element
        /// would run past the end, including when index equals the format length.
        /// </summary>
        private static bool IsElementAt(string format, int index, string element)
        {
            return index + element.Length <= format.Length
                && string.Compare(format, index, element, 0, element.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private static bool IsMeridianAt(string format, int index)
        {
            return IsElementAt(format, index, "AM") || IsElementAt(format, index, "PM");
        }

        /// <summary>
        /// True when a matched element made of one repeated letter is immediately followed by that
        /// same letter. Elements with mixed letters, such as "HH24" or "MI", hit a differing
        /// character and return false.
        /// </summary>
        private static bool IsRepeatedLetterElement(string format, int index, int matched)
        {
            var end = index + matched;
            if (end >= format.Length)
            {
                return false;
            }

            var firstChar = char.ToUpperInvariant(format[index]);
            for (var i = index + 1; i < end; i++)
            {
                if (char.ToUpperInvariant(format[i]) != firstChar)
                {
                    return false;
                }
            }

            return char.ToUpperInvariant(format[end]) == firstChar;
        }

        /// <summary>
        /// Resolves the static type of the value through OraTypeSolver, looking up referenced names
        /// in the context's symbol resolver. Any other resolved type makes the call inapplicable.
        /// </summary>
        private bool IsTypeDateOrTimeStamp(SqlExpr expr, OraToSnowContext context)
        {
            var type = OraTypeSolver.Instance.GetType(expr, key => context.SymbolResolver.GetSymbol(key));
            return type == SqlType.Date || type == SqlType.Timestamp;
        }

        /// <summary>
        /// Decorates the call with a complex-statement EWI naming the function and the uppercased
        /// format. It also marks the original node Pending when ctx.OriginalNode is a function
        /// call. The node is returned without other changes.
        /// </summary>
        private SqlExpr AddUnsupportedComentary(SqlFunctionExpr node, string formatText, OraToSnowContext ctx)
        {
            var messageArgs = new string[] { node.GetNodeName(), $"WITH FORMAT {formatText.ToUpper()}" };
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.EWI_SPRC_COMPLEX_STATMENT, CommentPos.Before, messageArgs);

            var originalNode = ctx.OriginalNode as SqlFunctionExpr;
            if (originalNode != null)
            {
                originalNode.SetMigrationStatus(ctx.ItemInstance!, FunctionMigrationStatus.Pending);
            }

            return node;
        }

        /// <summary>
        /// Adds a generic replace warning with no message arguments. It returns the node, possibly
        /// already stripped of its NLS argument, so the output keeps the TO_CHAR call.
        /// </summary>
        private SqlExpr AddWarningCommentary(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ANSI_SQL_REPLACE_WARNING, CommentPos.Before, Array.Empty<string>());
            return node;
        }
    }
}
