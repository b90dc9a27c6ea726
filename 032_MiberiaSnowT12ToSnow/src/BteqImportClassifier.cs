/*
 * Picks a rejection message for a BTEQ import by checking, in a fixed order, the binary DATA and
 * INDICDATA formats, a DDNAME source, and then USING column names that hold variable syntax. The
 * first check that matches wins, so a DATA import that reads from a DDNAME source still gets the
 * DATA message.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System;
    using System.Linq;

    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Pure helper choosing a rejection message for a single BTEQ
    /// <c>.import</c> statement whose format or source cannot be converted.
    /// Returns <c>null</c> when no rejection is needed.
    /// </summary>
    internal static class BteqImportClassifier
    {
        /// <summary>Binary <c>-p DATA</c> rejection prefix.</summary>
        private const string DataNotSupported =
            "DATA FORMAT IS NOT SUPPORTED. BINARY FORMAT PENDING REVIEW";

        /// <summary>Binary <c>-p INDICDATA</c> rejection prefix.</summary>
        private const string IndicDataNotSupported =
            "INDICDATA FORMAT IS NOT SUPPORTED. BINARY FORMAT PENDING REVIEW";

        /// <summary>Mainframe DDname source rejection prefix.</summary>
        private const string DdNameNotSupported =
            "DDNAME IS NOT SUPPORTED. MAINFRAME-ATTACHED SOURCES PENDING REVIEW";

        /// <summary>Dynamic <c>USING</c> clause rejection prefix.</summary>
        private const string DynamicUsingNotSupported =
            "DYNAMIC USING CLAUSE IS NOT SUPPORTED. COLUMN LAYOUT MUST BE STATIC AT CONVERSION TIME";

        private const string DdNameKeyword = "DDNAME";

        public static string? Classify(
            TdsImport import,
            TdsFileOrDdName file,
            TdsRepeat? repeat)
        {
            if (import is TdsImportData)
            {
                return DataNotSupported;
            }

            if (import is TdsImportIndicData)
            {
                return IndicDataNotSupported;
            }

            // A missing source yields null text, which skips the DDNAME check instead of failing.
            string? sourceText = ((Zenletia.Common.AST.Atom?)file.FileOrDDname)?.Text;
            // Only the whole text counts, compared without case: "ddname" matches, but "DDNAME1"
            // does not.
            if (sourceText != null && sourceText.Equals(DdNameKeyword, StringComparison.OrdinalIgnoreCase))
            {
                return DdNameNotSupported;
            }

            if (HasDynamicUsingClause(repeat))
            {
                return DynamicUsingNotSupported;
            }

            return null;
        }

        /// <summary>
        /// Only the first USING modifier of the repeat is checked; a null repeat or a repeat
        /// without a USING modifier counts as static.
        /// </summary>
        private static bool HasDynamicUsingClause(TdsRepeat? repeat)
        {
            TdUsingRequestModifier? usingModifier = repeat?.StatementRequest
                .OfType<TdUsingRequestModifier>()
                .FirstOrDefault();
            if (usingModifier == null)
            {
                return false;
            }

            // Column names are lowered before the check, and a single column such as "${COL}" is
            // enough to make the whole clause dynamic.
            return usingModifier.ColumnElements
                .OfType<TdUsingRequestModifierColumn>()
                .Any(column => ContainsBashVariableSyntax(
                    column.Name?.GetName(Miberia.AnsiSql.AST.NameFormat.ToLower)));
        }

        /// <summary>
        /// Null or empty text is never dynamic; both the "${" and "&amp;{" forms count.
        /// </summary>
        private static bool ContainsBashVariableSyntax(string? text)
        {
            return !string.IsNullOrEmpty(text)
                && (text.Contains("${")
                    || text.Contains("&{"));
        }
    }
}
