namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Collector for M-side column definitions
/// that the Power BI connector creates.
/// </summary>
public static class MCreatedColumnCollector
{
    /// <summary>
    /// The destination position differs per call: zero-based argument 2 for DuplicateColumn and
    /// argument 1 for AddColumn.
    /// </summary>
    private const string DuplicateColumnCall = "Table.DuplicateColumn";
    private const string AddColumnCall = "Table.AddColumn";
    private const int DuplicateColumnDestinationArgumentIndex = 2;
    private const int AddColumnDestinationArgumentIndex = 1;

    /// <summary>
    /// Collects the column names that M steps in <paramref name="suffix"/>
    /// create or rename.
    /// </summary>
    /// <param name="suffix">The M-language query text to scan.</param>
    /// <returns>
    /// Returns a collection of unquoted M-side column names declared or renamed
    /// inside <paramref name="suffix"/>
    /// </returns>
    public static HashSet<string> Collect(string suffix)
    {

        if (string.IsNullOrEmpty(suffix))
        {
            // The returned set ignores case on both paths, so later checks match M names
            // regardless of case.
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        var renamePairs = PbiConnectorReaderHelper.Instance
            .ExtractRenamePairsWithPositionsFromSuffix(suffix);

        return Collect(suffix, renamePairs);
    }

    /// <summary>
    /// Collects the M-side "created-or-renamed" column names
    /// </summary>
    /// <param name="suffix">Scanned suffix string.</param>
    /// <param name="renamePairs">
    /// Precomputed <see cref="PbiConnectorReaderHelper.ExtractRenamePairsWithPositionsFromSuffix"/>
    /// results for the same <paramref name="suffix"/>. Passed in by the caller so <see cref="Collect(string)"/>
    /// only runs that extractor once and reuses the positioned pairs.
    /// </param>
    internal static HashSet<string> Collect(string suffix,
        IEnumerable<(string OldName, string NewName, int DestinationArgumentStart, int DestinationArgumentEnd)> renamePairs)
    {
        var createdColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (string.IsNullOrEmpty(suffix))
        {
            return createdColumns;
        }

        // Only literal string destinations are collected; a destination built from an expression
        // is not added.
        CollectNthTopLevelStringArgument(suffix, DuplicateColumnCall,
            DuplicateColumnDestinationArgumentIndex, createdColumns);

        CollectNthTopLevelStringArgument(suffix, AddColumnCall,
            AddColumnDestinationArgumentIndex, createdColumns);

        // Rename targets count as created columns; pairs with an empty new name are ignored.
        foreach (var pair in renamePairs)
        {
            if (!string.IsNullOrEmpty(pair.NewName))
            {
                createdColumns.Add(pair.NewName);
            }
        }

        return createdColumns;
    }

    /// <summary>
    /// Scans the suffix for every occurrence of <paramref name="functionName"/>
    /// and adds the N-th top-level string-literal argument to <paramref name="names"/>.
    /// </summary>
    private static void CollectNthTopLevelStringArgument(
        string suffix,
        string functionName,
        int argumentIndex,
        ISet<string> names)
    {
        var searchFrom = 0;

        while (true)
        {
            var functionStart = suffix.IndexOf(functionName, searchFrom, StringComparison.Ordinal);
            if (functionStart < 0)
            {
                break;
            }

            // The first '(' after the name is used even if other text comes between, and the
            // argument search starts just past it.
            var openParen = suffix.IndexOf('(', functionStart + functionName.Length);
            if (openParen < 0)
            {
                // Searching on from one past the match, not past the name, still finds every later
                // occurrence and always moves forward, so the loop ends.
                searchFrom = functionStart + 1;
                continue;
            }

            if (PbiConnectorReaderHelper.Instance.TryGetNthTopLevelStringArgument(
                    suffix, openParen + 1, argumentIndex, out var destinationName) &&
                !string.IsNullOrEmpty(destinationName))
            {
                names.Add(destinationName);
            }

            // Advancing by one means the same name embedded in a longer name, such as in
            // Table.AddColumnX, is matched again as well.
            searchFrom = functionStart + 1;
        }
    }
}
