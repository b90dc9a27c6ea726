namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Owns the mapping between transformation ids and the CTE names emitted for them, plus
/// uniqueness bookkeeping so two distinct transformations never reuse the same CTE name.
/// Lookups and duplicate-detection share one store, keeping "is this name taken?"
/// and "which CTE does transformation X own?" in lockstep.
/// </summary>
public sealed class CteNameRegistry
{
    public const string CtePrefix = "cte_";

    /// <summary>
    /// Each transformation id maps to exactly one name; usedNames always holds exactly the current
    /// values of this map.
    /// </summary>
    private readonly Dictionary<string, string> namesByTransformationId = new();
    /// <summary>
    /// Ordinal comparison makes "cte_A" and "cte_a" count as different names.
    /// </summary>
    private readonly HashSet<string> usedNames = new(StringComparer.Ordinal);

    /// <summary>
    /// Registers <paramref name="transformationId"/> -> <paramref name="cteName"/>. If the
    /// transformation already had a CTE assigned, the old name is released from the used-names
    /// set so callers can safely reassign ids.
    /// </summary>
    public void Register(string transformationId, string cteName)
    {
        // Re-registering an id frees its old name for others. Registering a name already held by
        // another id is not checked here.
        if (namesByTransformationId.TryGetValue(transformationId, out var previous))
        {
            usedNames.Remove(previous);
        }

        namesByTransformationId[transformationId] = cteName;
        usedNames.Add(cteName);
    }

    public string? Get(string transformationId)
        => namesByTransformationId.TryGetValue(transformationId, out var name) ? name : null;

    /// <summary>
    /// Returns the CTE name already owned by <paramref name="transformationId"/>, or — if the
    /// transformation hasn't been allocated yet — the first uniqueness-suffixed variant of
    /// <paramref name="candidateName"/> that doesn't collide with an existing CTE. The chosen
    /// name is registered against <paramref name="transformationId"/> before returning.
    /// </summary>
    public string Allocate(string transformationId, string candidateName)
    {
        // A second call for the same id returns the first name, even if the candidate differs.
        var existing = Get(transformationId);
        if (existing is not null)
        {
            return existing;
        }

        var uniqueName = candidateName;
        // The suffix starts at 2, so the second "cte_x" becomes "cte_x_2" and the third "cte_x_3".
        var counter = 2;
        while (usedNames.Contains(uniqueName))
        {
            uniqueName = $"{candidateName}_{counter}";
            counter++;
        }

        Register(transformationId, uniqueName);
        return uniqueName;
    }
}
