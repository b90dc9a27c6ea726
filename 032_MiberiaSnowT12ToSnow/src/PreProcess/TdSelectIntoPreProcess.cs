/*
 * Marks select-list columns whose matching INTO target is a local variable declared with a default
 * value, so later steps can add a COALESCE for them. Arguments and columns are paired by position.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSelectIntoPreProcess
        : BaseSearchAstDelegate<TdSelectBody, T12PreProcessContext>
    {
        protected override void Visit(TdSelectBody node, T12PreProcessContext ctx)
        {
            if (node.IntoClause is not null)
            {
                ProcessIntoClauseArguments(node, ctx);
            }
        }

        private static void ProcessIntoClauseArguments(TdSelectBody node, T12PreProcessContext ctx)
        {
            var arguments = node.IntoClause!.Arguments;
            var columns = node.Columns;

            // Argument i is paired with columns[i]. For example, in SELECT a, b INTO :x, :y,
            // argument y is paired with column b. Arguments that are not SqlArgument are skipped,
            // but they still use up their position.
            for (var i = 0; i < arguments.Count; i++)
            {
                if (arguments[i] is not AnsiSql.AST.SqlArgument argument)
                {
                    continue;
                }

                var singleNameExpr = TdBindingManager.Instance.GetSingleNameExpression(argument.Expr);
                var sym = ctx.SymbolResolver.GetSymbol<Miberia.Common.SymbolTable.Interfaces.ISymbol>(singleNameExpr);
                // Only local variables with a non-null default qualify. Parameters, unresolved
                // names and variables without a default are left alone.
                if (sym is LocalVariableSymbol { DefaultValue: not null })
                {
                    TdDecorations.SetDecorationShouldAddCoalesceFunction(columns[i], ctx.ItemInstance, argument);
                }
            }
        }
    }
}
