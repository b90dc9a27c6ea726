/*
 * Base class for rewriting cursor definitions; it declares no NewNode of its own and instead sets
 * up and clears shared context state around the children of each definition. BeforeChildren marks
 * the context as inside a cursor and records the name in the innermost local cursor scope. It then
 * looks up the cursor symbol to fill the parameter and column symbol lists, stores the bind lists
 * by declaration position, reads the fetch-record decorations, and only after that opens the
 * cursor's own scope. AfterChildren clears the fetch-record names and flags and closes the scope
 * of a compound original node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.PreProcessRules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraToSSCursorReplacer : OraToSSSingleReplaceAstDelegate<OraPlCursorDefinition, ISqlDeclarationItem, OraToSnowContext>
    {
        protected override void AfterChildren(OraPlCursorDefinition node, OraToSnowContext ctx)
        {
            base.AfterChildren(node, ctx);
            ctx.CursorFetchRecordFieldNames = null;
            ctx.CursorFetchRecordFlags = OraCursorFetchRecordFlags.None;

            // The scope is closed only when the context's original node is an ICompound, which
            // TryCloseScope then receives as the scope owner.
            if (ctx.OriginalNode is ICompound original)
            {
                ctx.TryCloseScope(original);
            }
        }

        protected override void BeforeChildren(
            OraPlCursorDefinition node,
            OraToSnowContext ctx)
        {
            ctx.IsInCursor = true;

            // The name is recorded only when a local cursor name scope is on the stack; for
            // example, cursor c1 adds C1 to that scope.
            if (ctx.LocalCursorNameScopes.TryPeek(out var scope))
            {
                scope.Add(node.CursorNameParameters.CursorName.GetName(NameFormat.UpperCase));
            }

            // The key uses the quoted-or-upper-case form, the same form GetParameters uses for
            // parameter names.
            var cursorKey = SqlSymbolKeyFactory.Instance.CreateKey(node.CursorNameParameters.CursorName.GetName(NameFormat.QuotedOrUpperCase));

            // The lists are created fresh for each definition, so a cursor without parameters
            // starts with empty lists instead of those of the previous cursor.
            ctx.ParameterSymbols = new List<IParameterSymbol>();
            ctx.ParameterList = new List<IParameterSymbol>();
            ctx.ColumnSymbols = new List<IColumnSymbol>();

            var cursorParameters = node.CursorNameParameters.CursorParameters;
            if (cursorParameters.HasValue)
            {
                var declParams = cursorParameters.Value.CursorParameters.ToList();
                ctx.ParameterSymbols = GetCursorParameterSymbols(declParams, ctx, cursorKey);
            }

            // Record the cursor's bind lists keyed by the start position of its original declaration.
            if (OraCursorDeclarationLocator.TryGetDeclarationSite(node, ctx.CurrentFileLocator, out int declStart))
            {
                // When no declaration site is found nothing is recorded, and a second definition
                // with the same start position overwrites the entry.
                ctx.CursorBindLists[declStart] = new OraCursorBindList(ctx.ParameterSymbols, ctx.ParameterList);
            }

            var decoratedCursorModes = OraDecorations.GetDecorationCursorColumnsToObjectConstruct(node, ctx.ItemInstance);

            // A cursor with parameters that is used in a cursor FOR loop or fetched into variables reads its
            // columns as an object (sc_cursor_record): only then does the FOR loop rebind its record from it.
            if (((decoratedCursorModes & CursorUsages.Loop) != CursorUsages.None ||
                 (decoratedCursorModes & CursorUsages.FetchVariable) != CursorUsages.None) && ctx.ParameterSymbols.Count > 0)
            {
                // This code only ever sets the flag to true. For example, Loop usage with two
                // parameters sets it, while Loop usage with zero parameters leaves the earlier
                // value unchanged.
                ctx.IsInCursorForLoop = true;
            }

            ctx.CursorFetchRecordFieldNames = OraDecorations.GetCursorFetchRecordFieldNames(node, ctx.ItemInstance);
            ctx.CursorFetchRecordFlags = OraDecorations.GetCursorFetchRecordFlags(node, ctx.ItemInstance);
            // Each column symbol gets the resolver's root scope injected before it is stored for
            // the child rewrites.
            ctx.ColumnSymbols = GetColumnSymbols(ctx, cursorKey);

            // Runs last so the GetSymbol lookups above resolve in the scopes that enclose the
            // cursor, not inside the cursor's own scope.
            OpenCursorScopeAfterEnclosingLookups(ctx, node);
        }

        /// <summary>
        /// Opens the lexical scope of the cursor definition.
        /// </summary>
        private void OpenCursorScopeAfterEnclosingLookups(OraToSnowContext ctx, OraPlCursorDefinition node)
        {
            ctx.TryOpenScope(node);
        }



        private static void GetParameters(
            List<SqlParameterDeclaration> parameters,
            SqlCursorDeclareSymbol calledCursorSymbol,
            Action<IParameterSymbol, int> callback)
        {
            // idx counts declaration order from zero. GetCursorParameterSymbols ignores it but
            // appends the parameters in that same order.
            var idx = 0;
            foreach (var item in parameters)
            {
                // Each declared parameter name is looked up in the cursor symbol's own table by
                // its quoted-or-upper-case key.
                callback((IParameterSymbol)calledCursorSymbol.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(item.Name.Value.GetName(NameFormat.QuotedOrUpperCase))), idx++);
            }
        }

        private static List<IParameterSymbol> GetCursorParameterSymbols(List<SqlParameterDeclaration> parameters, ISymbolResolverContext ctx, ISymbolKey key)
        {
            // A missing resolver, or a symbol that is not a cursor declaration, yields an empty
            // list.
            var cursorSymbol = ctx.SymbolResolver?.GetSymbol(key);
            List<IParameterSymbol> cursorSymbols = [];

            if (cursorSymbol is SqlCursorDeclareSymbol calledCursorSymbol)
            {
                GetParameters(parameters, calledCursorSymbol, (parameter, index) =>
                {
                    cursorSymbols.Add(parameter);
                });
            }
            return cursorSymbols;
        }

        private static List<IColumnSymbol> GetColumnSymbols(ISymbolResolverContext ctx, ISymbolKey key)
        {
            var cursorSymbol = ctx.SymbolResolver?.GetSymbol(key);
            var result = new List<IColumnSymbol>();
            // Only cursors with a query add columns, and the query's symbols that are not columns
            // are skipped.
            if (cursorSymbol is ISqlCursorDeclareSymbol cursorDeclareSymbol && cursorDeclareSymbol.Query != null)
            {
                var rootScope = GetRootScope(ctx.SymbolResolver);
                foreach (var column in cursorDeclareSymbol.Query.Symbols)
                {
                    if (column is IColumnSymbol cSymbol)
                    {
                        InjectRoot(cSymbol, rootScope);
                        result.Add(cSymbol);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the outermost scope on the resolver's <c>ScopeStack</c>, or null when the
        /// resolver or its stack is missing or empty.
        /// </summary>
        private static IScope? GetRootScope(ISymbolResolver resolver)
        {
            var stack = resolver?.ScopeStack;
            // The property pattern also rejects a null stack, so no separate null check is needed.
            return stack is { Count: > 0 } ? stack.Last().Item1 : null;
        }

        private static void InjectRoot(IColumnSymbol column, IScope? rootScope)
        {
            // A null root, or a column that is not root-aware, is left unchanged.
            if (rootScope != null && column is IRootAwareScope aware)
            {
                aware.SetRoot(rootScope);
            }
        }
    }
    
}
