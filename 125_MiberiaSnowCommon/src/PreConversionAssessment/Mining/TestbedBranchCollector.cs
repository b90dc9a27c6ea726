/*
 * Mines one branch record per arm of each branching statement in a mineable object. On entry, each
 * arm's operands and predicate are registered as operand roots so the context can later return the
 * names found beneath them; the arms are emitted during the visit for MERGE and on exit otherwise.
 * Each arm's columns and predicate tree come from the first cardinality gate that accepts it, or
 * else from resolving its operand names and decomposing its predicate; arms left with neither are
 * offered to the non-bindable rules.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Mines one branch record per arm of every branching construct: the arm's predicate text, its source line, the columns
// it references and its decomposed predicate.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedBranchCollector : TestbedMiningCollectorBase<ISqlBranchingStatement>
{
    private readonly ILocationService locationService;
    /// <summary>
    /// Both sequences are tried in the order they enumerate; the first gate or rule that accepts
    /// decides.
    /// </summary>
    private readonly IEnumerable<ICardinalityGate> cardinalityGates;
    private readonly IEnumerable<INonBindableBranchRule> nonBindableRules;

    [ImportingConstructor]
    public TestbedBranchCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        ILocationService locationService,
        [ImportMany] IEnumerable<ICardinalityGate> cardinalityGates,
        [ImportMany] IEnumerable<INonBindableBranchRule> nonBindableRules)
        : base(store, migrationDataService)
    {
        this.locationService = locationService;
        this.cardinalityGates = cardinalityGates;
        this.nonBindableRules = nonBindableRules;
    }

    // Registers each arm's operands, and its predicate, as operand roots so their names can be collected when the arms are emitted.
    protected sealed override void EnterNodeLogic(ISqlBranchingStatement node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        foreach (var arm in node.GetBranchArms())
        {
            foreach (var operand in arm.Operands)
            {
                if (operand is not null)
                {
                    ctx.RegisterOperandRoot(operand);
                }
            }

            if (arm.Predicate is not null)
            {
                ctx.RegisterOperandRoot(arm.Predicate);
            }
        }
    }

    // MERGE emits its arms during the visit; every other construct emits them on exit.
    protected override void Visit(ISqlBranchingStatement node, PreConversionAssessmentContext ctx)
    {
        if (EmitsDuringVisit(node))
        {
            EmitArms(node, ctx);
        }
    }

    /// <summary>
    /// MERGE is the one construct emitted from Visit; returning early here keeps its arms from
    /// being emitted twice.
    /// </summary>
    protected sealed override void ExitNode(ISqlBranchingStatement node, PreConversionAssessmentContext ctx)
    {
        if (EmitsDuringVisit(node))
        {
            return;
        }

        EmitArms(node, ctx);
    }

    private static bool EmitsDuringVisit(ISqlBranchingStatement node) => node is SqlMergeStatement;

    private void EmitArms(ISqlBranchingStatement node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        var record = GetObjectRecord(ctx);
        var variableBindingsSnapshot = record.VariableBindings;
        foreach (var arm in node.GetBranchArms())
        {
            var operandNames = new List<ISqlName>();
            foreach (var operand in arm.Operands)
            {
                if (operand is not null)
                {
                    operandNames.AddRange(ctx.GetOperandNames(operand));
                }
            }

            // Names come first from the arm's registered operands; only when they give none does
            // the predicate's registered subtree supply them, and only when that is also empty
            // does the comparison fallback run.
            if (operandNames.Count == 0 && arm.Predicate is not null)
            {
                operandNames.AddRange(ctx.GetOperandNames(arm.Predicate));
            }

            // Nothing registered: fall back to the named operands of a comparison predicate.
            if (operandNames.Count == 0)
            {
                CollectComparisonOperandNames(arm.Predicate, operandNames);
            }

            string predicateText = (arm.Predicate is null ? null : NodePrinter.PrettyPrint(arm.Predicate, null, ctx.CurrentFileLocator)) ?? "TRUE";
            int line = arm.LocationAnchor is null ? 0 : locationService.GetNodeStartLine(arm.LocationAnchor, ctx.CurrentFileLocator);

            IReadOnlyList<PredicateDiagnostic>? diagnostics = null;
            IReadOnlyList<ResolvedColumnRef> columns;
            PredicateNode? root;
            // A gate that builds the predicate supplies both columns and root and skips
            // decomposition, so no diagnostics are recorded for that arm.
            if (TryCardinalityGate(arm.Predicate, record, ctx, out var gateRoot, out var gateColumns))
            {
                columns = gateColumns;
                root = gateRoot;
            }
            else
            {
                // Otherwise the operand names are resolved to columns through the symbol resolver
                // and the variable bindings, and the resulting operand-to-column map is passed to
                // decomposition along with the dialect's LIKE pattern syntax; a null decomposition
                // leaves the root null.
                columns = MiningResolution.ResolveOperandsMapped(
                    operandNames,
                    ctx.SymbolResolver,
                    variableBindingsSnapshot,
                    ctx.Mappings,
                    out var columnByOperand);
                PredicateDecomposition? decomposition = BranchPredicateFactory.Decompose(
                    arm.Predicate,
                    predicateText,
                    columns,
                    ctx.Mappings.LikePatternSyntax,
                    columnByOperand);
                root = decomposition?.Root;
                if (decomposition?.Diagnostics is { } decompositionDiagnostics)
                {
                    // The diagnostics are copied into a list owned by this branch.
                    diagnostics = decompositionDiagnostics.ToList();
                }
            }

            // A predicate with neither columns nor a decomposition is offered to the non-bindable rules.
            string? nonBindableSubKind = null;
            if (columns.Count == 0 && root is null)
            {
                // The return value is ignored; when no rule classifies the predicate, the sub-kind
                // stays null.
                TryClassifyNonBindable(arm.Predicate, record, out nonBindableSubKind);
            }

            // The index is the branch count before adding, so indexes run 0, 1, 2 in append order
            // across every construct of the object, shared with WHERE_FILTER branches added the
            // same way.
            int branchIndex = record.Branches.Count;
            var branch = new BranchRecord(
                branchIndex,
                arm.Kind.ToString(),
                line,
                predicateText,
                columns,
                root,
                nonBindableSubKind,
                BranchPredicateParameters.Collect(root))
            {
                Diagnostics = diagnostics
            };

            record.Branches.Add(branch);
        }
    }

    // Runs every contributed gate; the first one that builds the predicate wins.
    private bool TryCardinalityGate(
        SqlExpr? predicate,
        MiningObjectRecord record,
        PreConversionAssessmentContext ctx,
        out PredicateNode? node,
        out IReadOnlyList<ResolvedColumnRef> columns)
    {
        foreach (var gate in cardinalityGates)
        {
            // A declined gate's out values are overwritten by the next gate or reset below, so a
            // refusal leaves nothing behind.
            if (gate.TryBuild(predicate, record, ctx, out node, out columns))
            {
                return true;
            }
        }

        node = null;
        columns = Array.Empty<ResolvedColumnRef>();
        return false;
    }

    // Runs every contributed rule; the first classification wins.
    private bool TryClassifyNonBindable(SqlExpr? predicate, MiningObjectRecord record, out string? subKind)
    {
        foreach (var rule in nonBindableRules)
        {
            if (rule.TryClassify(predicate, record, out subKind))
            {
                return true;
            }
        }

        subKind = null;
        return false;
    }

    // Adds the named operands on either side of a comparison predicate.
    private static void CollectComparisonOperandNames(SqlExpr? predicate, List<ISqlName> operandNames)
    {
        // Only a top-level comparison is inspected; AND/OR trees and other predicate kinds add
        // nothing.
        if (predicate is not SqlComparisonOperation comparison)
        {
            return;
        }

        AddNamedOperand(comparison.Left, operandNames);
        AddNamedOperand(comparison.Right, operandNames);
    }

    private static void AddNamedOperand(SqlExpr? expression, List<ISqlName> operandNames)
    {
        // Only a side that is itself a name is added, so `a = b + 1` yields a alone.
        if (expression?.GetExpr() is ISqlName named)
        {
            operandNames.Add(named);
        }
    }
}
