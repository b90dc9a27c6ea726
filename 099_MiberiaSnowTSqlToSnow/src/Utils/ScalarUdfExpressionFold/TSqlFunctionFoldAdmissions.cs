/*
 * Keeps per-function admission facts for SQL Server scalar user-defined functions, keyed by
 * symbol, and saves them to or merges them back from a repository. The admitted set is a fixed
 * point over the recorded callee admissions. A function enters it only when each callee it depends
 * on is inline-callable, and its truncated, queried and path-query callees carry the matching
 * marks. Every setter of a fact that the fixed point reads clears the cached set, and the next
 * query rebuilds it under a lock. ResolvePattern combines that set with the inlining-caller
 * records to choose the transformation for a call.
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

/// <summary>
/// Function-symbol keyed admission state for SQL Server user-defined functions.
/// The containers are concurrent because translation reads them while
/// the state can still be stored into the same repository.
/// </summary>
[Export(typeof(ITSqlFunctionFoldAdmissions))]
[Export(typeof(ILineageCheckpointState))]
public class TSqlFunctionFoldAdmissions : ITSqlFunctionFoldAdmissions, ILineageCheckpointState
{
    /// <summary>
    /// Store writes each container under one of these names and Restore looks it up by the same
    /// name, so renaming one leaves state saved under the old name unread.
    /// </summary>
    public const string AdmissionsItemName = "Lineage/TSqlFunctionFold/Admissions";
    public const string InlineCallablesItemName = "Lineage/TSqlFunctionFold/InlineCallables";
    public const string ResultLengthBoundsItemName = "Lineage/TSqlFunctionFold/ResultLengthBounds";
    public const string ResultsWithinDeclaredLengthItemName = "Lineage/TSqlFunctionFold/ResultsWithinDeclaredLength";
    public const string RaiseFreeFunctionsItemName = "Lineage/TSqlFunctionFold/RaiseFreeFunctions";
    public const string InlinableCalleesItemName = "Lineage/TSqlFunctionFold/InlinableCallees";
    public const string InliningCallersItemName = "Lineage/TSqlFunctionFold/InliningCallers";
    public const string QueryFreeFunctionsItemName = "Lineage/TSqlFunctionFold/QueryFreeFunctions";

    private readonly ConcurrentDictionary<ISymbolKey, TSqlFunctionCalleeAdmission> calleeAdmissions
        = new();

    /// <summary>
    /// The byte values are always 0 and never read, so these dictionaries serve as concurrent sets
    /// where only key membership matters.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, byte> inlineCallables = new();
    private readonly ConcurrentDictionary<ISymbolKey, byte> queryFreeFunctions = new();
    /// <summary>
    /// Upper bound on a function's result length; Fits adds these bounds for each callee of a
    /// length obligation.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, long> resultLengthBounds = new();
    private readonly ConcurrentDictionary<ISymbolKey, byte> resultsWithinDeclaredLength = new();
    private readonly ConcurrentDictionary<ISymbolKey, byte> raiseFreeFunctions = new();
    private readonly ConcurrentDictionary<ISymbolKey, TSqlInlinableScalarUdf> inlinableCallees = new();
    /// <summary>
    /// Maps a caller to the callees it inlines; an entry whose callees fail IsInliningAdmitted
    /// counts as withdrawn inlining.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, List<ISymbolKey>> inliningCallers = new();

    /// <summary>
    /// Cached admitted set. It is computed once and discarded whenever
    /// the admission state changes.
    /// </summary>
    private HashSet<ISymbolKey>? admittedFunctions;

    private readonly object admissionLock = new();

    [ImportingConstructor]
    public TSqlFunctionFoldAdmissions()
    {
    }

    public void AddCalleeAdmission(ISymbolKey functionSymbolKey, TSqlFunctionCalleeAdmission admission)
    {
        // A later admission replaces the earlier one, and the cache is cleared because this
        // function and any function calling it may change status.
        calleeAdmissions[functionSymbolKey] = admission;
        InvalidateAdmissions();
    }

    public void Store(Repository repository)
    {
        // The concurrent dictionaries are copied into plain dictionaries and lists, and the
        // set-like containers are saved as key lists only.
        repository.Store(AdmissionsItemName, calleeAdmissions.ToDictionary(
            function => function.Key,
            function => function.Value));
        repository.Store(InlineCallablesItemName, inlineCallables.Keys.ToList());
        repository.Store(QueryFreeFunctionsItemName, queryFreeFunctions.Keys.ToList());
        repository.Store(ResultLengthBoundsItemName, resultLengthBounds.ToDictionary(
            function => function.Key,
            function => function.Value));
        repository.Store(ResultsWithinDeclaredLengthItemName, resultsWithinDeclaredLength.Keys.ToList());
        repository.Store(RaiseFreeFunctionsItemName, raiseFreeFunctions.Keys.ToList());
        repository.Store(InlinableCalleesItemName, inlinableCallees.ToDictionary(
            function => function.Key,
            function => function.Value));
        // Each callee list is copied, so the repository receives lists separate from the ones held
        // here.
        repository.Store(InliningCallersItemName, inliningCallers.ToDictionary(
            function => function.Key,
            function => function.Value.ToList()));
    }

    public void Restore(Repository repository)
    {
        // Restore merges rather than replaces, so an item missing from the repository leaves its
        // container as it was, and restored keys overwrite existing ones.
        if (LineageCheckpoint.TryRetrieve(repository, AdmissionsItemName, out Dictionary<ISymbolKey, TSqlFunctionCalleeAdmission>? admissions))
        {
            foreach ((ISymbolKey functionSymbolKey, TSqlFunctionCalleeAdmission admission) in admissions)
            {
                calleeAdmissions[functionSymbolKey] = admission;
            }
        }

        LineageCheckpoint.RestoreKeys(repository, InlineCallablesItemName, inlineCallables);
        LineageCheckpoint.RestoreKeys(repository, QueryFreeFunctionsItemName, queryFreeFunctions);

        if (LineageCheckpoint.TryRetrieve(repository, ResultLengthBoundsItemName, out Dictionary<ISymbolKey, long>? resultLengthBounds))
        {
            foreach ((ISymbolKey functionSymbolKey, long bound) in resultLengthBounds)
            {
                this.resultLengthBounds[functionSymbolKey] = bound;
            }
        }

        LineageCheckpoint.RestoreKeys(repository, ResultsWithinDeclaredLengthItemName, resultsWithinDeclaredLength);
        LineageCheckpoint.RestoreKeys(repository, RaiseFreeFunctionsItemName, raiseFreeFunctions);

        if (LineageCheckpoint.TryRetrieve(repository, InlinableCalleesItemName, out Dictionary<ISymbolKey, TSqlInlinableScalarUdf>? inlinableCallees))
        {
            foreach ((ISymbolKey functionSymbolKey, TSqlInlinableScalarUdf callee) in inlinableCallees)
            {
                this.inlinableCallees[functionSymbolKey] = callee;
            }
        }

        if (LineageCheckpoint.TryRetrieve(repository, InliningCallersItemName, out Dictionary<ISymbolKey, List<ISymbolKey>>? inliningCallers))
        {
            foreach ((ISymbolKey functionSymbolKey, List<ISymbolKey> callees) in inliningCallers)
            {
                // The retrieved list is kept as it is, without a copy.
                this.inliningCallers[functionSymbolKey] = callees;
            }
        }

        // One invalidation after all merges makes the next query rebuild the admitted set from the
        // restored facts.
        InvalidateAdmissions();
    }

    public void MarkInlineCallable(ISymbolKey functionSymbolKey)
    {
        inlineCallables[functionSymbolKey] = 0;
        InvalidateAdmissions();
    }

    public void MarkReadsNoQuery(ISymbolKey functionSymbolKey)
    {
        queryFreeFunctions[functionSymbolKey] = 0;
        InvalidateAdmissions();
    }

    public void SetResultLengthBound(ISymbolKey functionSymbolKey, long bound)
    {
        resultLengthBounds[functionSymbolKey] = bound;
        InvalidateAdmissions();
    }

    public void MarkResultWithinDeclaredLength(ISymbolKey functionSymbolKey)
    {
        resultsWithinDeclaredLength[functionSymbolKey] = 0;
        InvalidateAdmissions();
    }

    public void MarkRaiseFree(ISymbolKey functionSymbolKey)
    {
        raiseFreeFunctions[functionSymbolKey] = 0;
        InvalidateAdmissions();
    }

    /// <summary>
    /// A function with no callee admission holds trivially, and so does one whose obligation list
    /// is empty.
    /// </summary>
    public bool HoldsLengthObligations(ISymbolKey functionSymbolKey)
    {
        return !calleeAdmissions.TryGetValue(functionSymbolKey, out TSqlFunctionCalleeAdmission? admission)
            || admission.LengthObligations.All(Fits);
    }

    public bool IsAdmittedOnCallees(ISymbolKey functionSymbolKey)
    {
        // Only keys of calleeAdmissions can ever enter the admitted set, so a function with no
        // recorded admission is reported as not admitted.
        return calleeAdmissions.ContainsKey(functionSymbolKey)
            && GetAdmittedFunctions().Contains(functionSymbolKey);
    }

    public bool IsAdmittedQueryReader(ISymbolKey functionSymbolKey)
    {
        // Like IsAdmittedOnCallees, but additionally requires the admission to be flagged as
        // reading a query.
        return calleeAdmissions.TryGetValue(functionSymbolKey, out TSqlFunctionCalleeAdmission? admission)
            && admission.ReadsQuery
            && GetAdmittedFunctions().Contains(functionSymbolKey);
    }

    public FunctionTargetTransformation ResolvePattern(
        ISymbolKey functionSymbolKey,
        FunctionTargetTransformation recordedPattern)
    {
        // An unadmitted function that has a callee admission gets that admission's Fallback, and
        // this check runs before the inlining check.
        if (calleeAdmissions.TryGetValue(functionSymbolKey, out TSqlFunctionCalleeAdmission? admission)
            && !GetAdmittedFunctions().Contains(functionSymbolKey))
        {
            return admission.Fallback;
        }

        // A caller whose recorded inlining is not admitted is turned into a raised SQL error; a
        // function with no records in either dictionary keeps the recorded pattern.
        if (IsInliningWithdrawn(functionSymbolKey))
        {
            return FunctionTargetTransformation.RaisesSqlError;
        }

        return recordedPattern;
    }

    public void RegisterInlinableCallee(ISymbolKey functionSymbolKey, TSqlInlinableScalarUdf callee)
    {
        // No invalidation is needed here because the cached admitted set never reads
        // inlinableCallees; inlining checks read it on each call.
        inlinableCallees[functionSymbolKey] = callee;
    }

    public bool TryGetInlinableCallee(
        ISymbolKey functionSymbolKey,
        [NotNullWhen(true)] out TSqlInlinableScalarUdf? callee)
    {
        return inlinableCallees.TryGetValue(functionSymbolKey, out callee);
    }

    public void AddInliningCaller(ISymbolKey functionSymbolKey, IReadOnlyCollection<ISymbolKey> callees)
    {
        inliningCallers[functionSymbolKey] = callees.ToList();
    }

    public bool IsInliningWithdrawn(ISymbolKey functionSymbolKey)
    {
        return inliningCallers.ContainsKey(functionSymbolKey)
            && !IsInliningAdmitted(functionSymbolKey);
    }

    public bool IsInliningAdmitted(ISymbolKey functionSymbolKey)
    {
        // Inlining is admitted only when the callee list is non-empty, no callee is the caller
        // itself, and every callee is registered as inlinable. For example, caller F with callees
        // [G, H], where only G is registered, is not admitted, and ResolvePattern returns
        // RaisesSqlError. An empty list is treated as withdrawn too.
        return inliningCallers.TryGetValue(functionSymbolKey, out List<ISymbolKey>? callees)
            && callees.Count > 0
            && callees.All(callee => !callee.Equals(functionSymbolKey) && inlinableCallees.ContainsKey(callee));
    }

    private void InvalidateAdmissions()
    {
        // Because each mutation happens before this call and this call waits for any rebuild in
        // progress, a set built from an older snapshot is cleared as soon as the rebuild releases
        // the lock.
        lock (admissionLock)
        {
            admittedFunctions = null;
        }
    }

    private HashSet<ISymbolKey> GetAdmittedFunctions()
    {
        lock (admissionLock)
        {
            if (admittedFunctions != null)
            {
                return admittedFunctions;
            }

            HashSet<ISymbolKey> admitted = new();
            // The list fixes which functions a pass visits, while HoldsOnCallees still reads the
            // live mark dictionaries.
            List<KeyValuePair<ISymbolKey, TSqlFunctionCalleeAdmission>> functions = calleeAdmissions.ToList();
            // Passes repeat until one adds nothing. Suppose F calls G, and G calls only H, which
            // has no admission but is marked inline-callable. If F is visited first, F fails pass
            // 1 and G is admitted. F is admitted in pass 2, and pass 3 adds nothing and stops the
            // loop. Functions that call each other can never enter, since each waits for the
            // other.
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (KeyValuePair<ISymbolKey, TSqlFunctionCalleeAdmission> function in functions)
                {
                    if (!admitted.Contains(function.Key) && HoldsOnCallees(function.Value, admitted))
                    {
                        admitted.Add(function.Key);
                        changed = true;
                    }
                }
            }

            // The cached instance itself is returned, and callers only test membership on it.
            admittedFunctions = admitted;
            return admitted;
        }
    }

    private bool HoldsOnCallees(TSqlFunctionCalleeAdmission admission, HashSet<ISymbolKey> admitted)
    {
        // An empty callee list passes every check, so a function with no callees is admitted in
        // the first pass.
        return admission.Callees.All(callee => IsInlineCallable(callee, admitted))
            && admission.TruncatedCallees.All(resultsWithinDeclaredLength.ContainsKey)
            && admission.QueriedCallees.All(queryFreeFunctions.ContainsKey)
            && admission.PathQueryCallees.All(raiseFreeFunctions.ContainsKey);
    }

    private bool IsInlineCallable(ISymbolKey callee, HashSet<ISymbolKey> admitted)
    {
        // A callee with its own admission must be flagged inline-callable and already admitted;
        // otherwise only the explicit inline-callable mark counts.
        return calleeAdmissions.TryGetValue(callee, out TSqlFunctionCalleeAdmission? calleeAdmission)
            ? calleeAdmission.IsInlineCallable && admitted.Contains(callee)
            : inlineCallables.ContainsKey(callee);
    }

    private bool Fits(TSqlFunctionLengthObligation obligation)
    {
        // The constant plus each callee's bound must not exceed Limit, and a callee listed twice
        // is added twice. With Constant 10 and bounds 20 and 30, the length is 60, which fails
        // against a Limit of 50. A callee without a recorded bound fails at once.
        long length = obligation.Constant;
        foreach (ISymbolKey callee in obligation.Callees)
        {
            if (!resultLengthBounds.TryGetValue(callee, out long bound))
            {
                return false;
            }

            length += bound;
        }

        return length <= obligation.Limit;
    }
}
