/*
 * Decides whether the NLS parameter of a function call, its third argument, should put a
 * not-supported EWI on the converted result. The argument's text comes from a literal or a name,
 * is split on '=' and stripped of single quotes. The resulting pair is compared case-insensitively
 * with known default settings. A Gregorian calendar is always skipped, while English or American
 * date languages are skipped only when the caller reproduces the date language.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    public static class OraNlsParameterUtils
    {
        private const string NlsCalendar = "NLS_CALENDAR";
        private const string NlsDateLanguage = "NLS_DATE_LANGUAGE";
        private const string Gregorian = "GREGORIAN";

        // 'NLS_CALENDAR=Gregorian' selects the default calendar, so the
        // parameter is redundant.
        public static bool IsNlsCalendarGregorian(SqlFunctionExpr node)
        {
            return TryGetSingleNlsParameter(node, out string name, out string value) &&
                   name.Equals(NlsCalendar, StringComparison.OrdinalIgnoreCase) &&
                   value.Equals(Gregorian, StringComparison.OrdinalIgnoreCase);
        }

        // Parameters that select the defaults and change nothing when the
        // date language is reproduced.
        private static readonly HashSet<string> IgnorableNlsParameters =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "NLS_CALENDAR=GREGORIAN",
                "NLS_DATE_LANGUAGE=ENGLISH",
                "NLS_DATE_LANGUAGE=AMERICAN",
            };

        public static bool IsIgnorableNlsParam(SqlFunctionExpr node)
        {
            return TryGetSingleNlsParameter(node, out string name, out string value) &&
                   IgnorableNlsParameters.Contains($"{name}={value}");
        }

        public static bool NodeHasNlsParam(SqlFunctionExpr node)
        {
            // Only presence is checked here; argument index 2 is the third argument, and its
            // content is not inspected.
            return node.GetArgumentAt(2) != null;
        }

        public static void AddNlsParamEwiDecoration(SqlFunctionExpr node, OraToSnowContext ctx, ref SqlFunctionExpr result, bool dateLanguageIsReproduced)
        {
            if (!NodeHasNlsParam(node))
            {
                return;
            }

            if (IsNlsCalendarGregorian(node))
            {
                return;
            }

            // Example: the text 'NLS_DATE_LANGUAGE = American' becomes the key
            // NLS_DATE_LANGUAGE=American, which the case-insensitive set matches.
            if (dateLanguageIsReproduced && IsIgnorableNlsParam(node))
            {
                return;
            }

            // The EWI argument is the raw text with its quotes included, and it is empty for an
            // argument that is neither a literal nor a name.
            string ewiArgument = GetNlsParamName(node);
            ctx.EwiManager.AddEwiDecoration(result, ctx, IssueName.NlsParameterNotSupported,
                args: ewiArgument);
        }

        // Splits the NLS parameter into its name and its value, with quotes
        // removed. Returns false unless there is exactly one '='.
        private static bool TryGetSingleNlsParameter(SqlFunctionExpr node, out string name, out string value)
        {
            name = string.Empty;
            value = string.Empty;

            var nlsParameter = GetNlsParamName(node).Split('=');
            // A text without '=' gives one part and a text with two gives three, so both are
            // refused; an empty text also gives one part.
            if (nlsParameter.Length != 2)
            {
                return false;
            }

            // Trimming runs before quote removal, so for the literal text 'NLS_CALENDAR =
            // Gregorian' the two halves become NLS_CALENDAR and Gregorian; every single quote is
            // removed, not just the outer ones.
            name = nlsParameter[0].Trim().Replace("'", string.Empty);
            value = nlsParameter[1].Trim().Replace("'", string.Empty);
            return true;
        }

        private static string GetNlsParamName(SqlFunctionExpr node)
        {
            var nlsParameterArgument = node.GetArgumentAt(2)?.GetExpression();
            return nlsParameterArgument switch
            {
                SqlLiteralExpr literal => literal.Literal.Text,
                SqlSingleNameExpr nameExpr => nameExpr.GetName(NameFormat.FriendlyName),
                _ => string.Empty
            };
        }
    }
}
