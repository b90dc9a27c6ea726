/*
 * Loads the name of a PyExprAsName node as a variable using all of the base loader's hooks. Its
 * type-hint override, like the base one, gives no hint in Visit_1 and throws in any other phase.
 */
using System;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyExprAsNameLoader : PyVariableLoader<PyExprAsName>
    {
        protected override string
        GetTypeHintName(PyExprAsName node, IPyLoaderContext ctx)
        {
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                return null;
            }
            throw new InvalidOperationException("This method should be used just at Visit1");
        }
    }
}
