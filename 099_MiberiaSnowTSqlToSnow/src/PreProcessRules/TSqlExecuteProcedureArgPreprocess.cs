/*
 * Records which EXEC statements pass a cursor as an OUTPUT argument, keyed by the argument's name
 * in the shared pre-process context. Only output arguments that are names resolving to a cursor
 * declaration without a query qualify. The list for a name is created on first use and then grows
 * as later executes are visited.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteProcedureArgPreprocess : BaseSearchAstDelegate<TSqlExecuteBody, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlExecuteBody node, TSqlPreProcessContext ctx)
        {
            foreach (var parameter in node.Parameters)
            {
                if (parameter is TSqlExecuteProcedureArg arg && arg.Output.HasValue)
                {
                    var argumentValue = arg.Value as ISqlName;
                    var cursorDeclareSymbol = argumentValue == null
                        ? null
                        : ctx.SymbolResolver.GetSymbol<ISqlCursorDeclareSymbol>(argumentValue);
                    // Skips arguments that are not names, names that resolve to no cursor
                    // declaration, and cursors declared with a query.
                    if (cursorDeclareSymbol == null || cursorDeclareSymbol.Query != null)
                    {
                        continue;
                    }

                    var cursorName = argumentValue.GetName();
                    if (!ctx.CursorVariablesUsedAsOutParameters.TryGetValue(
                        cursorName,
                        out var outParameterExecutes))
                    {
                        outParameterExecutes = new List<TSqlExecuteBody>();
                        ctx.CursorVariablesUsedAsOutParameters[cursorName] = outParameterExecutes;
                    }

                    // The body is added once per qualifying argument, so passing the same cursor
                    // twice lists the execute twice.
                    outParameterExecutes.Add(node);
                }
            }
        }
    }
}
