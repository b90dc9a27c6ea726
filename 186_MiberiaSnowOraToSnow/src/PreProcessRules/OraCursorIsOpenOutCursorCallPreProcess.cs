/*
 * Treats a procedure call that passes a local cursor variable to an OUT or IN OUT cursor parameter
 * as an open of that cursor. The rule resolves the callee's parameter symbols and maps each
 * parameter to an argument position. For each qualifying parameter it records an open whose node
 * is the cursor name itself and whose ordinal is that of the call statement. Calls with no
 * argument list, or with no parameter symbols, record nothing.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenOutCursorCallPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlProcedureCall node, OraPreprocessContext ctx)
        {
            var arguments = node.ParameterList.Value?.Arguments;
            // A call without a parameter list has nothing that could receive a cursor.
            if (arguments is null)
            {
                return;
            }

            var parameterSymbols = GetParameterSymbols(node, ctx);
            // With no parameter symbols there is nothing to match the arguments against.
            if (parameterSymbols.Count == 0)
            {
                return;
            }

            // The map goes from parameter name to argument position, so both positional and named
            // arguments can be looked up by the parameter's name.
            var argumentIndexes = SymbolUtils.GetArgumentIndexes(arguments, parameterSymbols);
            foreach (var parameterSymbol in parameterSymbols)
            {
                if (GetOutCursorArgumentName(parameterSymbol, arguments, argumentIndexes, ctx) is not { } cursorName)
                {
                    continue;
                }

                if (OraCursorIsOpenScopeResolver.TryResolve(ctx, cursorName, out var scopeUsage, out var entityKey))
                {
                    // The statement is located once for each qualifying parameter, so a call that
                    // passes two cursors records two opens with the same ordinal.
                    var (statementOrdinal, _) = OraCursorIsOpenStatementLocator.Locate(node, ctx);
                    // There is no OPEN statement here, so the cursor name node stands in as the
                    // recorded open node, and that is the node the finalizer later tags.
                    scopeUsage.RecordOpen(entityKey, cursorName, cursorName,
                        isOpenFor: false, statementIndex: statementOrdinal);
                }
            }
        }

        /// <summary>
        /// Resolves the callee's parameters while the resolver's CurrentSchema is temporarily set
        /// to the implicit schema if it was null or empty.
        /// </summary>
        private static List<IParameterSymbol> GetParameterSymbols(OraPlProcedureCall node, OraPreprocessContext ctx)
        {
            // Fall back to the implicit schema while resolving the callee when
            // no current schema is set; the previous schema is restored after.
            var previousSchema = ctx.SymbolResolver.CurrentSchema;
            if (string.IsNullOrEmpty(previousSchema))
            {
                ctx.SymbolResolver.CurrentSchema = ctx.CurrentImplicitSchema;
            }

            try
            {
                return SymbolUtils.GetProcedureParameterSymbols(ctx, node, out _);
            }
            finally
            {
                // Restoring in finally leaves the resolver's schema unchanged even if symbol
                // lookup throws.
                ctx.SymbolResolver.CurrentSchema = previousSchema;
            }
        }

        private static ISqlName? GetOutCursorArgumentName(
            IParameterSymbol parameterSymbol,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Dictionary<string, int> argumentIndexes,
            OraPreprocessContext ctx)
        {
            // IN parameters, and parameters that are not cursors, can never count as opening the
            // caller's cursor.
            if (parameterSymbol.Mode is not (ParameterModeKind.Out or ParameterModeKind.InOut)
                || !parameterSymbol.IsCursor(ctx.SymbolResolver))
            {
                return null;
            }

            // Guards against a parameter with no matching argument, and against an index outside
            // the argument sequence.
            if (!argumentIndexes.TryGetValue(parameterSymbol.Name, out var index)
                || index < 0
                || index >= arguments.Count)
            {
                return null;
            }

            if (OraCursorIsOpenOutCursorArguments.GetCursorName(arguments[index]) is not { } cursorName)
            {
                return null;
            }

            // Only an argument that resolves to a local variable of cursor type qualifies; any
            // other symbol yields null.
            var localCursorSymbol = ctx.SymbolResolver
                .GetSymbol<ILocalVariableSymbol>(cursorName.GetName(NameFormat.DEFAULT));
            if (localCursorSymbol is null || !localCursorSymbol.IsCursor(ctx.SymbolResolver))
            {
                return null;
            }

            return cursorName;
        }
    }
}
