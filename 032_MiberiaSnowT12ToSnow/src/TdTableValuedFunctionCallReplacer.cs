/*
 * Handles table-valued function calls. A call accepted by the shared common replacer is re-emitted
 * under a name resolved through the built-in function mappings. Any other call is left unchanged
 * and only gets an issue decoration when the symbol resolver knows it as neither a function nor a
 * procedure.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTableValuedFunctionCallReplacer : TdSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, T12ToSnowReplacerContext>
    {
        private readonly TdBuiltInFunctionMappings Mappings;
        private readonly TableValuedFunctionCallCommonReplacer CommonReplacer;

        [ImportingConstructor]
        public TdTableValuedFunctionCallReplacer(
            [Import(AllowDefault = true)] TdBuiltInFunctionMappings mappings,
            TableValuedFunctionCallCommonReplacer commonReplacer)
        {
            Mappings = mappings;
            CommonReplacer = commonReplacer;
        }

        protected override SqlTableValuedFunctionCall NewNode(SqlTableValuedFunctionCall node, T12ToSnowReplacerContext ctx)
        {
            var commonReplacer = CommonReplacer;
            if (commonReplacer.IsApplicable(node, ctx))
            {
                var mappedFunctionName = commonReplacer.GetMappedFunctionName(node, ResolveTargetName);
                var name = Sql.SingleNameExpr((SqlIdent)mappedFunctionName);
                // The common replacer builds the target call; the name it is given comes from
                // ResolveTargetName.
                return commonReplacer.EmitSfTableValuedFunctionCall(node, name);
            }

            var functionName = node.Name.GetName();
            var isFunction = ctx.SymbolResolver.IsFunction(functionName);
            var isProcedure = ctx.SymbolResolver.IsProcedure(functionName);
            // Known functions and procedures pass through silently; in both branches this path
            // returns the same node.
            if (!isFunction && !isProcedure)
            {
                EwiProcessor.AddEwiDecoration(node, ctx,
                    IssueName.TableValuedFunctionUnknown, CommentPos.Start);
            }

            return node;
        }

        private string ResolveTargetName(string name)
        {
            // Comparing with true covers a null Mappings as well as a missing entry, and both give
            // null.
            if (Mappings?.FunctionsMappings.TryGetValue(name, out var mapping) == true)
            {
                return mapping.targetFunction;
            }
            return null;
        }
    }
}
