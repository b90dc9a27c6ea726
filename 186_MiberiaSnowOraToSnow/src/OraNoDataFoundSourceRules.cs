/*
 * Classifies Oracle PL/SQL constructs that relate to NO_DATA_FOUND. It checks whether an exception
 * handler selects that exception, whether a block's own declare section declares an exception with
 * that name, and whether a name is SQLCODE or SQLERRM. RecordErrorStateRead walks the preprocess
 * context's parents and registers enclosing handlers in ctx.NoDataFoundRegions. All name matching
 * goes through ReadName, so quoted and unquoted forms are normalized the same way before
 * comparison.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class OraNoDataFoundSourceRules
    {
        public static bool SelectsNoDataFound(SqlExceptionHandler handler)
        {
            // Only SqlExceptionOrSequence conditions are inspected. A handler matches when its
            // primary exception or any of its additional (OR-ed) exceptions is NO_DATA_FOUND.
            foreach (SqlExceptionOrSequence conditionValues in handler.Condition.OfType<SqlExceptionOrSequence>())
            {
                if (IsNoDataFoundName(conditionValues.Exception) ||
                    conditionValues.AdditionalExceptions.Any(additional => IsNoDataFoundName(additional.Exception)))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool DeclaresNoDataFound(ICompound block)
        {
            // Only anonymous blocks and procedure declare-section bodies are examined. Any other
            // compound, a missing declare section, or a section that is not a declaration list
            // gives false.
            SqlDeclareStatement declare = block switch
            {
                OraPlSqlBlock anonymousBlock => anonymousBlock.DeclareSection.Value,
                OraPlProcedureDeclareSectionBody procedureDeclareSection => procedureDeclareSection.DeclareSection.Value as SqlDeclareStatement,
                _ => null
            };
            SqlDeclarationItemList declarations = declare?.Value.Value as SqlDeclarationItemList;
            if (declarations == null)
            {
                return false;
            }

            // Only exception declarations count, so a variable or other item with the same name
            // does not match.
            return declarations.List.Select(item => item.Item)
                .OfType<OraPlExceptionDeclaration>()
                .Any(declaration => IsNoDataFoundIdentifier(declaration.ExceptionName));
        }

        public static bool IsErrorStateName(string text)
        {
            // SQLCODE and SQLERRM are matched case-insensitively after double quotes are removed.
            string normalized = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(text);
            return normalized.Equals("SQLCODE", StringComparison.OrdinalIgnoreCase) ||
                normalized.Equals("SQLERRM", StringComparison.OrdinalIgnoreCase);
        }

        public static void RecordErrorStateRead(Compound node, OraPreprocessContext ctx)
        {
            Compound enclosed = node;
            foreach (Compound parent in ctx.GetParents())
            {
                // This relies on GetParents yielding the nearest parent first, so that enclosed is
                // the direct child of parent. A read inside the WHEN condition itself does not
                // register the handler, but a read in the handler body does. Every handler up the
                // chain is recorded, not only the nearest one.
                if (parent is SqlExceptionHandler handler && enclosed is not SqlExceptionCondition)
                {
                    ctx.NoDataFoundRegions.AddHandlerReadingErrorState(handler);
                }

                enclosed = parent;
            }
        }

        public static string ReadName(ISqlName name)
        {
            return NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(name.GetName(NameFormat.PlainText));
        }

        private static bool IsNoDataFoundName(ISqlExceptionValue exception)
        {
            return exception is SqlName name && IsNoDataFoundIdentifier(name);
        }

        public static bool IsNoDataFoundIdentifier(ISqlName name)
        {
            // The comparison is ordinal, so after quote normalization the name must equal
            // NO_DATA_FOUND exactly, including case.
            return string.Equals(ReadName(name), OraNoDataFoundEmulationHelper.ExceptionName, StringComparison.Ordinal);
        }
    }
}
