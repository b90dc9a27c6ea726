/*
 * Decides which scope collects the %ISOPEN usage for a cursor name, and under what key. While
 * walking ctx.GetParents(), the first routine body met ends the walk and becomes the accumulator;
 * if none is met, the last PL/SQL block met is used. The first scope met whose declare section
 * names the cursor becomes the declaring scope. The usage object is created on the accumulator on
 * first use and reused afterwards.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    internal static class OraCursorIsOpenScopeResolver
    {
        public static bool TryResolve(
            OraPreprocessContext ctx,
            ISqlName cursorName,
            [NotNullWhen(true)] out OraCursorIsOpenScopeUsage? scopeUsage,
            [NotNullWhen(true)] out string? entityKey)
        {
            scopeUsage = null;
            entityKey = null;
            // When ctx.ShouldMigrateToSnowScript is false, nothing is tracked.
            if (!ctx.ShouldMigrateToSnowScript)
            {
                return false;
            }

            var (accumulatorScope, declaringScope) = ResolveScopes(ctx, cursorName);
            if (accumulatorScope is null)
            {
                return false;
            }
            // An undeclared name is tracked only if it is an OUT parameter; its key is then the
            // bare name.
            if (declaringScope is null && !cursorName.IsOutParameter(ctx.SymbolResolver))
            {
                return false;
            }

            scopeUsage = GetOrCreateUsageOn(accumulatorScope, ctx);
            entityKey = BuildEntityKey(scopeUsage, cursorName, accumulatorScope, declaringScope);
            return true;
        }

        private static OraCursorIsOpenScopeUsage GetOrCreateUsageOn(ICompound scope, OraPreprocessContext ctx)
        {
            var scopeUsage = OraDecorations.GetCursorIsOpenUsage(scope, ctx.ItemInstance);
            if (scopeUsage is null)
            {
                scopeUsage = new OraCursorIsOpenScopeUsage();
                OraDecorations.SetCursorIsOpenUsage(scope, ctx.ItemInstance, scopeUsage);
            }
            return scopeUsage;
        }

        private static string BuildEntityKey(
            OraCursorIsOpenScopeUsage scopeUsage,
            ISqlName cursorName,
            ICompound accumulatorScope,
            ICompound? declaringScope)
        {
            var name = cursorName.GetName(NameFormat.DEFAULT);
            // Example: cursor c declared in the routine itself gets the key "c", while a c
            // declared in an inner block gets "n|c", where n is that block's ordinal in the usage.
            // This keeps two same-named cursors as separate entries.
            if (declaringScope is null || ReferenceEquals(declaringScope, accumulatorScope))
            {
                return name;
            }

            var declaringScopeOrdinal = scopeUsage.GetDeclaringScopeOrdinal(declaringScope);
            // Invariant culture keeps the ordinal's formatting independent of the current culture.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{declaringScopeOrdinal}|{name}");
        }

        private static (ICompound? AccumulatorScope, ICompound? DeclaringScope) ResolveScopes(
            OraPreprocessContext ctx,
            ISqlName cursorName)
        {
            OraPlSqlBlock? containingBlock = null;
            ICompound? declaringScope = null;

            foreach (var ancestor in ctx.GetParents())
            {
                if (ancestor is OraPlProcedureDeclareSectionBody routine)
                {
                    // The routine is checked only if no block has matched yet, so the first
                    // declaration found along the walk wins.
                    if (declaringScope is null && ScopeDeclaresCursor(routine, cursorName))
                    {
                        declaringScope = routine;
                    }
                    // A routine body always ends the search, so nothing above it is considered.
                    return (routine, declaringScope);
                }

                if (ancestor is not OraPlSqlBlock block)
                {
                    continue;
                }

                containingBlock = block;
                if (declaringScope is null && ScopeDeclaresCursor(block, cursorName))
                {
                    declaringScope = block;
                }
            }

            return (containingBlock, declaringScope);
        }

        private static bool ScopeDeclaresCursor(ICompound scope, ISqlName cursorName)
        {
            var declarationItems = GetDeclarationItemList(scope);
            if (declarationItems is null)
            {
                return false;
            }

            var name = cursorName.GetName(NameFormat.DEFAULT);
            foreach (var child in declarationItems.Children())
            {
                // Only cursor definitions and variable declarations count, and for a variable
                // declaration only the first declared name is compared.
                var declaredName = (child is SqlDeclarationItemWithSemiColon declarationWithSemiColon)
                    ? declarationWithSemiColon.Item switch
                    {
                        OraPlCursorDefinition cursor => cursor.CursorNameParameters?.CursorName?.GetName(NameFormat.DEFAULT),
                        OraPlVariableDeclaration variableDeclaration => variableDeclaration.VariablesNames?.Names?.First?.GetName(NameFormat.DEFAULT),
                        _ => null,
                    }
                    : null;
                // Names match case-insensitively, so C and c are the same cursor.
                if (declaredName is not null && string.Equals(declaredName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the declare section of either scope kind, returning null when it is absent or does
        /// not hold a declaration item list.
        /// </summary>
        private static SqlDeclarationItemList? GetDeclarationItemList(ICompound scope)
            => scope switch
            {
                OraPlSqlBlock { DeclareSection: { HasValue: true, Value: { } declareStatement } }
                    => declareStatement.Value.Value as SqlDeclarationItemList,
                OraPlProcedureDeclareSectionBody { DeclareSection: { HasValue: true, Value: SqlDeclareStatement declareStatement } }
                    => declareStatement.Value.Value as SqlDeclarationItemList,
                _ => null,
            };
    }
}
