/*
 * Sorts relation type strings into read, write and structural kinds by first reducing each string
 * to its family: the text before any dash, with runs of whitespace collapsed. All family sets
 * compare case-insensitively. Classify gives the read/write pair that the other checks build on,
 * and foreign keys fall outside both.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

public static class RelationTypeClassifier
{
    private static readonly HashSet<string> WriteRelationFamilies = new(StringComparer.OrdinalIgnoreCase) { "INSERT", "UPDATE", "MERGE", "DELETE", "TRUNCATE", "DROP", "writes" };
    private static readonly HashSet<string> ReadRelationFamilies = new(StringComparer.OrdinalIgnoreCase) { "SELECT", "reads" };
    private static readonly HashSet<string> AppendOnlyWriteFamilies = new(StringComparer.OrdinalIgnoreCase) { "INSERT", "TRUNCATE", "DROP", "writes" };
    private static readonly HashSet<string> StructuralWriteFamilies = new(StringComparer.OrdinalIgnoreCase) { "CREATE", "ALTER" };

    private const string OpenRowsetFamily = "OPEN ROWSET";

    public const string ForeignKeyFamily = "FOREIGN KEY";

    public static (bool HasRead, bool HasWrite) Classify(IEnumerable<string>? relationTypes)
    {
        var hasRead = false;
        var hasWrite = false;

        if (relationTypes == null)
        {
            return (hasRead, hasWrite);
        }

        // Kept apart from hasRead because whether OPEN ROWSET counts as a read depends on the
        // whole list. For example, ["OPEN ROWSET", "INSERT-x"] gives (false, true), while ["open
        // rowset"] alone gives (true, false).
        var hasOpenRowset = false;
        foreach (var raw in relationTypes)
        {
            // Blank entries are skipped, which also keeps null items away from RelationFamily.
            if (string.IsNullOrWhiteSpace(raw))
            {
                continue;
            }

            var family = RelationFamily(raw);
            if (WriteRelationFamilies.Contains(family))
            {
                hasWrite = true;
            }
            else if (ReadRelationFamilies.Contains(family))
            {
                hasRead = true;
            }
            else if (family.Equals(OpenRowsetFamily, StringComparison.OrdinalIgnoreCase))
            {
                hasOpenRowset = true;
            }
        }

        // OPEN ROWSET is only a Read when nothing classified this node as a Write.
        hasRead = hasRead || (hasOpenRowset && !hasWrite);

        return (hasRead, hasWrite);
    }

    public static bool IsRecognized(string relationType)
    {
        var family = RelationFamily(relationType);
        return WriteRelationFamilies.Contains(family) || ReadRelationFamilies.Contains(family)
               || family.Equals(OpenRowsetFamily, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// UPDATE, MERGE and DELETE are write families but not append-only ones, so those return false
    /// here.
    /// </summary>
    public static bool IsAppendOnlyWrite(string relationType)
    {
        return AppendOnlyWriteFamilies.Contains(RelationFamily(relationType));
    }

    public static bool IsWriteOrStructuralWrite(IEnumerable<string>? relationTypes)
    {
        if (relationTypes == null)
        {
            return false;
        }

        // The list is walked twice, once by Classify and once by Any, so a one-shot sequence is
        // copied once; anything already implementing IReadOnlyCollection is used as it is.
        var types = relationTypes as IReadOnlyCollection<string> ?? relationTypes.ToList();
        if (Classify(types).HasWrite)
        {
            return true;
        }

        // Classify ignores structural DDL (CREATE/ALTER).
        return types.Any(t => !string.IsNullOrWhiteSpace(t) && StructuralWriteFamilies.Contains(RelationFamily(t)));
    }

    /// <summary>
    /// Checks whether any relation type represents a foreign key constraint,
    /// normalizing underscores to spaces so that it matches both the space-separated form ("FOREIGN KEY")
    /// and the underscore-separated form ("FOREIGN_KEY").
    /// </summary>
    public static bool IsForeignKey(IEnumerable<string>? relationTypes)
    {
        if (relationTypes == null)
        {
            return false;
        }

        return relationTypes.Any(t =>
            !string.IsNullOrWhiteSpace(t) &&
            RelationFamily(t.Replace('_', ' ')).Equals(ForeignKeyFamily, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Cuts at the first dash and splits on whitespace with empty entries dropped, so "  INSERT
    /// INTO -tbl" becomes "INSERT INTO", which matches none of the family sets.
    /// </summary>
    public static string RelationFamily(string relationType)
    {
        var dashIndex = relationType.IndexOf('-');
        var basePart = dashIndex >= 0 ? relationType[..dashIndex] : relationType;
        return string.Join(' ', basePart.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
    }
}
