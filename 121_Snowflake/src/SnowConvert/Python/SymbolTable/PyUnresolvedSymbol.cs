/*
 * Placeholder for a name that could not be resolved; its naming, package and origin all come from
 * the special-error base class.
 */
using System.Diagnostics;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

[DebuggerDisplay("UnresolvedSymbol{Kind}: {Name}")]
public class PyUnresolvedSymbol : PySpecialErrorSymbol
{
    public PyUnresolvedSymbol(string name, string parentFullName, string parentPackageName, string message)
        : base(name, parentFullName, parentPackageName, message)
    {
    }
}
