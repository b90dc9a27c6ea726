using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyPrimaryAtomElemUsagesLoader : PyLoaderDelegate<PyPrimaryAtomElem>
    {
        protected override void Visit3(PyPrimaryAtomElem node, IPyLoaderContext ctx)
        {
            // Only chains that contain a call are recorded; plain attribute or index access is
            // skipped.
            if (!node.Tail.Any(tail => tail is PyTailFuncCall))
            {
                return;
            }
            string currentName = node.AtomElem.GetName();
            string separator = node.GetAtomTailSeparator();
            // Function calls can be part of different nodes like collection and member access or func calls
            // Here we concatenate the names because we want to resolve fully qualified names
            foreach (var tail in node.Tail)
            {
                // Builds the chain step by step, for example "a" then "a.b" then "a.b()", so that
                // each call is looked up by its qualified prefix.
                currentName = $"{currentName}{separator}{tail.GetName()}";

                if (tail is PyTailFuncCall tailFuncCall)
                {
                    // Collect info for inferring parameter types on 'Stage Loading'
                    var symbol = ctx.SymbolResolver.GetSymbol(currentName, null);
                    // It can be a function call of a function call
                    if (symbol is PyFunctionSymbol funcCall)
                    {
                        string[] parameterTypeNames = ctx.SymbolResolver.ResolveTypes(tailFuncCall.FuncCall.Arguments.Value)
                            .Select(t => t?.FullName ?? "any")
                            .ToArray();
                        // Arguments whose type cannot be resolved are stored as "any". The usage
                        // is tagged with the iteration so that phase 4 can infer parameter types.
                        ctx.UsagesInventory.AddUsage(funcCall.FullName, parameterTypeNames, ctx.Iteration);
                    }
                }
                // Only the first step uses the atom's own separator; every later step joins with a
                // dot.
                separator = ".";
            }
        }
    }
}
