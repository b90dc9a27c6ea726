/*
 * Gives the default EWI replacer the symbol of a function call, resolved within the expression
 * chain it belongs to. That lets the inherited pyspark-prefix and EWI checks apply to calls such
 * as df.select(...).
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

/// <summary>
/// Processes the Pyspark FuncCall with EWIs
/// </summary>
[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCFunCallReplacer : PySCDefaultEwiReplacer<PyFuncCall>
{
    protected override IPySymbol GetSymbol<T>(T node, IPySclReplacerContext ctx)
    {
        // Takes the first PyPrimary found in ctx.Parents as the call's enclosing chain. When there
        // is none, null is passed as the parent.
        var primary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        // The symbol is resolved with the chain as parent, so the same method name maps to
        // different full names depending on what it is called on.
        var funcCallSymbol = ctx.PySymbolResolver.GetSymbolWithParent(node as PyFuncCall, primary);
        return funcCallSymbol;
    }
}
