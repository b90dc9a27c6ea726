/*
 * Opens and closes the per-function state that the other preprocess steps fill in while a CREATE
 * FUNCTION subtree is walked. BeforeChildren resets the flags and the unsupported-element list,
 * the steps inside the function narrow them, and ExitNode stores the outcome as decorations on the
 * function node and then resets the state for the next function.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlCreateFunctionPreProcess : BaseSearchAstDelegate<SqlCreateFunction, PreProcessContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.High; }

        protected override void BeforeChildren(SqlCreateFunction node, PreProcessContext ctx)
        {
            ctx.IsInsideFunction = true;
            ctx.ToSnowScriptUdf = true;
            ctx.ToSqlExpressionUdf = true;
            ctx.HasUnresolvedFunctionCall = false;
            ctx.UnsupportedSsUdfElements = [];
            // Undefined lets the first inner step that picks a target win, since several steps act
            // only while the target is still Undefined.
            ctx.FunctionTargetTransformation = FunctionTargetTransformation.Undefined;
        }

        protected override void ExitNode(SqlCreateFunction node, PreProcessContext ctx)
        {
            ctx.IsInsideFunction = false;
            ctx.ToSnowScriptUdf = true;
            ctx.ToSqlExpressionUdf = true;
            ctx.HasUnresolvedFunctionCall = false;
            node.SetDecorationFunctionTargetTransformation(ctx.ItemInstance, ctx.FunctionTargetTransformation);
            node.SetSsUdfUnsupportedElementsList([.. ctx.UnsupportedSsUdfElements], ctx.ItemInstance);
            ctx.UnsupportedSsUdfElements = [];

            // The target is also recorded per function symbol key unless custom function
            // resolution is on; TryAdd keeps the first entry for a key, and the step is skipped
            // when the dictionary is null.
            var symbol = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IFunctionSymbol>(node);
            if (symbol is not null && !ctx.IsCustomFunctionResolution())
            {
                ctx.UserDefinedFunctionTargetTransformation?.TryAdd(symbol.Key.Key, ctx.FunctionTargetTransformation);
            }

            ctx.FunctionTargetTransformation = FunctionTargetTransformation.Undefined;
        }
    }
}
