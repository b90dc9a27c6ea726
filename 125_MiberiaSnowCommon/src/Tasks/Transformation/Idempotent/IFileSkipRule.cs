namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// One constraint in the composition serving this run: a predicate over the entry from operational metadata. Adding a constraint is adding a rule here; the decider is unchanged.
/// </summary>
public interface IFileSkipRule
{
    /// <summary>
    /// Evaluates the rule against an entry the pre-run snapshot already anchored.
    /// </summary>
    /// <remarks>Existence is the decider's anchor, not the rule's -- the snapshot index keys existing files only, so no rule re-stats (CONVERT-773); and a post-conversion output is never entered into the index, so nothing consults a rule for what this run wrote.</remarks>
    /// <param name="entry">The pre-run snapshot entry for the path (Cargos.Converted_File).</param>
    /// <param name="absoluteConvertedPath">Absolute path of the existing output being evaluated.</param>
    /// <returns>A decision; allow-by-default when the constraint has nothing to imply.</returns>
    SkipDecision Evaluate(ConversionSnapshotEntry entry, string absoluteConvertedPath);
}
