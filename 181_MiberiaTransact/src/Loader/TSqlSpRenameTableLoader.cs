/*
 * Registers a new table symbol when a T-SQL sp_rename call renames a table, so the table resolves
 * under its new name in later statements. TryGetTableRename checks the procedure name and reads
 * the arguments by position. It accepts only literal old and new names, and an objtype of OBJECT
 * or TABLE when one is given, and then resolves the old table. Visit adds a scope symbol named
 * after the unqualified new name, taking its schema and database from the old table, and the
 * symbol starts with an empty column list.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Miberia.Transact.Loader
{

    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class TSqlSpRenameTableLoader: SearchAstDelegate<SqlExecute, TSqlSymbolLoaderContext>
    {
        /// <inheritdoc />
        public override int Priority
        {
            get
            {
                return default;
            }
        }

        private const string ObjectType = "OBJECT";
        private const string TableType = "TABLE";

        /// <inheritdoc />
        protected override void Visit(SqlExecute node, TSqlSymbolLoaderContext ctx)
        {
            // TryGetTableRename already returns false for a null oldTable. The extra null test
            // lets the compiler treat oldTable as non-null below.
            if (!TryGetTableRename(node, ctx, out var oldTable, out var newName) || oldTable is null)
            {
                return;
            }

            // newName has already lost any qualifier, so the schema and database are taken from
            // the old table.
            var scopeData = new ScopeData(
                newName,
                true,
                oldTable.SchemaName,
                oldTable.DatabaseName,
                false,
                null);

            var added = false;
            ctx.SymbolTableLoader.AddScopeSymbol(
                node,
                ctx,
                ref scopeData,
                (SqlExecute _, TSqlSymbolLoaderContext _, ref ScopeData data) => new SqlTableSymbol(
                    data.Key,
                    data.Name,
                    data.Schema,
                    ImmutableList<string>.Empty,
                    false,
                    data.Database ?? string.Empty,
                    false,
                    false,
                    false),
                out added);
        }

        private static bool TryGetTableRename(SqlExecute node, TSqlSymbolLoaderContext ctx, out ITableSymbol? oldTable, out string newName)
        {
            oldTable = null;
            newName = string.Empty;
            if (node.ExecuteBody is not TSqlExecuteBody executeBody)
            {
                return false;
            }

            var moduleName = TSqlQualifiedName.Unqualify(executeBody.ModuleName.Name.GetName(NameFormat.SimpleQualified));
            if (!moduleName.Equals("SP_RENAME", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var arguments = new List<SqlExpr>();
            foreach (var parameter in executeBody.Parameters)
            {
                // Argument names are ignored here: values are taken strictly in written order, and
                // parameters of any other kind are skipped.
                if (parameter is TSqlExecuteProcedureArg argument)
                {
                    arguments.Add(argument.Value);
                }
            }

            // Only literal old and new names can be analysed. A variable or expression in either
            // position means no rename is recorded.
            if (arguments.Count < 2 ||
                arguments[0] is not SqlLiteralExpr oldNameLiteral ||
                arguments[1] is not SqlLiteralExpr newNameLiteral)
            {
                return false;
            }

            // objtype is optional, but when present it must be a literal OBJECT or TABLE, so a
            // COLUMN or INDEX rename adds no table.
            if (arguments.Count >= 3)
            {
                if (arguments[2] is not SqlLiteralExpr objectTypeLiteral)
                {
                    return false;
                }

                var objectType = Unquote(objectTypeLiteral.Literal.Text);
                if (!objectType.Equals(ObjectType, StringComparison.OrdinalIgnoreCase) &&
                    !objectType.Equals(TableType, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            var oldName = Unquote(oldNameLiteral.Literal.Text);
            // Only the unqualified form of the new name is kept.
            newName = TSqlQualifiedName.Unqualify(Unquote(newNameLiteral.Literal.Text));
            if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName))
            {
                return false;
            }

            oldTable = ResolveTable(ctx, oldName);
            return oldTable is not null;
        }

        private static ITableSymbol? ResolveTable(TSqlSymbolLoaderContext ctx, string oldName)
        {
            var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(oldName);
            if (table is not null)
            {
                return table;
            }

            var unqualifiedName = TSqlQualifiedName.Unqualify(oldName);
            // The second lookup runs only when removing the qualifier changes the name, which
            // avoids repeating an identical lookup.
            return unqualifiedName.Equals(oldName, StringComparison.OrdinalIgnoreCase)
                ? null
                : ctx.SymbolResolver.GetSymbol<ITableSymbol>(unqualifiedName);
        }

        private static string Unquote(string text)
        {
            // Strips surrounding whitespace and any Unicode prefix, then single quotes, then double
            // quotes, in that order.
            var trimmed = text.Trim();
            // The length check keeps trimmed[1] in range. For example, N'dbo.T' loses the N and
            // then its quotes, giving dbo.T.
            if (trimmed.Length > 1 && (trimmed[0] == 'N' || trimmed[0] == 'n') && trimmed[1] == '\'')
            {
                trimmed = trimmed.Substring(1);
            }

            return trimmed.Trim('\'').Trim('"');
        }
    }
}
