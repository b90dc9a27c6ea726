using Microsoft.VisualBasic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Utility class that decides whether a T-SQL at-name expression is bound
    /// as a scripting name in the resulting Snowflake Scripting output.
    /// </summary>
    public static class TSqlToSSAtNameBinding
    {
        /// <summary>
        /// Determines whether <paramref name="node"/> is bound to a scripting name in the
        /// transformed output.
        /// </summary>
        /// <param name="node">The at-name expression node being transformed.</param>
        /// <param name="context">The current transformation context.</param>
        /// <returns>
        /// <c>true</c> when migrating to Snowflake Scripting inside a script node, outside a
        /// table-valued function, and the name is not marked as one that must not be bound;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool BindsAsScriptingName(TSqlAtNameExpr node, TSqlToSnowContext context)
        {
            // The null check on context comes first so the remaining checks can dereference it;
            // the binding manager is fetched even when context is null but only consulted last.
            var bindingManager = TSqlBindingManager.Instance;
            return context != null
                && context.ShouldMigrateToSnowScript
                && !context.IsInTableValuedFunction
                && context.IsInsideScriptNode()
                && !bindingManager.MustNotBeBinded(node, context.ItemInstance);
        }

        public static bool IsFetchStatus(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@FETCH_STATUS", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsTranCount(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@TRANCOUNT", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsError(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@ERROR", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsRowCount(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Shared case-insensitive full-name comparison; globalName must include the @@ prefix to
        /// match anything.
        /// </summary>
        public static bool IsGlobal(TSqlAtNameExpr node, string globalName)
        {
            return node.GetName().Equals(globalName, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsSpid(TSqlAtNameExpr node)
        {
            return IsGlobal(node, "@@SPID");
        }

        public static bool IsMicrosoftVersion(TSqlAtNameExpr node)
        {
            return IsGlobal(node, "@@MICROSOFTVERSION");
        }

        public static bool IsNestLevel(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@NESTLEVEL", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsOptions(TSqlAtNameExpr node)
        {
            return node.GetName().Equals("@@OPTIONS", StringComparison.OrdinalIgnoreCase);
        }
    }
}
