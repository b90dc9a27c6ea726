/*
 * Supplies the type-hint name for an assignment target by reading the node's type hint, but only
 * during the loader's first visit phase.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PyAssignNameLoader : PyVariableLoader<PyAssignName>
{
    protected override string GetTypeHintName(PyAssignName node, IPyLoaderContext ctx)
    {
        if (ctx.Phase == PyLoaderPhase.Visit_1)
        {
           return node.TypeHint.GetName();; 
        }
        else
        {
            // Any other phase ends here, so a caller outside Visit_1 fails at once instead of
            // getting a hint name.
            throw new InvalidOperationException("This method should be used just at Visit1");
        }
    }
}
