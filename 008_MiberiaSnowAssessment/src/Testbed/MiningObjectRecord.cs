/*
 * Collects facts about one source object in thread-safe containers, so several statements can add
 * to it at once. The table, parameters, parameter values and return type are plain settable
 * properties. Every collection of facts is a concurrent bag, queue or dictionary that is created
 * with the instance and never replaced. Two interlocked counters hand out increasing sequence
 * numbers, and IsEmpty tests a fixed subset of the collections.
 */
using System.Collections.Concurrent;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Per-object harness mining record. One instance per source object, aggregating
/// mined facts from every statement in the object.
/// </summary>
public sealed class MiningObjectRecord
{
    /// <summary>
    /// Backing counter for NextVariableParameterFlowSequence. It starts at zero and is only changed
    /// through Interlocked, so the first number issued is 1.
    /// </summary>
    private int variableParameterFlowSequence;
    /// <summary>
    /// Backing counter for NextStatementSequence. It is independent of the flow counter, so each
    /// counter runs 1, 2, 3 on its own.
    /// </summary>
    private int statementSequence;

    /// <summary>
    /// This property, Parameters, ParameterTypes and ReturnType stay null until a caller assigns
    /// them. Unlike the collections, their setters have no synchronization.
    /// </summary>
    public TestbedTable? Table { get; set; }

    public IReadOnlyList<TestbedParameter>? Parameters { get; set; }

    // Typed source-side parameter values.
    public IReadOnlyList<ValueNode>? ParameterTypes { get; set; }

    /// <summary>
    /// Joins the two parts with a pipe: ("STG", "AMOUNT") gives "STG|AMOUNT". Neither part is
    /// escaped, so the key can only be split back apart when component holds no pipe.
    /// </summary>
    public static string SourceColumnKey(string component, string column)
    {
        return component + "|" + column;
    }

    public RoutineReturnTypeRecord? ReturnType { get; set; }

    /// <summary>
    /// True only when all fourteen listed collections are empty. The other collections (for example
    /// DateKeyColumns, VariableBindings, ReturnTrees and both dictionaries) and the nullable
    /// properties are not checked, so facts held only there still leave this true. If other threads
    /// are still adding, the result reflects only the moment it was read.
    /// </summary>
    public bool IsEmpty =>
        Branches.IsEmpty
        && ConstantPredicates.IsEmpty
        && JoinEdges.IsEmpty
        && Assignments.IsEmpty
        && SemiAnti.IsEmpty
        && DerivedColumns.IsEmpty
        && InsertTargetColumns.IsEmpty
        && InsertTargetColumnRoles.IsEmpty
        && InsertTargetDerivations.IsEmpty
        && InputFiles.IsEmpty
        && KeyUsages.IsEmpty
        && JsonSources.IsEmpty
        && HttpRequests.IsEmpty
        && ScriptInputFiles.IsEmpty;

    /// <summary>
    /// Increments atomically and returns the new value, so concurrent callers each get a distinct
    /// number within this instance. A number shows when it was issued, not where its record sits in
    /// a bag.
    /// </summary>
    public int NextVariableParameterFlowSequence()
    {
        return Interlocked.Increment(ref variableParameterFlowSequence);
    }

    /// <summary>
    /// Uses the same atomic scheme as the flow counter, so two statements processed in parallel
    /// never receive the same number.
    /// </summary>
    public int NextStatementSequence()
    {
        return Interlocked.Increment(ref statementSequence);
    }

    /// <summary>
    /// Bags accept duplicates and enumerate in no fixed order, so readers must not rely on the
    /// order in which facts were added.
    /// </summary>
    public ConcurrentBag<BranchRecord> Branches { get; } = new ConcurrentBag<BranchRecord>();

    public ConcurrentBag<JoinEdgeRecord> JoinEdges { get; } = new ConcurrentBag<JoinEdgeRecord>();

    public ConcurrentBag<DateKeyColumnRef> DateKeyColumns { get; } = new ConcurrentBag<DateKeyColumnRef>();

    public ConcurrentBag<TimeZoneNameColumnRef> TimeZoneNameColumns { get; } = new ConcurrentBag<TimeZoneNameColumnRef>();

    /// <summary>
    /// Plain string bags like this one can hold the same name several times if several statements
    /// report it.
    /// </summary>
    public ConcurrentBag<string> TimeZoneVariables { get; } = new ConcurrentBag<string>();

    public ConcurrentBag<VariableValueSourceRef> VariableValueSources { get; } = new ConcurrentBag<VariableValueSourceRef>();

    public ConcurrentBag<ConstantPredicateRecord> ConstantPredicates { get; } = new ConcurrentBag<ConstantPredicateRecord>();

    public ConcurrentBag<AssignmentRecord> Assignments { get; } = new ConcurrentBag<AssignmentRecord>();

    public ConcurrentBag<VariableBindingRecord> VariableBindings { get; } = new ConcurrentBag<VariableBindingRecord>();

    public ConcurrentBag<VariableParameterFlowRecord> VariableParameterFlows { get; } = new ConcurrentBag<VariableParameterFlowRecord>();

    public ConcurrentBag<string> VariableWrites { get; } = new ConcurrentBag<string>();

    public ConcurrentBag<SemiAntiRecord> SemiAnti { get; } = new ConcurrentBag<SemiAntiRecord>();

    public ConcurrentBag<DerivedColumnRecord> DerivedColumns { get; } = new ConcurrentBag<DerivedColumnRecord>();

    /// <summary>
    /// Keys compare case-insensitively: "SRC|ID" and "src|id" address the same entry, so each
    /// column keeps at most one definition.
    /// </summary>
    public ConcurrentDictionary<string, ColumnDefinition> SourceColumnDefinitions { get; } =
        new ConcurrentDictionary<string, ColumnDefinition>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Also case-insensitive, so names that differ only in letter case share one entry.
    /// </summary>
    public ConcurrentDictionary<string, string> SourceObjectIdentities { get; } =
        new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public ConcurrentBag<TableRef> NullFilters { get; } = new ConcurrentBag<TableRef>();

    public ConcurrentBag<TempColumnOriginRecord> TempColumnOrigins { get; } = new ConcurrentBag<TempColumnOriginRecord>();

    public ConcurrentBag<ViewUnionArmRecord> UnionArms { get; } = new ConcurrentBag<ViewUnionArmRecord>();

    public ConcurrentBag<InsertColumnOriginRecord> InsertTargetColumns { get; } = new ConcurrentBag<InsertColumnOriginRecord>();

    public ConcurrentBag<InsertColumnRoleRecord> InsertTargetColumnRoles { get; } = new ConcurrentBag<InsertColumnRoleRecord>();

    public ConcurrentBag<InsertColumnDerivationRecord> InsertTargetDerivations { get; } = new ConcurrentBag<InsertColumnDerivationRecord>();

    public ConcurrentBag<VariableLiteralWriteRecord> VariableLiteralWrites { get; } = new ConcurrentBag<VariableLiteralWriteRecord>();

    public ConcurrentBag<StringLayoutRef> StringLayouts { get; } = new ConcurrentBag<StringLayoutRef>();

    public ConcurrentBag<ColumnUsedTypeRef> ColumnUsedTypes { get; } = new ConcurrentBag<ColumnUsedTypeRef>();

    public ConcurrentBag<ColumnConsumerTypeRef> ColumnConsumerTypes { get; } = new ConcurrentBag<ColumnConsumerTypeRef>();

    public ConcurrentBag<ColumnNonNullConsumerRef> ColumnNonNullConsumers { get; } = new ConcurrentBag<ColumnNonNullConsumerRef>();

    public ConcurrentBag<ColumnNonZeroConsumerRef> ColumnNonZeroConsumers { get; } = new ConcurrentBag<ColumnNonZeroConsumerRef>();

    public ConcurrentBag<TempDefiningQueryRecord> TempDefiningQueries { get; } = new ConcurrentBag<TempDefiningQueryRecord>();

    public ConcurrentBag<ExistsGateRecord> ExistsGates { get; } = new ConcurrentBag<ExistsGateRecord>();

    public ConcurrentBag<AggregateAssignmentRecord> AggregateAssignments { get; } = new ConcurrentBag<AggregateAssignmentRecord>();

    /// <summary>
    /// This is the only queue. It keeps FIFO order, so entries come back in the order they were
    /// enqueued.
    /// </summary>
    public ConcurrentQueue<LatestRowAssignmentRecord> LatestRowAssignments { get; } = new ConcurrentQueue<LatestRowAssignmentRecord>();

    public ConcurrentBag<string> ClockVariables { get; } = new ConcurrentBag<string>();

    public ConcurrentBag<CallArgumentRef> CallArguments { get; } = new ConcurrentBag<CallArgumentRef>();

    public ConcurrentBag<ForwardedParameterRef> ForwardedParameters { get; } = new ConcurrentBag<ForwardedParameterRef>();

    public ConcurrentBag<NullSubstitutionRecord> NullSubstitutions { get; } = new ConcurrentBag<NullSubstitutionRecord>();

    public ConcurrentBag<ParameterRangeRecord> ParameterRanges { get; } = new ConcurrentBag<ParameterRangeRecord>();

    public ConcurrentBag<VariableRangeFlowRecord> VariableRangeFlows { get; } = new ConcurrentBag<VariableRangeFlowRecord>();

    public ConcurrentBag<ReturnedValueRecord> ReturnedValues { get; } = new ConcurrentBag<ReturnedValueRecord>();

    /// <summary>
    /// Pairs a flag with a value tree. The tuple fields are unnamed, so readers reach them as Item1
    /// and Item2.
    /// </summary>
    public ConcurrentBag<(bool, ValueNode)> ReturnTrees { get; } = new ConcurrentBag<(bool, ValueNode)>();

    public ConcurrentBag<TestbedInputFile> InputFiles { get; } = new ConcurrentBag<TestbedInputFile>();

    public ConcurrentBag<TestbedKeyUsage> KeyUsages { get; } = new ConcurrentBag<TestbedKeyUsage>();

    public ConcurrentBag<TestbedJsonSource> JsonSources { get; } = new ConcurrentBag<TestbedJsonSource>();

    public ConcurrentBag<TestbedHttpRequest> HttpRequests { get; } = new ConcurrentBag<TestbedHttpRequest>();

    public ConcurrentBag<TestbedScriptInputFile> ScriptInputFiles { get; } = new ConcurrentBag<TestbedScriptInputFile>();
}
