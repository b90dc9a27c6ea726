using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Resolves <c>.LABEL</c>/<c>.GOTO</c> pairs against the section stream that the
/// flat statement list compiles into.
///
/// Label sections and GOTO jump keys are assigned together here, so a jump can
/// never reference a section key that no section defines.
/// </summary>
public sealed class TdsLabelSections
{
    /// <summary>
    /// The section that holds the statements before the first LABEL.
    /// </summary>
    public const string InitialSectionKey = "SC_PROCESS";

    /// <summary>
    /// Name of the label variable.
    /// </summary>
    public const string LabelVariableName = "SC_LABEL";

    // Occurrence 1 of a label keeps its name; later occurrences get "__2", "__3", ...
    private const string SuffixSeparator = "__";

    /// <summary>
    /// Both maps use reference equality, so two nodes with the same text are still kept apart.
    /// </summary>
    private readonly Dictionary<TdsLabel, string> keys;
    private readonly Dictionary<TdsGoto, string> jumps;

    private TdsLabelSections(Dictionary<TdsLabel, string> keys, Dictionary<TdsGoto, string> jumps)
    {
        this.keys = keys;
        this.jumps = jumps;
    }

    /// <summary>
    /// Builds the label sections from the statements before the first label and
    /// the labels that follow them.
    /// </summary>
    public static TdsLabelSections Create(
        IEnumerable<ITdsScriptStatement> statsBeforeLabels,
        IReadOnlyList<LabelValue> labels)
    {
        // A label without a name is grouped under the empty string.
        var names = labels
            .Select(label => TdsDotCommandSection.NameOf(label.LabelNode) ?? string.Empty)
            .ToList();
        // Statements before the first label get section index -1, so a jump from there can reach a
        // label at index 0.
        var gotos = GotosOf(statsBeforeLabels, -1)
            .Concat(labels.SelectMany((label, index) => GotosOf(label.LabelStats, index)))
            .ToList();
        // Keys come back in label order, so keys[i] belongs to labels[i].
        var keys = CreateKeys(names, gotos.Select(@goto => @goto.name));

        // Names are compared ignoring case, so LABEL Done and GOTO DONE match.
        var labelIndexesByName = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
        var labelKeys = new Dictionary<TdsLabel, string>(ReferenceEqualityComparer.Instance);
        for (var i = 0; i < labels.Count; i++)
        {
            if (!labelIndexesByName.TryGetValue(names[i], out var indexes))
            {
                indexes = [];
                labelIndexesByName[names[i]] = indexes;
            }

            indexes.Add(i);
            labelKeys[labels[i].LabelNode] = keys[i];
        }

        var jumpKeys = new Dictionary<TdsGoto, string>(ReferenceEqualityComparer.Instance);
        foreach (var (@goto, name, sectionIndex) in gotos)
        {
            if (!labelIndexesByName.TryGetValue(name, out var indexes))
            {
                // No .LABEL with this name: a jump to the initial section resolves
                // without a section key, any other name stays unresolved.
                if (IsInitialSectionName(name))
                {
                    // The entry is stored with a null key, so TryResolveJump still returns true
                    // for it.
                    jumpKeys[@goto] = null;
                }

                continue;
            }

            // A name defined only at or before the jump's own section leaves the key null, while
            // the jump still counts as resolved.
            string sectionKey = null;
            // Only forward jumps resolve: a GOTO in section 1 to a name defined at labels 0 and 3
            // gets the key of label 3.
            var nextIndex = indexes.FirstOrDefault(index => index > sectionIndex, -1);
            if (nextIndex >= 0)
            {
                sectionKey = keys[nextIndex];
            }

            // Without a later .LABEL of the jump's name the jump has no section key.
            jumpKeys[@goto] = sectionKey;
        }

        return new TdsLabelSections(labelKeys, jumpKeys);
    }

    /// <summary>
    /// The section key of the label. Falls back to the label name when the label
    /// node has no registered key.
    /// </summary>
    public string KeyOf(TdsLabel label)
        => keys.GetValueOrDefault(label) ?? TdsDotCommandSection.NameOf(label) ?? string.Empty;

    /// <summary>
    /// A true result can come with a null key, for a jump to the initial section or one with no
    /// later label of that name.
    /// </summary>
    public bool TryResolveJump(TdsGoto jump, out string sectionKey)
        => jumps.TryGetValue(jump, out sectionKey);

    /// <summary>
    /// Assigns the section keys: occurrence 1 of a name keeps it, later occurrences
    /// get the next free "&lt;name&gt;__2", "&lt;name&gt;__3", ... (collision-bumped).
    /// </summary>
    private static List<string> CreateKeys(List<string> names, IEnumerable<string> gotoTargets)
    {
        // A label copy must never take over the initial section's key.
        var reservedKeys = new HashSet<string>(
            names.Concat(gotoTargets).Append(InitialSectionKey),
            StringComparer.OrdinalIgnoreCase);
        var occurrences = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var sectionKeys = new List<string>(names.Count);
        foreach (var name in names)
        {
            var occurrence = occurrences.GetValueOrDefault(name) + 1;
            occurrences[name] = occurrence;

            var key = name;
            // A label named like the initial section is renamed even the first time it occurs.
            if (occurrence > 1 || IsInitialSectionName(name))
            {
                // Suffixes start at the occurrence number, at least 2, and increase until a free
                // key is found: a third "A" when "A__3" is taken becomes "A__4".
                for (var next = Math.Max(occurrence, 2); !reservedKeys.Add(key); next++)
                {
                    key = $"{name}{SuffixSeparator}{next}";
                }
            }

            sectionKeys.Add(key);
        }

        return sectionKeys;
    }

    /// <summary>
    /// Every named GOTO among a section's statements.
    /// </summary>
    private static IEnumerable<(TdsGoto node, string name, int sectionIndex)> GotosOf(
        IEnumerable<ITdsScriptStatement> sectionStats, int sectionIndex)
    {
        // Descendants are searched, so jumps nested inside a statement are found as well; a GOTO
        // without a name is skipped.
        foreach (var @goto in sectionStats.SelectMany(stat => stat.Descendants(false).OfType<TdsGoto>()))
        {
            if (TdsDotCommandSection.NameOf(@goto) is { } name)
            {
                yield return (@goto, name, sectionIndex);
            }
        }
    }

    private static bool IsInitialSectionName(string name)
        => string.Equals(name, InitialSectionKey, StringComparison.OrdinalIgnoreCase);
}
