using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.Linq;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Helpers shared by the SYS.DBMS_SCHEDULER.ENABLE replacers.
    /// </summary>
    public static class OraDbmsSchedulerEnableCallUtils
    {
        public const string SysSchema = "SYS";
        private const string NameParameter = "NAME";
        /// <summary>
        /// Both derive from the qualified name: "DBMS_SCHEDULER" and "ENABLE".
        /// </summary>
        private static readonly string DbmsSchedulerPackage =
            "DBMS_SCHEDULER.ENABLE"
                .Split('.')[0];
        private static readonly string EnableMember =
            "DBMS_SCHEDULER.ENABLE"
                .Split('.')[1];

        public static bool IsSchedulerEnable(
            OraPlProcedureCall node,
            IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            OraToSnowContext ctx)
        {
            var parts = node.Name.Names.ToList();
            var partCount = parts.Count;
            // Accepts DBMS_SCHEDULER.ENABLE or SYS.DBMS_SCHEDULER.ENABLE; any other schema prefix
            // is rejected.
            if (partCount < 2 || partCount > 3
                || !parts[^1].Equals(EnableMember, System.StringComparison.OrdinalIgnoreCase)
                || !parts[^2].Equals(DbmsSchedulerPackage, System.StringComparison.OrdinalIgnoreCase)
                || (parts.Count == 3
                    && !parts[0].Equals(SysSchema, System.StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            return oraBuiltInPackageUtils.IsBuiltInPkg(DbmsSchedulerPackage, ctx);
        }

        public static bool IsSysQualified(OraPlProcedureCall node)
        {
            return node.Name.Names.Count() == 3;
        }

        /// <summary>
        /// Extracts the canonical task name from a single argument, positional
        /// or named NAME: SYS.DBMS_SCHEDULER.ENABLE(name => 'TASK') or
        /// DBMS_SCHEDULER.ENABLE('TASK'). The literal must be a plain
        /// identifier allowed by the Snowflake identifier syntax and must not
        /// be an Ansi or Snowflake reserved keyword.
        /// </summary>
        public static bool TryGetTaskName(OraPlProcedureCall node, out string taskName)
        {
            taskName = string.Empty;
            var arguments = node.ParameterList.Value?.Arguments;
            // Calls with more than one argument are not handled, even if the extra arguments are
            // optional ones.
            if (arguments is null || arguments.Count != 1)
            {
                return false;
            }

            var argument = arguments[0];
            // A positional argument is accepted; a named one only if it is NAME.
            if (argument is SqlNamedArgument namedArgument
                && !namedArgument.ParameterName.GetName(NameFormat.Canonical)
                    .Equals(NameParameter, System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Only the plain single-quoted form is accepted; exactly one
            // quote pair is stripped from the literal text.
            if (argument.GetExpr() is not SqlLiteralExpr
                {
                    Literal.Kind: LiteralKind.String or LiteralKind.NLiteral or LiteralKind.NlString
                } literal
                || literal.Literal.Text is not { Length: >= 2 } text
                || text[0] != '\''
                || text[^1] != '\'')
            {
                return false;
            }

            // Inner quotes are not unescaped, and any quote fails the plain-identifier check that
            // follows.
            var candidate = text[1..^1];
            if (!IsPlainIdentifier(candidate))
            {
                return false;
            }

            var canonical = candidate.ToUpperInvariant();
            // Reserved words are rejected because, uppercased and unquoted, they could not be used
            // as a task name.
            if (Common.SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(canonical))
            {
                return false;
            }

            taskName = canonical;
            return true;
        }

        /// <summary>
        /// Removes the entries that match this call's name from the missing
        /// objects recorded for the current code unit, so the call is not
        /// reported as a missing dependency.
        /// </summary>
        public static void RemoveFalseMissingDependency(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            if (ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.OriginalNode is not Zenletia.Common.AST.ICompound codeUnit
                || Common.Decorations.GetMissingObjects(codeUnit, ctx.ItemInstance) is not { } missingObjects)
            {
                return;
            }

            var callParts = node.Name.Names
                .Select(OraIdentifierUtils.NormalizeIdentifier)
                .ToList();
            // Entries are compared after normalization, so quoting or case differences still
            // match.
            missingObjects.RemoveWhere(entry => MatchesCallName(entry, callParts));
        }

        private static bool MatchesCallName(string entry, System.Collections.Generic.List<string> callParts)
        {
            // A whole-entry quote pair is removed before splitting on dots, so
            // "SYS.DBMS_SCHEDULER.ENABLE" compares by its parts.
            var normalized = entry is { Length: >= 2 } && entry[0] == '"' && entry[^1] == '"'
                ? entry[1..^1]
                : entry;
            return normalized.Split('.')
                .Select(OraIdentifierUtils.NormalizeIdentifier)
                .SequenceEqual(callParts, System.StringComparer.Ordinal);
        }

        private static bool IsPlainIdentifier(string text)
        {
            return text.Length > 0
                && char.IsAsciiLetter(text[0])
                && text.All(character => char.IsAsciiLetterOrDigit(character)
                    || character is '$' or '_');
        }
    }
}
