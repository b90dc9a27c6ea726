/*
 * Declares a graph over ISymbolKey pairs. AddCall takes caller and callee keys, Store and Restore
 * take a Repository, and the queries test a pair or return a read-only collection of keys for one
 * function.
 */
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;

/// <summary>The contract of <see cref="TSqlFunctionCallCycles"/>, as its callers use it.</summary>
public interface ITSqlFunctionCallCycles
{
    void AddCall(ISymbolKey caller, ISymbolKey callee);
    void Store(Repository repository);
    void Restore(Repository repository);
    bool IsOnCycle(ISymbolKey caller, ISymbolKey callee);
    IReadOnlyCollection<ISymbolKey> GetReachableFunctions(ISymbolKey function);
}
