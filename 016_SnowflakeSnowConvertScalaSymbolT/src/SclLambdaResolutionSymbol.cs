/*
 * Lightweight type and lambda symbol that stands in for a lambda expression during resolution,
 * holding its AST node, name and parameter names. It is not meant to sit inside a scope, so
 * Connect and Rename do nothing and concrete instantiation is refused.
 */
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclLambdaResolutionSymbol(string name, IList<string> paramNames, SclExprLambda node) : ISclTypeSymbol, ISclLambdaSymbol
{
    public SclExprLambda Node { get; private set; } = node;
    public string FullName { get; set; } = name;
    public string LibraryName { get; set; }
    public string PackageName { get; set; }
    public Origin Origin { get; set; }
    public SclSymbolKind Kind { get; set; }
    public string Name { get; set; } = name;
    public UniqueId Id { get; set; }
    public ISymbolKey Key { get; set; }
    public ISclTypeSymbol ReturnType { get; private set; }
    public IList<ISclSymbol> ParameterTypes { get; private set; }
    public IList<string> ParamNames { get; set; } = paramNames;
    public bool IsConcreteFromGeneric { get; set; }

    public void Connect(Repository repository){}

    public ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo,
        ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
    {
        // Instead of a concrete symbol, an SclSymbolResolver produces an unresolved-type symbol
        // named after the lambda node's runtime type with an explanatory message; a null resolver
        // yields null, and any other resolver type fails the cast.
        return ((SclSymbolResolver)symbolResolver)?.ManageUnresolvedTypeSymbol(Node.GetType().FullName,
            "Method not supported for LambdaResolution Symbol(This symbol MUST never be inside an Scope)");
    }

    public void Rename(string newName, string newFullName){}
}
