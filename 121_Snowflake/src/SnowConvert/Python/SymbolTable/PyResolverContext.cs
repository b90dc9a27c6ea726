using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Per-resolution state: the node being resolved from, the current symbol, and the symbols already
/// visited.
/// </summary>
public class PyResolverContext
{
    public IPyCompound? SourceNode { get; }

    public IPySymbol? CurrentSymbol { get; set; }

    /// <summary>
    /// Symbols reached so far during this resolution.
    /// </summary>
    public IList<IPySymbol> VisitedSymbols { get; } =
        new List<IPySymbol>();

    /// <summary>
    /// This represents the generic type concrete names for its parameters.
    /// Given the classes:
    /// <code>
    /// A(Generic[K,V])
    /// B(A[int,str])
    /// </code>
    /// In order to resolve types of symbols in class B, we need to assign concrete types {K=int,V=str}.
    /// When visiting an instance of A(Generic[K,V]) we get [&quot;int&quot;,&quot;str&quot;]
    /// </summary>
    public string[]? ConcreteTypeParameterNames { get; set; }

    public PyResolverContext(IPyCompound? sourceNode = null)
    {
        SourceNode = sourceNode;
    }
}
