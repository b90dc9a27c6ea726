/*
 * Abstract search context holding a symbol resolver, view and function dependency graphs and the
 * current item, all settable; SymbolExists checks a name through the resolver.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Utils.Graph;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common;
public abstract class DependenciesExtractorContext
    : SearchContext
{
    protected DependenciesExtractorContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
    }

    public IAnsiSymbolResolver SymbolResolver { get; set; }
    public IDirectedGraph<string> ViewDependencyGraph { get; set; }
    public FunctionDependenciesGraph FunctionDependencyGraph { get; set; }
    public IDecorable ItemInstance { get; set; }

    public bool SymbolExists(string name)
    {
        // With no resolver set, the null-conditional call yields null, so the method returns false
        // rather than throwing.
        var symbol = SymbolResolver?.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name));
        return symbol != null;
    }
}
