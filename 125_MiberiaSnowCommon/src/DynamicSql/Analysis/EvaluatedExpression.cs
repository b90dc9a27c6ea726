/*
 * Represents the result of evaluating a dynamic SQL expression in one of three states. A Certain
 * result holds an ordered list of literal and variable-reference segments, a Conditional one holds
 * a flat list of possible branch results, and an Unresolvable one holds neither. Each result also
 * carries an origin assignment id. Instances are made only by the private factories that the
 * nested Builder exposes. The constructor estimates emitted lengths at once, while the rendered
 * string is built on first request through PlainTextSegmentVisitor.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public class EvaluatedExpression : IExpressionEvalResult, IBackPropOrigin
{
    public VariableConfidence Confidence { get; }
    public int OriginAssignmentId { get; }
    /// <summary>
    /// Exposes the enum as an int so the IsCertain, IsConditional and IsUnresolvable extensions can
    /// test any result through the interface.
    /// </summary>
    public int ConfidenceLevel => (int)Confidence;
    public IReadOnlyList<IDynamicSqlSegment>? Segments { get; }
    public IReadOnlyList<IExpressionEvalResult>? BranchResults { get; }
    public long ResolvedLength { get; }
    public long InlineLength { get; }
    public string? ResolvedValue => resolvedValue.Value;

    /// <summary>
    /// Rendering is deferred to the first read of ResolvedValue and then cached by Lazy.
    /// </summary>
    private readonly Lazy<string?> resolvedValue;

    private EvaluatedExpression(
        VariableConfidence confidence,
        IReadOnlyList<IDynamicSqlSegment>? segments,
        IReadOnlyList<IExpressionEvalResult>? branchResults,
        int originAssignmentId = 0)
    {
        Confidence = confidence;
        Segments = segments;
        BranchResults = branchResults;
        OriginAssignmentId = originAssignmentId;
        // Unlike the rendered string, lengths are estimated here, eagerly; for a conditional this
        // reads the lengths its branches computed when they were built.
        resolvedValue = new Lazy<string?>(ComputeResolvedValue);
        (ResolvedLength, InlineLength) = EstimateEmittedLength(confidence, segments, branchResults);
    }

    /// <summary>Rendered string for this expression. Literal spine only.</summary>
    public override string ToString()
    {
        // Conditional and unresolvable results have no segments and render as the empty string.
        if (Segments is null) return string.Empty;
        var sb = new StringBuilder();
        var visitor = new PlainTextSegmentVisitor(sb);
        // Variable references whose state is not certain append nothing, so the text can have gaps
        // where unknown values go.
        foreach (var segment in Segments)
            segment.Accept(visitor);
        return sb.ToString();
    }

    /// <summary>All distinct resolved values across all branches.</summary>
    public IEnumerable<string> GetAllResolvedValues()
    {
        switch (Confidence)
        {
            case VariableConfidence.Certain:
                // A certain result yields at most its single resolved value.
                if (ResolvedValue is not null)
                    yield return ResolvedValue;
                break;
            case VariableConfidence.Conditional:
                if (BranchResults is not null)
                {
                    // A value repeated across branches is yielded once, in the order first met;
                    // nested conditionals contribute through their own recursive call.
                    var seen = new HashSet<string>();
                    foreach (var branch in BranchResults)
                    {
                        foreach (var v in branch.GetAllResolvedValues())
                            if (seen.Add(v))
                                yield return v;
                    }
                }
                break;
            default:
                break;
        }
    }

    private static EvaluatedExpression CreateCertain(
        IDynamicSqlSegment segment,
        int originAssignmentId)
    {
        return new EvaluatedExpression(VariableConfidence.Certain, [segment], null, originAssignmentId);
    }

    private static EvaluatedExpression CreateCertain(
        IReadOnlyList<IDynamicSqlSegment> segments,
        int originAssignmentId)
    {
        return new EvaluatedExpression(VariableConfidence.Certain, segments, null, originAssignmentId);
    }

    private static IExpressionEvalResult CreateConditional(
        List<IExpressionEvalResult> branches,
        int originAssignmentId)
    {
        // An empty branch list leaves nothing to choose from, so it becomes unresolvable while
        // keeping the origin id.
        if (branches.Count == 0)
            return CreateUnresolvable(originAssignmentId);
        // A single branch is returned unchanged, so the origin id passed here is not applied to
        // it.
        if (branches.Count == 1)
            return branches[0];

        var flattened = new List<IExpressionEvalResult>();
        foreach (var branch in branches)
        {
            // Conditional branches are spliced in one level deep, so a conditional of conditionals
            // becomes one flat list; duplicates are kept.
            if (branch.IsConditional() && branch.BranchResults != null)
                flattened.AddRange(branch.BranchResults);
            else
                flattened.Add(branch);

            // The cap is checked after each branch: three branches that are each conditionals of
            // 100 results reach 300 on the third splice, and the whole result becomes
            // unresolvable.
            if (flattened.Count > 256)
            {
                return CreateUnresolvable(originAssignmentId);
            }
        }
        return new EvaluatedExpression(VariableConfidence.Conditional, null, flattened, originAssignmentId);
    }

    private static EvaluatedExpression CreateUnresolvable(int originAssignmentId)
    {
        return new EvaluatedExpression(VariableConfidence.Unresolvable, null, null, originAssignmentId);
    }

    /// <summary>
    /// A conditional reports its first branch's value as its representative, which is null when
    /// that branch is unresolvable.
    /// </summary>
    private string? ComputeResolvedValue() => Confidence switch
    {
        VariableConfidence.Certain => ToString(),
        VariableConfidence.Conditional => BranchResults?.FirstOrDefault()?.ResolvedValue,
        _ => null,
    };

    /// <summary>
    /// Estimates the resolved and inline lengths of the emitted text. Literals
    /// count at their exact length, variable references add a flat 64 characters
    /// to their own length, and each conditional branch adds a flat 64 characters.
    /// </summary>
    private static (long Resolved, long Inline) EstimateEmittedLength(
        VariableConfidence confidence,
        IReadOnlyList<IDynamicSqlSegment>? segments,
        IReadOnlyList<IExpressionEvalResult>? branchResults)
    {
        const long EnginePadding = 64;
        // Example: a literal "abc" plus a non-certain reference with a two-character name gives 3
        // + 64 + 2*7/3 = 3 + 64 + 4 = 71, so ResolvedLength is 64 + 71*7/3 = 64 + 165 = 229 and
        // InlineLength is 71.
        if (confidence == VariableConfidence.Certain && segments is not null)
        {
            long literalLength = 0;
            foreach (var segment in segments)
            {
                switch (segment)
                {
                    case LiteralSegment literal:
                        literalLength += literal.Text?.Length ?? 0;
                        break;
                    case VariableRefSegment variableRef:
                        literalLength += EnginePadding + ReferenceLengthOf(variableRef);
                        break;
                }
            }
            // The first tuple element, stored as ResolvedLength, is the padded 7/3 expansion; the
            // second, stored as InlineLength, is the summed length itself; integer division
            // truncates.
            long inline = EnginePadding + literalLength * 7 / 3;
            return (inline, literalLength);
        }
        if (confidence == VariableConfidence.Conditional && branchResults is not null)
        {
            long resolved = 0, inline = 0;
            foreach (var branch in branchResults)
            {
                // Two branches with ResolvedLength 229 each give 229*2 + 2*64 = 586.
                resolved += branch.ResolvedLength + EnginePadding;
                inline += InlineLengthOf(branch) + EnginePadding;
            }
            return (resolved, inline);
        }
        // Unresolvable results, and states lacking the segments or branches needed above, get
        // padding only.
        return (EnginePadding, EnginePadding);
    }

    private static long ReferenceLengthOf(VariableRefSegment variableRef)
    {
        // A certain reference resolves to constant text, so its inline length is
        // that of the text. Other references are sized from the variable name.
        if (variableRef.State.IsCertain())
            return InlineLengthOf(variableRef.State);
        // A non-certain reference with a six-character name is sized 6*7/3 = 14; a null name
        // counts as zero.
        return (variableRef.VariableName?.Length ?? 0) * 7L / 3;
    }

    /// <summary>
    /// Inline length of a result; results that are not evaluated expressions fall
    /// back to their resolved length.
    /// </summary>
    private static long InlineLengthOf(IExpressionEvalResult result) => result switch
    {
        EvaluatedExpression evaluated => evaluated.InlineLength,
        _ => result.ResolvedLength,
    };

    // --- Builder ---

    public class Builder
    {
        private readonly List<IDynamicSqlSegment> segments = [];
        private readonly int originAssignmentId;

        public Builder() : this(0) { }

        public Builder(int originAssignmentId) => this.originAssignmentId = originAssignmentId;

        public Builder AddLiteral(string text)
        {
            segments.Add(new LiteralSegment(text, originAssignmentId));
            return this;
        }

        /// <summary>
        /// The segment takes the given wrapper id, not the builder's origin id that literals
        /// receive.
        /// </summary>
        public Builder AddVariableRef(string variableName, IExpressionEvalResult state, int wrapperOriginId)
        {
            segments.Add(new VariableRefSegment(variableName, state, wrapperOriginId));
            return this;
        }

        public Builder AddSegment(IDynamicSqlSegment segment)
        {
            segments.Add(segment);
            return this;
        }

        public Builder AddSegments(IEnumerable<IDynamicSqlSegment> segmentsToAdd)
        {
            segments.AddRange(segmentsToAdd);
            return this;
        }

        /// <summary>
        /// The segments are copied into a new list, so later additions to the builder do not change
        /// results already built.
        /// </summary>
        public EvaluatedExpression Build() =>
            CreateCertain(segments.ToList(), originAssignmentId);

        public static IExpressionEvalResult Certain(string value, int originAssignmentId = 0) =>
            CreateCertain(new LiteralSegment(value, originAssignmentId), originAssignmentId);

        public static IExpressionEvalResult Conditional(List<IExpressionEvalResult> branches, int originAssignmentId = 0) =>
            CreateConditional(branches, originAssignmentId);

        public static IExpressionEvalResult Unresolvable(int originAssignmentId = 0) =>
            CreateUnresolvable(originAssignmentId);
    }
}
