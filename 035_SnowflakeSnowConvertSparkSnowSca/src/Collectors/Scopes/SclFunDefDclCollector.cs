/*
 * Opens a resolver scope for each function definition or declaration, named by its signature so
 * overloads with different parameter types get different names. The name is the function name
 * followed by its parameter types, each replaced by the full name of its resolved type symbol when
 * the resolver finds one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclFunDefDclCollector : SclCollectorScopeBase<ISclFunDefDcl>
    {
        protected override void OpenScope(ISclFunDefDcl node, IPySclCollectorContext ctx)
        {
            var functionFullyQualifiedName = GetFunctionFullyQualifiedName(node, ctx);
            OpenScope(functionFullyQualifiedName, ctx);
        }

        private string GetFunctionFullyQualifiedName(ISclFunDefDcl node, IPySclCollectorContext ctx)
        {
            var functionName = node.GetName();
            var parameterTypeFullNames = GetJoinedParams(node.GetParamTypes(), ctx);
            // If Int resolves to scala.Int and Foo does not resolve, def f(x: Int, y: Foo) gives
            // f(scala.Int,Foo). A function without parameters gives f().
            return $"{functionName}({parameterTypeFullNames})";
        }

        private string GetJoinedParams(string[] parameterTypeNames, IPySclCollectorContext ctx)
        {
            var parameterTypeFullNames = new List<string>();
            foreach (var parameterTypeName in parameterTypeNames)
            {
                var parameterType = ctx.SclSymbolResolver.GetSymbol(parameterTypeName, true);
                // An unresolved type keeps its written name instead of failing the open.
                parameterTypeFullNames.Add(parameterType?.FullName ?? parameterTypeName);
            }
            return string.Join(",", parameterTypeFullNames);
        }
    }
}
