/*
 * Declares per-function state keyed by ISymbolKey. Setters record callee admissions, marks, a long
 * length bound, inlinable callees and inlining callers. Tests read that state back, and Store and
 * Restore both take a Repository.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>The contract of <see cref="TSqlFunctionFoldAdmissions"/>, as its callers use it.</summary>
public interface ITSqlFunctionFoldAdmissions
{
    void AddCalleeAdmission(ISymbolKey functionSymbolKey, TSqlFunctionCalleeAdmission admission);
    void Store(Repository repository);
    void Restore(Repository repository);
    void MarkInlineCallable(ISymbolKey functionSymbolKey);
    void MarkReadsNoQuery(ISymbolKey functionSymbolKey);
    void SetResultLengthBound(ISymbolKey functionSymbolKey, long bound);
    void MarkResultWithinDeclaredLength(ISymbolKey functionSymbolKey);
    void MarkRaiseFree(ISymbolKey functionSymbolKey);
    bool HoldsLengthObligations(ISymbolKey functionSymbolKey);
    bool IsAdmittedOnCallees(ISymbolKey functionSymbolKey);
    bool IsAdmittedQueryReader(ISymbolKey functionSymbolKey);
    /// <summary>
    /// Takes the recorded FunctionTargetTransformation and returns one of the same type.
    /// </summary>
    FunctionTargetTransformation ResolvePattern( ISymbolKey functionSymbolKey, FunctionTargetTransformation recordedPattern);
    void RegisterInlinableCallee(ISymbolKey functionSymbolKey, TSqlInlinableScalarUdf callee);
    /// <summary>
    /// With NotNullWhen(true), callee is known to be non-null only after a true return, so check
    /// the bool before using it.
    /// </summary>
    bool TryGetInlinableCallee( ISymbolKey functionSymbolKey, [NotNullWhen(true)] out TSqlInlinableScalarUdf? callee);
    void AddInliningCaller(ISymbolKey functionSymbolKey, IReadOnlyCollection<ISymbolKey> callees);
    bool IsInliningWithdrawn(ISymbolKey functionSymbolKey);
}
