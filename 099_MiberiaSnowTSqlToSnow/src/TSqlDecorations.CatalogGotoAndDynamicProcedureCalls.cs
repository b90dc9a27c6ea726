using Miberia.Snow.TSqlToSnow.AgentJob;
namespace Miberia.Snow.TSqlToSnow;

using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.TSqlToSnow.AlterTable;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;

using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Decorations helpers
/// </summary>
public static partial class TSqlDecorations
{
    /// <summary>
    /// Marks that the node projects database metadata from a system catalog stand-in.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="instance">The instance.</param>
    public static void SetSystemProjectionReadsDatabasesCatalog(this ICompound node, IDecorable instance) =>
        node.SetDecoration(instance, SystemProjectionReadsDatabasesCatalogKey, true);

    /// <summary>
    /// Gets a value indicating whether the node projects database metadata from a system catalog stand-in.
    /// </summary>
    public static bool GetSystemProjectionReadsDatabasesCatalog(this ICompound node, IDecorable instance) =>
        node.GetDecoration(instance, SystemProjectionReadsDatabasesCatalogKey, false);

    /// <summary>
    /// Marks a subquery as the guarded read of a SQL Server UDAF fractional intermediate.
    /// </summary>
    public static void MarkFractionalAggregateRead(this SqlSubQuery node, IDecorable instance) =>
        node.SetDecoration(instance, FractionalAggregateReadKey, true);

    /// <summary>
    /// Gets a value indicating whether the subquery was marked as a guarded UDAF fractional read.
    /// </summary>
    public static bool IsFractionalAggregateRead(this SqlSubQuery node, IDecorable instance) =>
        node.GetDecoration(instance, FractionalAggregateReadKey, false);

    /// <summary>
    /// Records the SQL Server BIT value represented by an unused destination flag.
    /// </summary>
    public static void SetUnusedFlagBitValue(this ICompound node, IDecorable instance, bool value) =>
        node.SetDecoration(instance, UnusedFlagBitValueKey, value);

    /// <summary>
    /// Attempts to retrieve the SQL Server BIT value represented by an unused destination flag.
    /// </summary>
    public static bool TryGetUnusedFlagBitValue(this ICompound node, IDecorable instance, out bool value) =>
        instance.GetDecoration<bool>(UnusedFlagBitValueKey).TryGetValue(node, out value);

    /// <summary>
    /// Records pivoted source values for a grouped select.
    /// </summary>
    public static void SetPivotOutputSources(
        this SqlSelectBody node,
        IDecorable instance,
        IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> sources) =>
        node.SetDecoration(instance, PivotOutputSourcesKey, sources);

    /// <summary>
    /// Retrieves pivoted source values for a grouped select.
    /// </summary>
    public static IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> GetPivotOutputSources(this SqlSelectBody node, IDecorable instance) =>
        node.GetDecoration<IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>>(instance, PivotOutputSourcesKey, null);

    /// <summary>
    /// Marks that the select reads from a closed system catalog that should use an information-schema stand-in.
    /// </summary>
    public static void SetSystemCatalogStandInSource(this SqlSelectBody node, string sourceObjectName, IDecorable instance)
    {
        // The stored list is read back and mutated, so repeated calls accumulate names per node; a
        // missing entry starts an empty list.
        var sourceObjectNames = node.GetDecoration<List<string>>(instance, SystemCatalogStandInSourceKey, null) ?? [];
        // Catalog names are compared case-insensitively, so "sys.Tables" and "SYS.TABLES" are kept
        // once and match later lookups.
        if (!sourceObjectNames.Contains(sourceObjectName, System.StringComparer.OrdinalIgnoreCase))
        {
            sourceObjectNames.Add(sourceObjectName);
        }

        // The list is saved again after every call because a new list may have been created above;
        // saving also covers the case where no entry existed yet.
        instance
            .GetDecoration<List<string>>(SystemCatalogStandInSourceKey)
            .Save(node, sourceObjectNames);
    }

    /// <summary>
    /// Determines whether the select reads from a closed system catalog that should use an information-schema stand-in.
    /// </summary>
    public static bool NeedsSystemCatalogStandIn(this SqlSelectBody node, string sourceObjectName, IDecorable instance)
    {
        // A missing node, instance or name means nothing could have been recorded, so the answer
        // is false rather than an exception.
        if (node is null || instance is null || string.IsNullOrEmpty(sourceObjectName))
        {
            return false;
        }

        // Null here means SetSystemCatalogStandInSource was never called for this node.
        var sourceObjectNames = node.GetDecoration<List<string>>(instance, SystemCatalogStandInSourceKey, null);
        return sourceObjectNames is not null &&
            sourceObjectNames.Contains(sourceObjectName, System.StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Marks whether the select may receive QUERY_HISTORY filter rewrites.
    /// </summary>
    public static void SetAdmitsQueryHistoryRewrite(
        this SqlSelectBody node,
        IDecorable instance,
        bool admits) =>
        node.SetDecoration(instance, AdmitsQueryHistoryRewriteKey, admits);

    /// <summary>
    /// Determines whether the select may receive QUERY_HISTORY filter rewrites.
    /// </summary>
    public static bool AdmitsQueryHistoryRewrite(
        this SqlSelectBody node,
        IDecorable instance) =>
        instance is null || node.GetDecoration(instance, AdmitsQueryHistoryRewriteKey, true);

    /// <summary>
    /// Marks that a table factor was mapped from a SQL Server system catalog to an information-schema stand-in.
    /// </summary>
    public static void SetMappedSystemCatalogSource(this SqlTableFactor node, string sourceObjectName, IDecorable instance) =>
        node.SetDecoration(instance, MappedSystemCatalogSourceKey, sourceObjectName);

    /// <summary>
    /// Retrieves the SQL Server system catalog source for a mapped table factor.
    /// </summary>
    public static string GetMappedSystemCatalogSource(this SqlTableFactor node, IDecorable instance) =>
        instance is null ? string.Empty : node.GetDecoration(instance, MappedSystemCatalogSourceKey, string.Empty);

    /// <summary>
    /// Records the built-in source that declared an unqualified name expression.
    /// </summary>
    public static void SetDeclaringBuiltinSource(this TSqlSingleNameExpr node, IDdlSymbol sourceSymbol, IDecorable instance)
    {
        // The stored value is "schema.object", for example schema "sys" and object "objects" give
        // "sys.objects"; readers compare against that joined form.
        var sourceName = sourceSymbol.SchemaName + "." + sourceSymbol.ObjectName;
        // Only the joined name is kept, not the symbol, so the decoration does not hold the symbol
        // alive or track later changes to it.
        node.SetDecoration(instance, DeclaringBuiltinSourceKey, sourceName);
    }

    /// <summary>
    /// Retrieves the built-in source that declared an unqualified name expression.
    /// </summary>
    public static string GetDeclaringBuiltinSource(this TSqlSingleNameExpr node, IDecorable instance) =>
        instance is null ? string.Empty : node.GetDecoration(instance, DeclaringBuiltinSourceKey, string.Empty);

    /// <summary>
    /// Marks the containing batch or routine as using at least one PolyBase external object.
    /// </summary>
    public static void MarkAsContainingPolyBaseExternalObject(this ICompound node, IDecorable instance) =>
        node.SetDecoration(instance, ContainsPolyBaseExternalObjectKey, true);

    /// <summary>
    /// Determines whether the statement being converted belongs to a batch or routine containing PolyBase.
    /// </summary>
    public static bool ContainsPolyBaseExternalObject(this TSqlToSnowContext context)
    {
        // The decoration is read from the root of the item being converted, so PolyBase marks must
        // be placed on that root for this lookup to see them; any missing link in the chain gives
        // false.
        var currentOwner = context.CurrentItem.SourceBuilder?.Origin?.Root;
        return currentOwner is not null &&
            currentOwner.GetDecoration(context.ItemInstance, ContainsPolyBaseExternalObjectKey, false);
    }

    /// <summary>
    /// Records the schema selected by a T-SQL USE statement.
    /// </summary>
    public static void RecordScriptDefaultSchema(this ICompound node, IDecorable instance, string schema) =>
        node.SetDecoration(instance, ScriptDefaultSchemaKey, schema);

    /// <summary>
    /// Retrieves the schema selected by the T-SQL script containing the current statement.
    /// </summary>
    public static string GetScriptDefaultSchema(this TSqlToSnowContext context)
    {
        // Like the PolyBase lookup, this reads the root of the current item; when there is no
        // root, or no USE was recorded, the result is an empty string.
        var currentOwner = context.CurrentItem.SourceBuilder?.Origin?.Root;
        return currentOwner is null
            ? string.Empty
            : currentOwner.GetDecoration(context.ItemInstance, ScriptDefaultSchemaKey, string.Empty);
    }

    /// <summary>
    /// Both statement node types share one key and one stored representation through the private
    /// helpers below.
    /// </summary>
    internal static void SetSwitchTableRewriteKind(
        this TSqlsStat node,
        IDecorable instance,
        TSqlSwitchTableRewriteKind kind) =>
        SetSwitchTableRewriteKindOf(node, instance, kind);

    internal static TSqlSwitchTableRewriteKind GetSwitchTableRewriteKind(
        this TSqlsStat node,
        IDecorable instance) =>
        GetSwitchTableRewriteKindOf(node, instance);

    internal static void SetSwitchTableRewriteKind(
        this TSqlStat node,
        IDecorable instance,
        TSqlSwitchTableRewriteKind kind) =>
        SetSwitchTableRewriteKindOf(node, instance, kind);

    internal static TSqlSwitchTableRewriteKind GetSwitchTableRewriteKind(
        this TSqlStat node,
        IDecorable instance) =>
        GetSwitchTableRewriteKindOf(node, instance);

    /// <summary>
    /// The kind is stored as an int, so readers must cast back with the same enum; values outside
    /// the enum survive the round trip unchanged.
    /// </summary>
    private static void SetSwitchTableRewriteKindOf(
        ICompound node,
        IDecorable instance,
        TSqlSwitchTableRewriteKind kind) =>
        node.SetDecoration(instance, SwitchTableRewriteKindKey, (int)kind);

    /// <summary>
    /// Shared reader for both statement types; a node without a stored kind reads as None.
    /// </summary>
    private static TSqlSwitchTableRewriteKind GetSwitchTableRewriteKindOf(
        ICompound node,
        IDecorable instance)
    {
        // A null instance reads as None instead of failing, so callers without a decoration
        // instance see no rewrite.
        if (instance is null)
        {
            return TSqlSwitchTableRewriteKind.None;
        }

        return (TSqlSwitchTableRewriteKind)node.GetDecoration(
            instance,
            SwitchTableRewriteKindKey,
            (int)TSqlSwitchTableRewriteKind.None);
    }

    /// <summary>
    /// Flag is only set, never cleared; once marked, the drop keeps its syntax for the rest of
    /// conversion.
    /// </summary>
    internal static void PreserveSwitchFlowDropSyntax(this SqlDropTableStatement node, IDecorable instance) =>
        node.SetDecoration(instance, PreserveSwitchFlowDropSyntaxKey, true);

    /// <summary>
    /// A null instance means no preservation.
    /// </summary>
    internal static bool ShouldPreserveSwitchFlowDropSyntax(this SqlDropTableStatement node, IDecorable instance) =>
        instance is not null && node.GetDecoration(instance, PreserveSwitchFlowDropSyntaxKey, false);

    /// <summary>
    /// The three WAITFOR DELAY flags below are independent; each records one fact proven about the
    /// variable reference and defaults to false when unproven.
    /// </summary>
    internal static void MarkWaitForDelayVariableReferenceAsProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.SetDecoration(instance, IsWaitForDelayVariableReferenceProvenKey, true);

    internal static bool IsWaitForDelayVariableReferenceProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.GetDecoration(instance, IsWaitForDelayVariableReferenceProvenKey, false);

    internal static void MarkWaitForDelayStringValueAsProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.SetDecoration(instance, IsWaitForDelayStringValueProvenKey, true);

    internal static bool IsWaitForDelayStringValueProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.GetDecoration(instance, IsWaitForDelayStringValueProvenKey, false);

    internal static void MarkWaitForDelayNonNegativeIntegerValueAsProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.SetDecoration(instance, IsWaitForDelayNonNegativeIntegerValueProvenKey, true);

    internal static bool IsWaitForDelayNonNegativeIntegerValueProven(this TSqlAtNameExpr node, IDecorable instance) =>
        node.GetDecoration(instance, IsWaitForDelayNonNegativeIntegerValueProvenKey, false);


    /// <summary>
    /// Marks an execute node as a SQL Server Agent job stored procedure call that should be cached for later emission.
    /// </summary>
    /// <param name="node">The execute node to mark.</param>
    /// <param name="instance">The decoration instance.</param>
    /// <param name="context">The Agent job context associated with the procedure call.</param>
    public static void MarkAsAgentJobProcedure(this SqlExecute node, IDecorable instance, AgentJobNodeContext context)
    {
        // The flag and the context are saved under separate keys; both are written together so a
        // node marked as an Agent job call always has its context recorded too.
        instance
            .GetDecoration<bool>(IsAgentJobProcedureKey)
            .Save(node, true);

        instance
            .GetDecoration<AgentJobNodeContext>(AgentJobContextKey)
            .Save(node, context);
    }

    /// <summary>
    /// Determines whether an execute node is marked as a SQL Server Agent job stored procedure call.
    /// </summary>
    /// <param name="node">The execute node to check.</param>
    /// <param name="instance">The decoration instance.</param>
    /// <returns><c>true</c> when the node is marked as an Agent job procedure; otherwise, <c>false</c>.</returns>
    public static bool IsAgentJobProcedure(this SqlExecute node, IDecorable instance) =>
        node.GetDecoration(instance, IsAgentJobProcedureKey, false);

    /// <summary>
    /// Retrieves the SQL Server Agent job context associated with an execute node.
    /// </summary>
    /// <param name="node">The execute node to inspect.</param>
    /// <param name="instance">The decoration instance.</param>
    /// <returns>The associated Agent job context, or <c>null</c> when no context has been recorded.</returns>
    public static AgentJobNodeContext GetAgentJobContext(this SqlExecute node, IDecorable instance) =>
        node.GetDecoration<AgentJobNodeContext>(instance, AgentJobContextKey, null);

    /// <summary>
    /// Marks an OUTPUT clause as convertible to a Snowflake RESULT_SCAN query.
    /// </summary>
    /// <param name="node">The OUTPUT clause node to mark.</param>
    /// <param name="instance">The decoration instance.</param>
    public static void MarkOutputClauseAsConvertible(this SqlOutputClause node, IDecorable instance)
    {
        // Saved directly through the instance; the reader defaults to false when the clause was
        // never marked.
        instance
            .GetDecoration<bool>(OutputClauseConvertibleKey)
            .Save(node, true);
    }

    /// <summary>
    /// Determines whether an OUTPUT clause was recorded as convertible.
    /// </summary>
    /// <param name="node">The OUTPUT clause node to check.</param>
    /// <param name="instance">The decoration instance.</param>
    public static bool IsOutputClauseConvertible(this SqlOutputClause node, IDecorable instance) =>
        node.GetDecoration(instance, OutputClauseConvertibleKey, false);

    /// <summary>
    /// Stored as an int like the switch-table kind; reading an unset clause yields the enum's
    /// default value, which is its zero member.
    /// </summary>
    public static void SetMergeOutputLoweringKind(
        this SqlOutputClause node,
        TSqlMergeOutputLoweringKind kind,
        IDecorable instance) =>
        node.SetDecoration(instance, MergeOutputLoweringKindKey, (int)kind);

    /// <summary>
    /// The default passed is the int of default(TSqlMergeOutputLoweringKind), so an unmarked clause
    /// maps to the enum's zero value.
    /// </summary>
    public static TSqlMergeOutputLoweringKind GetMergeOutputLoweringKind(
        this SqlOutputClause node,
        IDecorable instance) =>
        (TSqlMergeOutputLoweringKind)node.GetDecoration(
            instance,
            MergeOutputLoweringKindKey,
            (int)default(TSqlMergeOutputLoweringKind));

    public static void SetNonPositionalMergeOutputInto(this SqlOutputClause node, IDecorable instance) =>
        node.SetDecoration(instance, NonPositionalMergeOutputIntoKey, true);

    public static bool IsNonPositionalMergeOutputInto(this SqlOutputClause node, IDecorable instance) =>
        node.GetDecoration(instance, NonPositionalMergeOutputIntoKey, false);

    /// <summary>
    /// Flags the ROWGUIDCOL keyword so it can be dropped from output; unmarked keywords read false.
    /// </summary>
    public static void SetRemovableRowGuidCol(this TSqlColumnOptionKeyword node, IDecorable instance) =>
        instance.GetDecoration<bool>(RemovableRowGuidColKey).Save(node, true);

    public static bool IsRemovableRowGuidCol(this TSqlColumnOptionKeyword node, IDecorable instance) =>
        node.GetDecoration(instance, RemovableRowGuidColKey, false);

    public static void SetRemovableFilestreamColumnOption(this TSqlColumnOptionKeyword node, IDecorable instance) =>
        node.SetDecoration(instance, RemovableFilestreamColumnOptionKey, true);

    public static bool IsRemovableFilestreamColumnOption(this TSqlColumnOptionKeyword node, IDecorable instance) =>
        node.GetDecoration(instance, RemovableFilestreamColumnOptionKey, false);

    /// <summary>
    /// Set on the column definition, separately from the keyword flag, so the removal can be
    /// reported once per column.
    /// </summary>
    public static void SetReportsRemovedFilestreamColumnOption(this SqlColumnDefinition node, IDecorable instance) =>
        node.SetDecoration(instance, ReportsRemovedFilestreamColumnOptionKey, true);

    public static bool ReportsRemovedFilestreamColumnOption(this SqlColumnDefinition node, IDecorable instance) =>
        node.GetDecoration(instance, ReportsRemovedFilestreamColumnOptionKey, false);

    /// <summary>
    /// Marks a batch that contains a GOTO label; unmarked batches read false.
    /// </summary>
    public static void SetIsInsideBatchWithGotoLabel(
        this TSqlsBatch node,
        IDecorable instance) =>
        instance
            .GetDecoration<bool>(IsInsideBatchWithGotoLabelKey)
            .Save(node, true);

    public static bool IsInsideBatchWithGotoLabel(
        this TSqlsBatch node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            IsInsideBatchWithGotoLabelKey,
            false);

    /// <summary>
    /// The label flag and the GOTO flag below are kept apart, so a body may have one without the
    /// other.
    /// </summary>
    public static void SetIsProcedureWithGotoLabel(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        instance
            .GetDecoration<bool>(IsProcedureWithGotoLabelKey)
            .Save(node, true);

    public static bool IsProcedureWithGotoLabel(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            IsProcedureWithGotoLabelKey,
            false);

    public static void SetIsProcedureWithGoto(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        instance
            .GetDecoration<bool>(IsProcedureWithGotoKey)
            .Save(node, true);

    public static bool IsProcedureWithGoto(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            IsProcedureWithGotoKey,
            false);

    /// <summary>
    /// Unlike the boolean flags, an unset candidate set reads back as null, not an empty set.
    /// </summary>
    public static void SetTryExitLabelCandidates(
        this TSqlRoutineBody node,
        TSqlTryExitLabelCandidateSet candidates,
        IDecorable instance) =>
        node.SetDecoration(instance, TryExitLabelCandidatesKey, candidates);

    public static TSqlTryExitLabelCandidateSet GetTryExitLabelCandidates(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        node.GetDecoration<TSqlTryExitLabelCandidateSet>(instance, TryExitLabelCandidatesKey, null);

    /// <summary>
    /// Unmarked execute nodes read false.
    /// </summary>
    public static void SetIsExecuteWithReturnValues(
        this SqlExecute node,
        IDecorable instance) =>
        instance
            .GetDecoration<bool>(IsExecuteWithReturnValuesKey)
            .Save(node, true);

    public static bool IsExecuteWithReturnValues(
        this SqlExecute node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            IsExecuteWithReturnValuesKey,
            false);

    /// <summary>
    /// Flag set on a call whose return contract conflicts; it defaults to false.
    /// </summary>
    public static void MarkConflictingProcedureCallReturnContract(this SqlCall node, IDecorable instance) =>
        node.SetDecoration(instance, ConflictingProcedureCallReturnContractKey, true);

    public static bool HasConflictingProcedureCallReturnContract(this SqlCall node, IDecorable instance) =>
        node.GetDecoration(instance, ConflictingProcedureCallReturnContractKey, false);

    /// <summary>
    /// The dynamic procedure flags below are independent booleans on the routine body, each false
    /// until explicitly marked.
    /// </summary>
    public static void MarkDynamicProcedureCallee(this TSqlRoutineBody node, IDecorable instance) =>
        node.SetDecoration(instance, DynamicProcedureCalleeKey, true);

    public static bool IsDynamicProcedureCallee(this TSqlRoutineBody node, IDecorable instance) =>
        node.GetDecoration(instance, DynamicProcedureCalleeKey, false);

    public static void MarkDynamicProcedureResultReturn(this TSqlRoutineBody node, IDecorable instance) =>
        node.SetDecoration(instance, DynamicProcedureResultReturnKey, true);

    public static bool HasDynamicProcedureResultReturn(this TSqlRoutineBody node, IDecorable instance) =>
        node.GetDecoration(instance, DynamicProcedureResultReturnKey, false);

    public static void MarkDynamicProcedureMultipleResultContract(this TSqlRoutineBody node, IDecorable instance) =>
        node.SetDecoration(instance, DynamicProcedureMultipleResultContractKey, true);

    public static bool HasDynamicProcedureMultipleResultContract(this TSqlRoutineBody node, IDecorable instance) =>
        node.GetDecoration(instance, DynamicProcedureMultipleResultContractKey, false);

    public static void MarkProcedureExplicitScalarReturn(this TSqlRoutineBody node, IDecorable instance) =>
        node.SetDecoration(instance, ProcedureExplicitScalarReturnKey, true);

    public static bool HasProcedureExplicitScalarReturn(this TSqlRoutineBody node, IDecorable instance) =>
        node.GetDecoration(instance, ProcedureExplicitScalarReturnKey, false);

    /// <summary>
    /// Recorded as its own flag rather than derived from the multiple-result and scalar-return
    /// flags, so readers must set it explicitly.
    /// </summary>
    public static void MarkDynamicProcedureMultipleResultScalarReturnConflict(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        node.SetDecoration(
            instance,
            DynamicProcedureMultipleResultScalarReturnConflictKey,
            true);

    public static bool HasDynamicProcedureMultipleResultScalarReturnConflict(
        this TSqlRoutineBody node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            DynamicProcedureMultipleResultScalarReturnConflictKey,
            false);

    /// <summary>
    /// An unset name reads as null, so callers must distinguish null from an empty name.
    /// </summary>
    public static void SetLiteralDynamicProcedureName(
        this SqlExecute node,
        IDecorable instance,
        string procedureName) =>
        node.SetDecoration(instance, LiteralDynamicProcedureNameKey, procedureName);

    public static string GetLiteralDynamicProcedureName(
        this SqlExecute node,
        IDecorable instance) =>
        node.GetDecoration<string>(instance, LiteralDynamicProcedureNameKey, null);

    /// <summary>
    /// Kept beside the literal name so a name that was later reassigned can be told apart from one
    /// that stayed fixed.
    /// </summary>
    public static void MarkLiteralDynamicProcedureNameReassigned(
        this SqlExecute node,
        IDecorable instance) =>
        node.SetDecoration(
            instance,
            LiteralDynamicProcedureNameReassignedKey,
            true);

    public static bool IsLiteralDynamicProcedureNameReassigned(
        this SqlExecute node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            LiteralDynamicProcedureNameReassignedKey,
            false);

    /// <summary>
    /// Defaults to false; set only when the dynamic result inside a loop is not supported.
    /// </summary>
    public static void MarkUnsupportedLoopDynamicProcedureResult(
        this SqlExecute node,
        IDecorable instance) =>
        node.SetDecoration(
            instance,
            UnsupportedLoopDynamicProcedureResultKey,
            true);

    public static bool HasUnsupportedLoopDynamicProcedureResult(
        this SqlExecute node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            UnsupportedLoopDynamicProcedureResultKey,
            false);

    /// <summary>
    /// Sets the output variables of the execute statement
    /// </summary>
    /// <param name="node"> the node</param>
    /// <param name="outputVariables"> The output variables</param>
    /// <param name="instance"> the decoration instance</param>
    public static void SetExecuteOutputVariables(
        this SqlExecute node,
        List<SqlExpr> outputVariables,
        IDecorable instance) =>
        instance
            .GetDecoration<List<SqlExpr>>(ExecuteOutputVariablesKey)
            .Save(node, outputVariables);

    /// <summary>
    /// Gets the output variables of the execute statement
    /// </summary>
    /// <param name="node"> the node</param>
    /// <param name="instance"> the decoration instance</param>
    /// <returns> The list of output variables </returns>
    public static List<SqlExpr> GetExecuteOutputVariables(
       this SqlExecute node,
       IDecorable instance) =>
        node.GetDecoration(
            instance,
            ExecuteOutputVariablesKey,
            new List<SqlExpr>());

    /// <summary>
    /// A null instance or node gives a fresh provider with default settings, while a node with no
    /// recorded information gives one with InvalidParameters set, so the two cases differ.
    /// </summary>
    public static TSqlOpenXmlProvider GetOpenXmlInformation(
        this TSqlSelectBody node,
        IDecorable instance)
    {
        if (instance is null || node is null)
            return new TSqlOpenXmlProvider();

        // A new default is built on every call so callers never share or mutate one provider
        // instance.
        TSqlOpenXmlProvider defaultProvider = new TSqlOpenXmlProvider();
        defaultProvider.InvalidParameters = true;
        return node.GetDecoration(
            instance,
            OpenXMLValuedFunctionKey,
            defaultProvider);
    }

    /// <summary>
    /// Overwrites any provider already recorded for the node.
    /// </summary>
    public static void SetOpenXmlInformation(
        this TSqlSelectBody node,
        TSqlOpenXmlProvider info,
        IDecorable instance) =>
        instance
            .GetDecoration<TSqlOpenXmlProvider>(OpenXMLValuedFunctionKey)
            .Save(node, info);

    /// <summary>
    /// Stored under the IdentityCTAS key; unmarked nodes read false.
    /// </summary>
    public static void SetShouldAddIdentityFmd(
        this ICompound node,
        IDecorable instance) =>
        instance
            .GetDecoration<bool>(IdentityCTAS)
            .Save(node, true);

    public static bool GetShouldAddIdentityFmd(
        this ICompound node,
        IDecorable instance) =>
        node.GetDecoration(
            instance,
            IdentityCTAS,
            false);

    /// <summary>
    /// A null instance or node yields a new empty FunctionPatternInfo, but a node with nothing
    /// recorded yields null, so callers must handle both.
    /// </summary>
    public static FunctionPatternInfo GetFunctionPatterns(
        this SqlCreateFunction node,
        IDecorable instance)
    {
        if (instance is null || node is null)
            return new FunctionPatternInfo();

        return node.GetDecoration<FunctionPatternInfo>(
            instance,
            CreateFunctionPatternKey,
            null);
    }

}
