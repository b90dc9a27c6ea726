using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlSimpleSetStatementUtils
    {
        public const string OnValue = "ON";
        public const string OffValue = "OFF";

        /// <summary>
        /// Returns the option name (for example <c>ROWCOUNT</c>, <c>NOEXEC</c>) as written,
        /// or an empty string when the statement has none.
        /// </summary>
        public static string GetOptionName(this TSqlSimpleSetStatement node)
        {
            // With no value, the name is the empty string, which matches no option through
            // IsOption.
            return node.Value?.GetName(NameFormat.Default) ?? string.Empty;
        }

        /// <summary>
        /// Case-insensitive comparison of the option name against <paramref name="option"/>,
        /// so <c>set noexec off</c> matches <c>NOEXEC</c>.
        /// </summary>
        public static bool IsOption(this TSqlSimpleSetStatement node, string option)
        {
            return node.GetOptionName().Equals(option, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the upper-cased name of the rhs, or <c>OFF</c> when the rhs has no readable
        /// name.
        /// </summary>
        public static string GetArgumentValue(this TSqlSimpleSetStatement node)
        {
            // An argument without a name reads as OFF, so IsArgumentOn is false for any expression
            // argument.
            return TryGetReadableArgumentName(node.Argument, out var name) ? name : OffValue;
        }

        /// <summary>
        /// Returns the rhs of a <c>SET OPTION</c> statement as readable text: the upper-cased
        /// name for a keyword, otherwise the pretty-printed expression with surrounding
        /// whitespace trimmed.
        /// </summary>
        public static string GetArgumentText(this TSqlSimpleSetStatement node)
        {
            return TryGetReadableArgumentName(node.Argument, out var name)
                ? name
                : CommonUtils.PrettyPrint(node.Argument, null, true, false, null).Trim();
        }

        /// <summary>
        /// Returns whether the rhs is the keyword <c>ON</c>.
        /// </summary>
        public static bool IsArgumentOn(this TSqlSimpleSetStatement node)
        {
            // The value is already upper-cased, so an ordinal comparison still matches a
            // lower-case on.
            return node.GetArgumentValue().Equals(OnValue, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns whether the rhs is the keyword <c>OFF</c>. When the rhs is not a keyword the
        /// text is its printed image, so a quoted <c>'off'</c> is not taken as the <c>OFF</c>
        /// keyword.
        /// </summary>
        public static bool IsArgumentOff(this TSqlSimpleSetStatement node)
        {
            // GetArgumentText is used instead of GetArgumentValue, whose fallback to OFF would
            // make any unnamed argument count as OFF.
            return node.GetArgumentText().Equals(OffValue, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns the upper-cased name of the rhs when it has one, so a lower-case
        /// <c>on</c>/<c>off</c> compares equal to the keyword.
        /// </summary>
        public static bool TryGetReadableArgumentName(SqlExpr argument, out string name)
        {
            // The argument must not be null, because GetExpr is called on it directly.
            if (argument.GetExpr().TryGetName(NameFormat.Default, out var value))
            {
                name = value.ToUpperInvariant();
                return true;
            }
            name = string.Empty;
            return false;
        }
    }
}
