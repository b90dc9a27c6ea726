using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Walks a branch's captured predicate tree against one proposed answer and decides whether that branch would
/// take. Only plain comparison atoms on a single walker-rewritten <c>param</c> operand with no columns are folded
/// (including <c>IS [NOT] NULL</c>), against the candidate's bound value; a parameter with no candidate binding,
/// a non-value candidate, or any other node abstains as <see cref="PredicateResult.Undecidable"/> rather than
/// leaning either way.
/// </summary>
/// <remarks>
/// AND / OR fold their operands' verdicts through <see cref="PredicateValueComparer"/>; NOT inverts a decided
/// operand and keeps an undecidable one undecidable.
/// </remarks>
internal sealed class ParameterPredicateEvaluator : ExprVisitor<IReadOnlyDictionary<string, ExecArg>, PredicateResult>
{
    /// <summary>
    /// Defaults to standard LIKE syntax when the caller passes none, so a LIKE comparison always
    /// has a rule to apply.
    /// </summary>
    private readonly LikeSyntax _likeSyntax;
    private readonly Dictionary<string, ValueKind> _kindByParameter =
        new(StringComparer.OrdinalIgnoreCase);

    public ParameterPredicateEvaluator(
        IEnumerable<ProcedureParameterState> parameters, LikeSyntax likeSyntax = null)
    {
        _likeSyntax = likeSyntax ?? LikeSyntax.Standard;
        foreach (var parameter in parameters)
        {
            // TryAdd keeps the first parameter declared under a name. A later duplicate that
            // differs only by case or surrounding spaces never replaces its kind.
            _kindByParameter.TryAdd(parameter.Name.Trim(), KindOf(parameter.TypeCategory));
        }
    }

    /// <summary>
    /// Whether <paramref name="predicate"/> holds when each parameter takes the candidate's value in
    /// <paramref name="argsByParameter"/> (keyed by the normalized name the walker recorded). Anything the walk
    /// cannot model abstains as <see cref="PredicateResult.Undecidable"/>.
    /// </summary>
    public PredicateResult Evaluate(
        ExprState predicate,
        IReadOnlyDictionary<string, ExecArg> argsByParameter) => Visit(predicate, argsByParameter);

    /// <summary>
    /// Any node kind without its own visit abstains instead of guessing, so unmodelled syntax can
    /// never flip a branch verdict.
    /// </summary>
    protected override PredicateResult VisitUnknown(
        ExprState node,
        IReadOnlyDictionary<string, ExecArg> args) => PredicateResult.Undecidable;

    /// <summary>
    /// A node with null Args folds an empty operand list; the verdict for that case is whatever
    /// Connective gives for no inputs.
    /// </summary>
    protected override PredicateResult VisitAnd(
        ExprState node,
        IReadOnlyDictionary<string, ExecArg> args) =>
        PredicateValueComparer.Connective(
            (node.Args ?? []).Select(child => Visit(child, args)), isAnd: true);

    protected override PredicateResult VisitOr(
        ExprState node,
        IReadOnlyDictionary<string, ExecArg> args) =>
        PredicateValueComparer.Connective(
            (node.Args ?? []).Select(child => Visit(child, args)), isAnd: false);

    protected override PredicateResult VisitNot(
        ExprState node,
        IReadOnlyDictionary<string, ExecArg> args)
    {
        // Only a NOT with exactly one operand is folded. Zero or several operands abstain.
        if (node.Args is not [var operand]) return PredicateResult.Undecidable;
        // NOT of an undecidable operand stays undecidable.
        return Visit(operand, args) switch
        {
            PredicateResult.Satisfied => PredicateResult.Violated,
            PredicateResult.Violated => PredicateResult.Satisfied,
            _ => PredicateResult.Undecidable
        };
    }

    protected override PredicateResult VisitComparison(
        ExprState node,
        IReadOnlyDictionary<string, ExecArg> args)
    {
        var atom = ExprAtoms.View(node);
        // Only a comparison whose first operand is a walker-rewritten param node qualifies. A
        // parameter found deeper in the atom does not count.
        var walkerOperated = node.Args is [{ Op: "param" }, ..];
        // `IS [NOT] NULL` rides the same seam: the atom is its own operator, no literal operand, and the
        // verdict is whether the bound value is Null.
        if (atom.IsPlain
            && atom.Columns.Count == 0
            && atom.Parameters.Count == 1
            && walkerOperated)
        {
            // Trimmed so it matches the trimmed names used as keys in the kind map and the
            // walker's normalized argument keys.
            var name = atom.Parameters[0].Trim();
            if (!args.TryGetValue(name, out var arg))
            {
                // No binding for this parameter means its value is unknown, so the branch is
                // neither taken nor refused.
                return PredicateResult.Undecidable;
            }
            if (atom.Operator is "IS NULL" or "IS NOT NULL")
            {
                var isNull = arg.Kind == ExecArgKind.Null;
                return PredicateValueComparer.Verdict(atom.Operator == "IS NULL" ? isNull : !isNull);
            }
            // A value candidate with a null RawValue, or any other candidate kind, falls through
            // to Undecidable.
            if (arg is { Kind: ExecArgKind.Value, RawValue: { } value })
            {
                // A parameter missing from the declared list compares as a string.
                return PredicateValueComparer.CompareAtom(
                    _kindByParameter.GetValueOrDefault(name, ValueKind.String), value,
                    atom.Operator, atom.Values, new LikeRule(_likeSyntax, false, node.Like));
            }
        }
        return PredicateResult.Undecidable;
    }

    /// <summary>
    /// A null or unrecognised type category falls back to String. The match ignores case and
    /// surrounding spaces.
    /// </summary>
    internal static ValueKind KindOf(string typeCategory) => typeCategory?.Trim().ToLowerInvariant() switch
    {
        "integer" => ValueKind.Integer,
        "number" => ValueKind.Number,
        "date" => ValueKind.Date,
        "boolean" => ValueKind.Boolean,
        "binary" => ValueKind.Binary,
        _ => ValueKind.String
    };
}
