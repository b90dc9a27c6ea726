/*
 * Loads the star target of a PyWithItem as a variable. GetVariableNames yields one entry for the
 * target's name, or none when the target or its name is missing or empty, in which case no symbol
 * is opened. Visit1 and both exit hooks are inherited. Visit2 is overridden so that the type
 * update is driven by the item's expression instead of the item node, and the returned symbol is
 * then opened.
 */
using System;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyAsStarTargetLoader : PyVariableLoader<PyWithItem>
    {
        protected override void
        Visit2(PyWithItem node, IPyLoaderContext ctx)
        {
            var varNames = GetVariableNames(node);
            foreach (var varInfo in varNames)
            {
                var scope = ctx.UpdateTypeFullName(node.Expr, varInfo);
                ctx.Open(scope, IsScope);
            }
        }

        protected override PyVariableInfo[]
        GetVariableNames(PyWithItem node)
        {
            var starTargetName = node.StarTarget.Value?.GetName();
            if (!string.IsNullOrEmpty(starTargetName))
            {
                return new PyVariableInfo[] { BuildVariableInfo(starTargetName) };
            }

            return new PyVariableInfo[0];
        }

        protected override string
        GetTypeHintName(PyWithItem node, IPyLoaderContext ctx)
        {
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                return null;
            }
            throw new InvalidOperationException("This method should be used just at Visit1");
        }
    }
}
