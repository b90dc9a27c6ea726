/*
 * Gives the default EWI replacer the symbol of a dot-name tail, such as the .builder or .write
 * member in a chain. The tail is resolved within its enclosing expression so that member access
 * receives the inherited pyspark EWI check.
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
/// Processes the Pyspark <see cref="PyTailDotName"/> with EWIs
/// </summary>
[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PySCTailAtomDotNameReplacer : PySCDefaultEwiReplacer<PyTailDotName>
{
    protected override IPySymbol GetSymbol<T>(T node, IPySclReplacerContext ctx)
    {
        // Uses the first PyPrimary in ctx.Parents as the enclosing chain. Without one, null is
        // passed as the parent and resolution works on the tail alone.
        var primary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node as PyTailDotName, primary);
        return symbol;
    }
}
