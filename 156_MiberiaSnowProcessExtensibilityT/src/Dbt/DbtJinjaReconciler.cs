using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks.Dbt;

/// <summary>
/// Restores Jinja references and statement tags that Jinja compilation removed
/// during the SCT conversion phase.
/// <para>
/// Before conversion, the staging step tokenizes the dbt source, replacing
/// references and statement tags with inert <c>__DBTJ_&lt;kind&gt;_####__</c>
/// placeholders. Two artifacts of the conversion are repaired here against the
/// sidecar map:
/// </para>
/// <para>
/// <b>1. References commented out.</b> A placeholder that was live in the
/// tokenized source can end up inside a line comment in the output.
/// <see cref="JinjaReferenceRescuer"/> strips one comment level so the
/// reference comes back live.
/// </para>
/// <para>
/// <b>2. Statement tags lost or duplicated.</b> The expected count per
/// placeholder comes from the tokenized source. See
/// <see cref="JinjaStatementTagReconciler"/>.
/// </para>
/// <para>
/// Whatever remains wrong after both repairs is reported through
/// <see cref="DbtJinjaReconcileStats"/>.
/// </para>
/// </summary>
public static class DbtJinjaReconciler
{
    /// <summary>
    /// Reconciles <paramref name="convertedText"/> against the sidecar
    /// <paramref name="entries"/>. Swallowed references are rescued before statement
    /// tags are reconciled.
    /// </summary>
    /// <param name="convertedText">SCT output for a tokenized source.</param>
    /// <param name="tokenizedSourceText">The staged source handed to SCT.</param>
    /// <param name="entries">Sidecar map entries in tokenization order.</param>
    /// <param name="stats">Repair counts: references rescued, duplicate tags removed, tags reinserted, and any residuals that remain after the repairs ran.</param>
    /// <returns>The reconciled text (or <paramref name="convertedText"/> when unchanged).</returns>
    public static string Reconcile(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out DbtJinjaReconcileStats stats)
    {
        // Any missing input returns the converted text as is with zero stats; a null converted
        // text becomes an empty string so callers never get null back.
        if (string.IsNullOrEmpty(convertedText) || string.IsNullOrEmpty(tokenizedSourceText) ||
            entries == null)
        {
            stats = default;
            return convertedText ?? string.Empty;
        }

        // Materialized once because the entries are enumerated by the rescue, the tag pass and the
        // verification in turn.
        var ordered = entries.ToList();
        if (ordered.Count == 0)
        {
            stats = default;
            return convertedText;
        }

        // Rescue runs first: unwrapping a comment run can also bring statement placeholders on
        // those lines back into the text, and the tag counts must see that.
        var rescued = RescueSwallowedReferences(convertedText, tokenizedSourceText, ordered, out var rescuedCount);
        var reconciled = ReconcileStatementTags(rescued, tokenizedSourceText, ordered,
            out var removedCount, out var reinsertedCount);

        // Measure what is still wrong rather than assuming the two rules above are
        // exhaustive.
        VerifyInvariants(reconciled, tokenizedSourceText, ordered,
            out var residualSwallowed, out var residualImbalances);

        // Rescued and repair counts come from the passes; residuals come from re-measuring the
        // final text, so a repair that fell short shows up in both.
        stats = new DbtJinjaReconcileStats(
            rescuedCount, removedCount, reinsertedCount, residualSwallowed, residualImbalances);

        return reconciled;
    }

    /// <summary>
    /// Measures what a reconciled result still gets wrong, against the sidecar:
    /// dependency placeholders with fewer live occurrences than in the tokenized
    /// source, and statement placeholders whose count differs from the source.
    /// </summary>
    public static void VerifyInvariants(
        string result,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out int residualSwallowedReferences,
        out int residualTagImbalances)
    {
        residualSwallowedReferences = 0;
        residualTagImbalances = 0;
        // With any input missing both residuals stay zero, which reads the same as a fully
        // repaired model.
        if (string.IsNullOrEmpty(result) || string.IsNullOrEmpty(tokenizedSourceText) ||
            entries == null)
        {
            return;
        }

        // Evaluate each placeholder once: a dependency is never also measured as
        // a statement tag.
        foreach (var entry in entries)
        {
            if (JinjaPlaceholderKinds.IsDependency(entry))
            {
                // Only a shortfall counts: a reference that appears live more often than in the
                // source is not reported.
                var lostTo = JinjaTextScanner.CountLiveOccurrences(tokenizedSourceText, entry.Placeholder)
                             - JinjaTextScanner.CountLiveOccurrences(result, entry.Placeholder);
                if (lostTo > 0)
                {
                    residualSwallowedReferences++;
                }
            }
            else if (JinjaPlaceholderKinds.IsStatement(entry.Placeholder))
            {
                // Statement tags are compared by raw count including commented copies, unlike
                // dependencies, which are compared by live count.
                if (JinjaTextScanner.CountOccurrences(tokenizedSourceText, entry.Placeholder)
                    != JinjaTextScanner.CountOccurrences(result, entry.Placeholder))
                {
                    residualTagImbalances++;
                }
            }
        }
    }

    /// <summary>
    /// Restores references that ended up inside a line-comment run. Delegates
    /// to <see cref="JinjaReferenceRescuer"/>.
    /// </summary>
    public static string RescueSwallowedReferences(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out int rescuedCount) =>
        JinjaReferenceRescuer.Rescue(convertedText, tokenizedSourceText, entries, out rescuedCount);

    /// <summary>
    /// Reconciles statement tags against the sidecar. Usable alone when only
    /// this repair is wanted.
    /// </summary>
    /// <param name="convertedText">SCT output for a tokenized source.</param>
    /// <param name="tokenizedSourceText">The staged source handed to SCT.</param>
    /// <param name="entries">Sidecar map entries in tokenization order.</param>
    /// <param name="removedCount">Excess duplicate tags removed.</param>
    /// <param name="reinsertedCount">Lost tags written back.</param>
    /// <returns>The reconciled text (or <paramref name="convertedText"/> when unchanged).</returns>
    public static string ReconcileStatementTags(
        string convertedText,
        string tokenizedSourceText,
        IEnumerable<JinjaMapEntry> entries,
        out int removedCount,
        out int reinsertedCount) =>
        JinjaStatementTagReconciler.Reconcile(convertedText, tokenizedSourceText, entries, out removedCount, out reinsertedCount);
}

/// <summary>
/// Counts of each repair <see cref="DbtJinjaReconciler"/> applied to one model.
/// Zero across the board leaves the SCT output unchanged.
/// </summary>
/// <param name="RescuedReferences">Swallowed references restored by stripping a comment level.</param>
/// <param name="RemovedDuplicateTags">Statement tags removed because they occurred more often than in the tokenized source.</param>
/// <param name="ReinsertedTags">Lost statement tags written back.</param>
/// <param name="ResidualSwallowedReferences">Model references still commented out after the repairs ran.</param>
/// <param name="ResidualTagImbalances">Statement tags whose count still differs from the tokenized source.</param>
/// <remarks>
/// <para>
/// The residual figures only cover what can be measured against the sidecar;
/// a <c>false</c> <see cref="HasResidualFailures"/> does not prove that no
/// placeholder survives in the output. Treat residuals as diagnostics.
/// </para>
/// </remarks>
public readonly record struct DbtJinjaReconcileStats(
    int RescuedReferences,
    int RemovedDuplicateTags,
    int ReinsertedTags,
    int ResidualSwallowedReferences = 0,
    int ResidualTagImbalances = 0)
{
    /// <summary>True when at least one repair changed the output text.</summary>
    public bool HasRepairs => RescuedReferences > 0 || RemovedDuplicateTags > 0 || ReinsertedTags > 0;

    /// <summary>True when a measurable residual remains &#8212; see the type remarks.</summary>
    public bool HasResidualFailures => ResidualSwallowedReferences > 0 || ResidualTagImbalances > 0;

    /// <inheritdoc />
    public override string ToString()
    {
        // Segments join with ", " only after the first, so a single repair prints with no leading
        // separator.
        var parts = new System.Text.StringBuilder();
        if (RescuedReferences > 0)
        {
            parts.Append($"{RescuedReferences} ref(s) un-commented");
        }
        if (RemovedDuplicateTags > 0)
        {
            parts.Append(parts.Length > 0 ? ", " : string.Empty).Append($"{RemovedDuplicateTags} duplicate tag(s) removed");
        }
        if (ReinsertedTags > 0)
        {
            parts.Append(parts.Length > 0 ? ", " : string.Empty).Append($"{ReinsertedTags} dropped tag(s) reinserted");
        }
        if (ResidualSwallowedReferences > 0)
        {
            parts.Append(parts.Length > 0 ? ", " : string.Empty)
                 .Append($"UNRESOLVED: {ResidualSwallowedReferences} ref(s) still commented");
        }
        if (ResidualTagImbalances > 0)
        {
            parts.Append(parts.Length > 0 ? ", " : string.Empty)
                 .Append($"UNRESOLVED: {ResidualTagImbalances} tag(s) still unbalanced");
        }
        return parts.Length > 0 ? parts.ToString() : "no repairs";
    }
}
