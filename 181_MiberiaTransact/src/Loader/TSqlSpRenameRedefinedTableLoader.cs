/*
 * Detects T-SQL sp_rename calls and flags each table whose shape they change, so later analysis
 * treats that table's columns as altered. Visit asks GetRedefinedTables for the affected tables.
 * That method checks the procedure name, maps the arguments onto objname, newname and objtype
 * through TryGetArguments, and then picks a case by object type. A column rename yields the table
 * that owns the column, while an object or table rename yields the renamed table and any table
 * already known under the new name. Every lookup goes through ResolveTable, and a table is skipped
 * when HasAlteredColumns is already set.
 */
using Miberia.AnsiSql.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Transact.Loader
{
    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class TSqlSpRenameRedefinedTableLoader: SearchAstDelegate<SqlExecute, TSqlSymbolLoaderContext>
    {
        /// <inheritdoc />
        public override int Priority
        {
            get
            {
                return default;
            }
        }

        private const string SpRename = "SP_RENAME";
        private const string ColumnType = "COLUMN";
        private const string ObjectType = "OBJECT";
        private const string TableType = "TABLE";
        /// <summary>
        /// The order fixes the slot of each unnamed argument: the first fills objname, the second
        /// newname and the third objtype.
        /// </summary>
        private static readonly string[] ParameterNames = { "objname", "newname", "objtype" };

        /// <inheritdoc />
        protected override void Visit(SqlExecute node, TSqlSymbolLoaderContext ctx)
        {
            foreach (var table in GetRedefinedTables(node, ctx))
            {
                // The array may hold nulls for names that did not resolve. The type test skips
                // those and any symbol that is not a SqlTableSymbol, and the flag check avoids
                // persisting a second revision for an already marked table.
                if (table is SqlTableSymbol sqlTable && !sqlTable.HasAlteredColumns)
                {
                    sqlTable.MarkColumnsAltered();
                    ctx.SymbolTableLoader.PersistRevision(sqlTable);
                }
            }
        }

        private static ITableSymbol?[] GetRedefinedTables(SqlExecute node, TSqlSymbolLoaderContext ctx)
        {
            // No tables are returned when the call is not sp_rename, when its arguments cannot be
            // mapped, or when the old name is not a literal (for example a variable).
            if (node.ExecuteBody is not TSqlExecuteBody executeBody ||
                !TSqlQualifiedName.Unqualify(executeBody.ModuleName.Name.GetName(NameFormat.SimpleQualified)).Equals(SpRename, StringComparison.OrdinalIgnoreCase) ||
                !TryGetArguments(executeBody, out var arguments) ||
                arguments[0] is not ISqlLiteral oldNameLiteral)
            {
                return [];
            }

            var oldName = oldNameLiteral.GetLiteral(LiteralFormat.Unquoted);
            // With no objtype, or with an explicit NULL literal, the call is handled as an object
            // rename, the same as OBJECT or TABLE.
            if (arguments[2] is null or SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
            {
                return GetRenamedTables(ctx, oldName, arguments[1]);
            }

            if (arguments[2] is not ISqlLiteral { } objectTypeLiteral)
            {
                return [];
            }

            var objectType = objectTypeLiteral.GetLiteral(LiteralFormat.Unquoted);
            if (objectType.Equals(ColumnType, StringComparison.OrdinalIgnoreCase))
            {
                // For a column rename the old name is table-qualified, so 'dbo.T.c' splits at the
                // last dot into 'dbo.T'. A name with no dot, or with a dot only at the start,
                // yields no table.
                var tableSeparator = oldName.LastIndexOf('.');
                return tableSeparator <= 0
                    ? []
                    : [ResolveTable(ctx, oldName[..tableSeparator])];
            }

            return objectType.Equals(ObjectType, StringComparison.OrdinalIgnoreCase) ||
                   objectType.Equals(TableType, StringComparison.OrdinalIgnoreCase)
                ? GetRenamedTables(ctx, oldName, arguments[1])
                : [];
        }

        private static ITableSymbol?[] GetRenamedTables(TSqlSymbolLoaderContext ctx, string oldName, SqlExpr? newNameArgument)
        {
            var renamedTable = ResolveTable(ctx, oldName);
            // Either entry can be null. The second is a table already known under the new name, if
            // there is one.
            return new[] { renamedTable, GetOverwrittenTable(ctx, oldName, renamedTable, newNameArgument) };
        }

        private static ITableSymbol? GetOverwrittenTable(TSqlSymbolLoaderContext ctx, string oldName, ITableSymbol? renamedTable, SqlExpr? newNameArgument)
        {
            if (newNameArgument is not ISqlLiteral { } newNameLiteral)
            {
                return null;
            }

            var newObjectName = TSqlQualifiedName.Unqualify(newNameLiteral.GetLiteral(LiteralFormat.Unquoted));
            if (string.IsNullOrEmpty(newObjectName))
            {
                return null;
            }

            // The new name carries no qualifier, so it borrows the old table's qualification. With
            // renamedTable null and oldName 'dbo.A', the new name 'B' becomes 'dbo.B'. A resolved
            // table with schema 'dbo' and database 'Db' gives 'Db.dbo.B'. Otherwise the bare 'B'
            // is used.
            var candidateName = newObjectName;
            if (renamedTable is null)
            {
                var tableSeparator = oldName.LastIndexOf('.');
                if (tableSeparator > 0)
                {
                    candidateName = oldName[..tableSeparator] + "." + newObjectName;
                }
            }
            else if (!string.IsNullOrEmpty(renamedTable.SchemaName))
            {
                candidateName = renamedTable.SchemaName + "." + newObjectName;
                if (!string.IsNullOrEmpty(renamedTable.DatabaseName))
                {
                    candidateName = renamedTable.DatabaseName + "." + candidateName;
                }
            }

            var candidateTable = ResolveTable(ctx, candidateName);
            // A resolved candidate counts only when it holds at least one symbol, so a table
            // symbol with no members is not returned.
            return candidateTable?.Symbols.Any() == true ? candidateTable : null;
        }

        private static bool TryGetArguments(TSqlExecuteBody executeBody, out SqlExpr?[] arguments)
        {
            arguments = new SqlExpr[ParameterNames.Length];
            var positionalArgumentCount = 0;

            foreach (var parameter in executeBody.Parameters)
            {
                if (parameter is not TSqlExecuteProcedureArg argument)
                {
                    return false;
                }

                // The counter advances for every argument, named or not, so an unnamed argument
                // takes the slot that matches its place in the list.
                var argumentIndex = positionalArgumentCount;
                if (argument.Name.HasValue)
                {
                    // Names match case-insensitively once the '@' is removed, so '@NewName' fills
                    // slot 1. An unknown name gives -1.
                    argumentIndex = Array.FindIndex(ParameterNames, name =>
                        name.Equals(argument.GetParameterName().TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                }

                // Mapping fails on an unknown name, on a fourth positional argument, or on a slot
                // filled twice, such as a positional objname followed by '@objname'.
                if (argumentIndex < 0 || argumentIndex >= arguments.Length || arguments[argumentIndex] is not null)
                {
                    return false;
                }

                arguments[argumentIndex] = argument.Value;
                positionalArgumentCount++;
            }

            // objtype may be absent, but objname and newname are required.
            return arguments[0] is not null && arguments[1] is not null;
        }

        private static ITableSymbol? ResolveTable(TSqlSymbolLoaderContext ctx, string tableName)
        {
            // Tries the name as written first, then its unqualified form.
            return ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName) ??
                   ctx.SymbolResolver.GetSymbol<ITableSymbol>(TSqlQualifiedName.Unqualify(tableName));
        }
    }
}
