/*
 * Placeholder for a type that could not be resolved, usable wherever a type symbol is expected and
 * never generic.
 */
using System.Diagnostics;

namespace Snowflake.SnowConvert.Python.SymbolTable;

[DebuggerDisplay("UnresolvedSymbol{Kind}: {Name}")]
public class PyUnresolvedTypeSymbol : PySpecialErrorSymbol, IPyTypeSymbol
{
    public PyUnresolvedTypeSymbol(string name, string parentFullName, string parentPackageName, string message)
        : base(name, parentFullName, parentPackageName, message)
    {
    }

    public bool IsGeneric => false;
}
