using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using global::Miberia.AnsiSql.AST;
using global::Miberia.AnsiSql.SymbolTable.Interfaces;
using global::Miberia.Common.Collections;
using global::Miberia.Common.SymbolTable.Interfaces;
using global::Miberia.Snow.Common;
using global::Miberia.Transact.Script.Ast;
using global::Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Shared helpers for statements that read or rely on IDENTITY column values:
    ///   * the containing scope (statement list) of the identity-related call site,
    ///   * the inserted table name extracted from an insert statement,
    ///   * the IDENTITY column of a table symbol.
    /// </summary>
    public static class TSqlIdentityColumnHelper
    {
        /// <summary>
        /// Result of looking up the IDENTITY column of a table: the table name, whether the table
        /// symbol was found, and the identity column name (<see langword="null"/> when none).
        /// </summary>
        public readonly struct FindIdentityColumnResult
        {
            public string TableName { get; }
            public bool TableFound { get; }
            public string IdentityColumn { get; }

            public FindIdentityColumnResult(string tableName, bool tableFound, string identityColumn)
            {
                TableName = tableName;
                TableFound = tableFound;
                IdentityColumn = identityColumn;
            }
        }

        /// <summary>
        /// Returns the nearest enclosing statement-list-bearing scope, looking through the search parents to find
        ///   - whether the call site (SCOPE_IDENTITY / @@IDENTITY / IDENT_CURRENT) is inside
        ///     a procedure/function/trigger body (<paramref name="requireRoutineBody"/> = true)—in which case
        ///     null is returned when there is no routine body—or
        ///   - any enclosing scope including batches / statement lists (<paramref name="requireRoutineBody"/> = false)
        /// </summary>
        /// <param name="ctx">The current conversion context.</param>
        /// <param name="requireRoutineBody"><see langword="true"/> when the statement must take place within a routine body.</param>
        /// <returns>
        /// The nearest enclosing scope (routine body, statement list, or batch), or <see langword="null"/>
        /// when no eligible scope encloses the call.
        /// </returns>
        public static ISqlCompound FindContainingScope(ToSnowContext ctx, bool requireRoutineBody = false)
            => FindContainingScope(ctx, node: null, requireRoutineBody: requireRoutineBody);

        /// <summary>
        /// Returns the nearest enclosing scope for an explicit <paramref name="node"/> (e.g. an
        /// ancestor already located by the caller), reaching the node's direct enclosing compound
        /// through the search parents. See the overload above for the semantics.
        /// </summary>
        /// <param name="ctx">The current conversion context.</param>
        /// <param name="node">
        /// The node whose direct enclosing compound seeds the search; <see langword="null"/> picks the
        /// innermost eligible scope among the ancestors.
        /// </param>
        /// <param name="requireRoutineBody"><see langword="true"/> when the statement must take place within a routine body.</param>
        /// <returns>
        /// The nearest enclosing scope (routine body, statement list, or batch) reaching
        /// <paramref name="node"/> through the search parents, or <see langword="null"/> when no eligible
        /// scope encloses the call.
        /// </returns>
        public static ISqlCompound FindContainingScope(ToSnowContext ctx, IAst node, bool requireRoutineBody = false)
        {
            // The routine-body check scans every parent, not only the innermost, so a call inside
            // a nested BEGIN...END or TRY within a procedure still qualifies.
            if (requireRoutineBody && ctx.GetParents().FirstOrDefault(ctx, (_, item) => item is TSqlRoutineBody) is not TSqlRoutineBody)
                return null;

            // The node argument only seeds which child is compared against a TRY body; the walk
            // itself always starts from the context's parents.
            return FindScope(ctx.GetParents(), node);
        }

        /// <summary>
        /// Returns the nearest enclosing scope, looking through the search parents to find
        /// any compound including routine body, standalone compound (BEGIN...END) or batch, so
        /// that the caller can write statements after the identity-generating statement.
        /// </summary>
        /// <param name="ctx">The current pre-processing context.</param>
        /// <param name="requireRoutineBody"><see langword="true"/> when the statement must take place within a routine body.</param>
        /// <returns>
        /// The nearest enclosing routine body, statement list, or batch, or
        /// <see langword="null"/> when no eligible scope encloses the call.
        /// </returns>
        public static ISqlCompound FindContainingScope(PreProcessContext ctx, bool requireRoutineBody = false)
        {
            // Same routine-body gate as the conversion overload, applied to the pre-processing
            // parent chain.
            if (requireRoutineBody && ctx.GetParents().FirstOrDefault(ctx, (_, item) => item is TSqlRoutineBody) is not TSqlRoutineBody)
                return null;

            // No seed node, so a TRY/CATCH parent matches only when the previous parent in the
            // walk is one of its TRY statements.
            return FindScope(ctx.GetParents(), null);
        }

        /// <summary>
        /// Returns true when <paramref name="statement"/> is part of the TRY body (rather than the
        /// CATCH block) of <paramref name="tryCatch"/>, by identity.
        /// </summary>
        /// <param name="tryCatch">The TRY/CATCH statement under inspection.</param>
        /// <param name="statement">The statement whose membership in the TRY body is being checked.</param>
        /// <returns>
        /// <see langword="true"/> when <paramref name="statement"/> is a member of
        /// <c>TryStatement</c>, otherwise <see langword="false"/>.
        /// </returns>
        public static bool IsTryBodyMember(TSqlTryCatchStatement tryCatch, IAst statement)
        {
            // Membership is by reference, so a structurally equal statement in the CATCH block
            // never counts as a TRY member.
            return statement != null
                && tryCatch.TryStatement.Any(member => ReferenceEquals(member, statement));
        }

        /// <summary>
        /// Invokes <paramref name="decorate"/> on every <see cref="ISqlStatement"/> enclosing the
        /// current node, walking outward through the search parents. The walk stops at the enclosing
        /// <see cref="TSqlRoutineBody"/> (the statement boundary of the routine), so statements in
        /// enclosing outer routines are not decorated.
        /// </summary>
        /// <param name="ctx">The current pre-processing context.</param>
        /// <param name="decorate">Invoked for each statement encountered while walking the parents.</param>
        public static void DecorateEnclosingStatements(
            PreProcessContext ctx,
            System.Action<ISqlStatement> decorate)
        {
            // Parents run innermost first, so statements are decorated from the call site outward
            // until the routine boundary.
            foreach (Compound parent in ctx.GetParents())
            {
                // Returning here keeps decorations from leaking into statements of an outer
                // routine that contains this one.
                if (parent is TSqlRoutineBody)
                    return;

                if (parent is ISqlStatement enclosing)
                    decorate(enclosing);
            }
        }

        /// <summary>
        /// Parents are ordered innermost first; the first eligible compound wins, so the nearest
        /// scope is always returned.
        /// </summary>
        private static ISqlCompound FindScope(ArrayList<Compound>.Array parents, IAst node)
        {
            IAst innerRef = node;
            foreach (Compound current in parents)
            {
                // Routine body / standalone compound / batch: the call's statement-list scope.
                if (current is ISqlCompound routineBody and (TSqlRoutineBody or SqlCompoundStat or TSqlsBatch))
                    return routineBody;

                // TRY/CATCH: only when the call site is inside the TRY body.
                if (current is TSqlTryCatchStatement tryCatch && IsTryBodyMember(tryCatch, innerRef))
                    return tryCatch;

                // Remember the child just left, so the next TRY/CATCH parent can tell whether the
                // path came through its TRY body or its CATCH block.
                innerRef = current;
            }

            // No routine body, compound, batch or qualifying TRY body was found among the parents.
            return null;
        }

        /// <summary>
        /// Extracts the name of the table targeted by an INSERT statement
        /// (e.g. <c>INSERT dbo.t1 VALUES (...)</c>), including the schema part when present.
        /// Returns <see langword="null"/> when the statement does not target a named table.
        /// </summary>
        /// <param name="insert">The <c>INSERT</c> statement to extract the inserted table name from.</param>
        /// <returns>
        /// The name of the inserted table (with the schema part when present), or
        /// <see langword="null"/> when the statement does not target a named table.
        /// </returns>
        public static string TryExtractTableName(SqlInsertStatement insert)
            => TryExtractTargetName(insert)?.GetName(NameFormat.WithSchemaPart);

        /// <summary>
        /// Returns the target name of an INSERT statement, preserving its schema part
        /// (if any), or <see langword="null"/> when the statement does not target a named table.
        /// </summary>
        /// <param name="insert">The <c>INSERT</c> statement to extract the target name from.</param>
        /// <returns>
        /// The target <see cref="SqlName"/> (preserving any schema part), or
        /// <see langword="null"/> when the statement does not target a named table.
        /// </returns>
        public static SqlName TryExtractTargetName(SqlInsertStatement insert)
        {
            // Only a plain named target counts; table variables, OPENROWSET-style targets or other
            // insertion target kinds yield null.
            if (insert.Body is not TSqlInsertBodyStatement body
                || body.IntoBody is not TSqlInsertIntoBodyStatement into
                || into.InsertionTarget is not SqlInsertionTargetName { InsertionTarget: { } target })
            {
                return null;
            }

            return target;
        }

        /// <summary>
        /// Locates the identity column declared on the symbol of <paramref name="tableName"/>.
        /// </summary>
        /// <param name="tableName">The table name to locate the identity column for.</param>
        /// <param name="ctx">The current conversion context.</param>
        /// <returns>
        /// A <see cref="FindIdentityColumnResult"/> with the table name, whether the table symbol was found,
        /// and the identity column name, which is <see langword="null"/> when the symbol was not found
        /// or declared no identity column.
        /// </returns>
        public static FindIdentityColumnResult TryFindIdentityColumn(string tableName, ToSnowContext ctx)
        {
            // The lookup uses the name as written, so an unqualified name resolves only as the
            // symbol resolver sees it in the current scope.
            ITableSymbol tableSymbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            // A missing symbol is reported separately from a missing identity column so callers
            // can tell an unknown table from a table without IDENTITY.
            if (tableSymbol is null)
            {
                return new FindIdentityColumnResult(tableName, tableFound: false, identityColumn: null);
            }

            return new FindIdentityColumnResult(
                tableName,
                tableFound: true,
                identityColumn: FindIdentityColumn(tableSymbol));
        }

        /// <summary>
        /// Locates the identity column declared on the symbol of <paramref name="tableSymbol"/>, returning its
        /// name or <see langword="null"/> when no IDENTITY constraint is bound.
        /// </summary>
        /// <param name="tableSymbol">The table symbol to locate the identity column on.</param>
        /// <returns>
        /// The name of the column bound to an IDENTITY constraint, or <see langword="null"/> when no IDENTITY
        /// constraint is bound.
        /// </returns>
        public static string FindIdentityColumn(ITableSymbol tableSymbol)
        {
            // Column constraint types are stored as type-name strings, so the key is the full type
            // name of the identity option.
            string constraintNameKey = typeof(SqlIdentityColumnOption).ToString();
            // The first column carrying the identity option is returned; SQL Server allows at most
            // one IDENTITY column per table.
            foreach (ISymbol symbol in tableSymbol.Symbols)
            {
                if (symbol is IColumnSymbol { ColumnConstraintTypes: { } constraintTypes } column
                    && constraintTypes.Contains(constraintNameKey))
                {
                    return column.Name;
                }
            }

            return null;
        }
    }
}
