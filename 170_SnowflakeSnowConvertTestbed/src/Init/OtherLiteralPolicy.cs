using System.Collections;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// OAPEN-OTHER-CASE-SENSITIVE. <c>a.TYPE Other b</c> inside a filter is a case-sensitive string
/// equality: folded into a climb edge it matches any other spelling that folds to the same
/// identifier. The verdict depends on the branch tree, so it is locked during the
/// configure step, where both trees are known: a <c>Const(other)</c> literal is admissible only
/// when its comparison keeps its base verdict, and every comparison in which <c>other</c> was
/// definitely-distinct stays witnessable complete.
/// </summary>
internal static class OtherLiteralPolicy
{
    // The readable spelling of the upstream observation value, first: keeps the reports legible.
    private const string ReadableStem = "OTHER";
    private const string LettersDescending = "ZYXWVUTSRQPONMLKJIHGFEDCBA";
    private const string DigitsDescending = "9876543210";

    /// <summary>
    /// Every candidate literal, in a deterministic order: the readable stem, then -2..-9 suffixes,
    /// then the single letters Z..A, then -10..-99, then the digits 9..0, then the two-letter cross
    /// product.
    /// </summary>
    internal static IEnumerable<string> Candidates()
    {
        yield return ReadableStem;
        // Suffixes 2..9 precede the single letters and 10..99 follow them, so short readable
        // spellings are tried before longer ones.
        for (var suffix = 2; suffix <= 9; suffix++)
        {
            yield return ReadableStem + suffix;
        }

        foreach (var letter in LettersDescending)
        {
            yield return letter.ToString();
        }

        for (var suffix = 10; suffix <= 99; suffix++)
        {
            yield return ReadableStem + suffix;
        }

        foreach (var digit in DigitsDescending)
        {
            yield return digit.ToString();
        }

        foreach (var first in LettersDescending)
        {
            foreach (var second in LettersDescending)
            {
                yield return string.Concat(first, second);
            }
        }
    }

    /// <summary>
    /// <paramref name="keepsEveryComparisonWitnessable"/> answers, for a candidate text, whether the
    /// base trees then witness every comparison in which the column could equal that text as
    /// complete. The text is rejected when it is already a member, violates the column's own kind or
    /// any table check EITHER verdict could lean on, or breaks such a certificate: the verdict then
    /// depends on the data, and the two trees diverged on nothing but the choice of the literal.
    /// </summary>
    internal static string? Choose(
        ColumnState column,
        IReadOnlyCollection<string> members,
        IReadOnlyList<CheckConstraintState> tableChecks,
        Func<string, bool> keepsEveryComparisonWitnessable)
    {
        var sameValue = ComparesCaseSensitively(column)
            ? StringComparer.Ordinal
            : StringComparer.OrdinalIgnoreCase;
        var checks = tableChecks.Select(check => check.Root).OfType<ExprState>().ToArray();
        // The first candidate passing every test wins, so the result is stable for the same
        // inputs; null when the whole sequence, ending after the two-letter pairs, is exhausted.
        return Candidates().FirstOrDefault(candidate =>
            !members.Contains(candidate, sameValue) &&
            ColumnKindValidator.TryValidate(column, candidate, out _) &&
            !ViolatesAnyCheck(checks, column, candidate) &&
            keepsEveryComparisonWitnessable(candidate));
    }

    // Only an explicit case-sensitive declaration compares ordinally; an undeclared collation
    // may absorb another spelling into the same value.
    private static bool ComparesCaseSensitively(ColumnState column)
    {
        // A null CaseInsensitive counts as insensitive here, the cautious choice for membership.
        return column.CaseInsensitive == false;
    }

    private static bool ViolatesAnyCheck(IReadOnlyList<ExprState> checks, ColumnState column, string candidate)
    {
        // With no checks no evaluator is created.
        if (checks.Count == 0)
        {
            return false;
        }

        var evaluator = new CheckEvaluator();
        // The check is evaluated under both the raw and the normalized column name, since a check
        // may reference either spelling; Distinct avoids evaluating the same name twice.
        var spellings = new[] { column.Name, Emit.IdentifierNormalizer.StripPart(column.Name) }.Distinct(StringComparer.Ordinal).ToArray();
        // Only a definite Violated result rejects a candidate; any other evaluation result lets it
        // through.
        return checks.Any(root => spellings.Any(name => evaluator.Evaluate(root, name, column, candidate) == CheckEvalResult.Violated));
    }
}
