using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Collects the structured, serializable branch facts of an ETL flow: one
/// <see cref="BranchRecord"/> per branching arm's condition, parsed and decomposed into
/// canonical connectives and atoms.
/// </summary>
/// <remarks>
/// Exported under the <c>EtlPreConversionAssessment</c> assessment contract.
/// </remarks>
[Export("EtlPreConversionAssessment", typeof(global::Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[method: ImportingConstructor]
public sealed class EtlBranchTestbedCollector(
    [System.ComponentModel.Composition.Import(AllowDefault = true)] ITestbedMiningStore? store)
    : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    public const string UnresolvedColumnReason = "unresolved_column";

    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        // Collection needs a store, a mining context and an object key; without any of these the
        // visit does nothing.
        if (store is null || ctx is not IEtlMiningContext mining || mining.MiningObjectKey is not { } key)
        {
            return;
        }

        if (EtlMiningDefinitions.Resolve(node, mining) is not IEtlMiningBranch branch)
        {
            return;
        }

        MiningObjectRecord? branchRecord = null;
        foreach (var arm in branch.GetMiningArms())
        {
            // The record is created only once the first arm is seen, so a branch with no arms adds
            // nothing to the store.
            branchRecord ??= store.GetOrAdd(key);
            AddBranch(branchRecord, arm, node, mining);
        }
    }

    /// <summary>
    /// Resolves the columns the arm's condition references against the component's lineage, then
    /// decomposes the condition over them and records the branch with its diagnostics.
    /// </summary>
    private static void AddBranch(
        MiningObjectRecord record,
        EtlMiningBranchArm arm,
        IEtlMiningComponent node,
        IEtlMiningContext mining)
    {
        var condition = arm.ConditionText;
        // The condition is parsed once and reused for both the bare and the qualified
        // decomposition.
        IDecomposableExpr? parsed = mining.ParseCondition(condition);
        var references = EtlBranchPredicate.ReferencedColumns(
            EtlBranchPredicate.DecomposeBare(parsed, condition));
        // References come from the bare decomposition; the qualified one is then built over the
        // columns they resolve to.
        var columns = EtlColumnLineage.ResolveColumns(references, node, mining);
        PredicateDecomposition? decomposition = EtlBranchPredicate.DecomposeQualifiedWithDiagnostics(
            parsed, condition, columns);

        record.Branches.Add(new BranchRecord(
            record.Branches.Count,
            arm.ConstructKind,
            0,
            condition,
            columns,
            decomposition?.Root,
            null,
            null)
        {
            Diagnostics = Diagnostics(decomposition, references, columns),
        });
    }

    /// <summary>
    /// The decomposition's own diagnostics first, then one
    /// <c>unresolved_column</c> per reference no resolved column reports; <c>null</c> when there
    /// are none.
    /// </summary>
    private static List<PredicateDiagnostic>? Diagnostics(
        PredicateDecomposition? decomposition,
        IReadOnlyList<string> referenced,
        IReadOnlyList<ResolvedColumnRef> columns)
    {
        var diagnostics = new List<PredicateDiagnostic>();
        if (decomposition?.Diagnostics is { } own)
        {
            diagnostics.AddRange(own);
        }

        foreach (var column in referenced)
        {
            // Matching ignores case, so a reference to id counts as resolved by ID. Every
            // unmatched reference is reported, including repeats.
            if (!columns.Any(resolved => string.Equals(
                    resolved.Column, column, StringComparison.OrdinalIgnoreCase)))
            {
                diagnostics.Add(new PredicateDiagnostic(UnresolvedColumnReason, column));
            }
        }

        // An empty list is stored as null, so a branch with no findings carries no diagnostics.
        return diagnostics.Count == 0 ? null : diagnostics;
    }
}
