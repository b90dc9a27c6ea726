/*
 * Gathers the exception handlers of a compound statement and classifies each handler's action.
 * Handlers declared among the statements come first, in order. The handler from the Exception
 * clause is appended last.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.AnsiToSnow.Utils
{
    public static class SqlExceptionHandlerSections
    {
        public const string ContinueAction = "CONTINUE";
        public const string ExitAction = "EXIT";

        public static List<SqlExceptionHandlerSection> GetHandlerSections(SqlCompoundStat node)
        {
            // GetStatement unwraps terminated wrappers, so handlers behind a wrapper are also
            // found.
            var handlers = node.Statements.Select(statement => statement.GetStatement()).OfType<SqlExceptionHandlerSection>().ToList();
            var handlerSection = node.Exception.Value;
            if (handlerSection != null)
            {
                handlers.Add(handlerSection);
            }

            return handlers;
        }

        public static ConditionHandler? DetermineActionType(SqlExceptionHandlerSection handlerSection)
        {
            if (handlerSection.ExceptionActionHandler.Value == null)
                return null;

            // The option name is upper-cased, so "continue" matches. Every other non-null option
            // maps to Exit.
            return handlerSection.ExceptionActionHandler.Value.GetOptionName().ToUpper() == ContinueAction ? ConditionHandler.Continue : ConditionHandler.Exit;
        }
    }
}
