/*
 * Adds replacer-side scope handling to the symbol resolver context: the result node is passed by
 * ref, so closing a scope can swap it, and semantic errors go through an EWI processor.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public interface IReplacerSymbolResolverContext : ISymbolResolverContext
{
    void TryCloseScope<TResult>(ICompound node, ref TResult result, IEwiProcessor ewiProcessor)
        where TResult : class, ICompound;
    void AddSemanticError<TResult>(ICompound node, TResult result, IEwiProcessor ewiProcessor, string scopeName)
        where TResult : class, ICompound;
}
