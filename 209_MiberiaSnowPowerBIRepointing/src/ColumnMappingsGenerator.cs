using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Utilities for Power BI connector column renaming and SQL AST symbol
/// processing: reading SQL symbol tables, generating column mappings,
/// handling qualified names, quotes, and name formatting.
/// </summary>
public class ColumnMappingsGenerator
{
    private const char QualifiedNameSeparator = '.';
    private const char DoubleQuoteChar = '"';
    private const string SelectAllSymbol = "*";

    /// <summary>
    /// The instance carries no state, so one shared lazily built instance serves every caller.
    /// </summary>
    private static readonly Lazy<ColumnMappingsGenerator> LazyInstance =
        new(() => new ColumnMappingsGenerator());

    public static ColumnMappingsGenerator Instance => LazyInstance.Value;

    /// <summary>
    /// Builds column renamings from a parsed <see cref="ITableSymbol"/>.
    /// </summary>
    internal List<(string OldColName, string NewColName)> SymbolTableApproachRenamingColumns(ITableSymbol? tableSymbol)
    {
        if (tableSymbol == null)
        {
            return [];
        }

        // Only concrete ColumnSymbol entries count; other symbol kinds in the table add no
        // mapping.
        return tableSymbol.Symbols
            .OfType<AnsiSql.SymbolTable.ColumnSymbol>()
            .Select(columnSymbol => CreateColumnMapping(columnSymbol.Name))
            .ToList();
    }

    /// <summary>
    /// Reads column renamings from a Power BI JSON "columns" array,
    /// skipping calculated columns.
    /// </summary>
    /// <param name="jsonOriginalColumns">
    /// The JSON array associated with the original query, or null if no
    /// columns were found.
    /// </param>
    /// <returns>
    /// A list of tuples mapping original column names (from source) to new
    /// column names.
    /// </returns>
    public List<(string OldColName, string NewColName)> JsonApproachRenamingColumns(JsonNode? jsonOriginalColumns)
    {
        if (jsonOriginalColumns == null)
        {
            return [];
        }

        // Calculated columns are skipped before the name is read; entries with no "name" are then
        // dropped rather than mapped to null.
        return jsonOriginalColumns.AsArray()
            .Where(column => !IsCalculatedColumn(column))
            .Select(column => column?["name"]?.AsValue().ToString())
            .Where(columnName => columnName != null)
            .Select(columnName => CreateColumnMapping(columnName!))
            .ToList();
    }

    /// <summary>
    /// Creates renaming pair for an aliased column.
    /// </summary>
    /// <param name="aliasName">The alias name to rename to</param>
    /// <returns>Tuple of (oldColumnName, newColumnName)</returns>
    internal (string OldColName, string NewColName) CreateAliasedColumnMapping(string aliasName)
    {
        return CreateColumnMapping(aliasName);
    }

    /// <summary>
    /// Creates a column mapping directly from a parsed column name,
    /// handling qualified names.
    /// </summary>
    /// <param name="columnName">The column name to process</param>
    /// <returns>A column mapping tuple</returns>
    public (string OldColName, string NewColName) CreateColumnMappingFromParsedName(string columnName)
    {
        // Only the last dotted part is kept and its quotes trimmed, so "s"."t"."Col" maps like
        // Col; an unqualified name keeps any quotes it has.
        var normalizedName = IsQualifiedName(columnName)
            ? TrimQuotes(GetSimpleName(columnName))
            : columnName;

        return CreateColumnMapping(normalizedName);
    }

    /// <summary>
    /// Generates mappings when the query contains <c>SELECT *</c>.
    /// </summary>
    /// <param name="tableSymbolsMap">Table symbols keyed by table name.</param>
    /// <param name="existingMappings">Previously processed mappings for the
    /// same query.</param>
    /// <returns>
    /// A list of unique column mappings not already present in
    /// <paramref name="existingMappings"/>.
    /// </returns>
    internal List<(string OldColName, string NewColName)> GenerateMappingsForSelectStar(
        Dictionary<string, ITableSymbol> tableSymbolsMap,
        List<(string OldColName, string NewColName)> existingMappings)
    {
        var newColumnMappings = new List<(string OldColName, string NewColName)>();

        // Distinct runs over table symbol instances, so one table reached under two keys is read
        // once, but the same column name in two tables is still seen twice.
        foreach (var column in GetDistinctColumnsFromTables(tableSymbolsMap))
        {
            // Duplicates are judged on the formatted old name, ignoring case, so "id" and "ID"
            // from different tables yield one mapping.
            var oldColName = FormatOldColumnName(column.Name);
            if (IsDuplicateMapping(oldColName, existingMappings, newColumnMappings))
            {
                continue;
            }

            // Mappings are checked against those added earlier in this loop, so the first table's
            // column wins when names repeat.
            newColumnMappings.Add(CreateColumnMapping(column.Name));
        }

        return newColumnMappings;
    }

    /// <summary>
    /// Removes surrounding double quotes from an identifier.
    /// </summary>
    /// <param name="identifier">The identifier to unquote</param>
    /// <returns>The identifier without surrounding quotes</returns>
    internal string UnquoteIdentifier(string identifier)
    {
        if (string.IsNullOrEmpty(identifier))
        {
            return string.Empty;
        }

        // Only one pair of quotes is stripped, and only when both ends have one; "\"a\"\"" becomes
        // "a\"".
        return IsQuotedIdentifier(identifier)
            ? identifier[1..^1]
            : identifier;
    }

    /// <summary>
    /// Removes surrounding double quotes from a string value using the
    /// framework trim behaviour.
    /// </summary>
    /// <param name="value">The string to trim.</param>
    /// <returns>The string with leading/trailing '"' removed (repeated).</returns>
    internal string TrimQuotes(string value)
    {
        // Unlike UnquoteIdentifier, this trims every quote at either end independently, so
        // "\"\"a\"" becomes "a" and "\"a" becomes "a".
        return value.Trim(DoubleQuoteChar);
    }

    /// <summary>
    /// Determines whether a name represents a qualified identifier
    /// (i.e., contains the '.' separator).
    /// </summary>
    internal bool IsQualifiedName(string name)
    {
        return name.Contains(QualifiedNameSeparator);
    }

    /// <summary>
    /// Splits a qualified identifier name into its parts.
    /// </summary>
    internal string[] SplitQualifiedName(string qualifiedName)
    {
        return qualifiedName.Split(QualifiedNameSeparator);
    }

    /// <summary>
    /// Returns the simple (last part) of a qualified identifier name.
    /// </summary>
    internal string GetSimpleName(string qualifiedName)
    {
        var parts = SplitQualifiedName(qualifiedName);
        // With no separator, Split returns the whole name as the single part, so the name comes
        // back unchanged.
        return parts[^1];
    }

    /// <summary>
    /// Returns a schema-qualified table name in "schema.table" format
    /// from an array of name parts, or an empty string if not possible.
    /// </summary>
    internal string GetSchemaTableName(string[] parts)
    {
        // Only a three-part name yields a result; the first part is dropped, so "db.s.t" gives
        // "s.t" and any other count gives an empty string.
        if (parts.Length != 3)
        {
            return string.Empty;
        }

        return $"{parts[1]}{QualifiedNameSeparator}{parts[2]}";
    }

    /// <summary>
    /// Joins multiple name parts into a single qualified identifier.
    /// </summary>
    internal string JoinQualifiedName(params string[] parts)
    {
        return string.Join(QualifiedNameSeparator.ToString(), parts);
    }

    /// <summary>
    /// Determines whether a column name represents a wildcard (*) selector.
    /// </summary>
    internal bool IsSelectAllColumn(string columnName)
    {
        return columnName == SelectAllSymbol;
    }

    /// <summary>
    /// Absorbs columns that are present in the schema JSON but not produced
    /// by the AST-based renaming logic.
    /// </summary>
    public List<(string OldColName, string NewColName)> MergeWithSchemaColumns(
        List<(string OldColName, string NewColName)> astMappings,
        JsonNode? jsonColumns)
    {
        var jsonColumnsList = JsonApproachRenamingColumns(jsonColumns);
        // With no usable JSON columns the AST list is returned as is, not copied.
        if (jsonColumnsList.Count == 0)
        {
            return astMappings;
        }

        // Both sets ignore case, so a schema column is skipped if either its old or its new name
        // matches an AST mapping in any case.
        var existingNewNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var existingOldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var mapping in astMappings)
        {
            existingNewNames.Add(mapping.NewColName);
            existingOldNames.Add(mapping.OldColName);
        }

        // The AST mappings keep their order and priority; schema columns are only appended after
        // them.
        var merged = new List<(string OldColName, string NewColName)>(astMappings);
        foreach (var jsonColumn in jsonColumnsList)
        {
            if (existingNewNames.Contains(jsonColumn.NewColName) ||
                existingOldNames.Contains(jsonColumn.OldColName))
            {
                continue;
            }

            merged.Add(jsonColumn);
            // Added schema columns join the sets too, so a later JSON entry differing only in case
            // is not added twice.
            existingNewNames.Add(jsonColumn.NewColName);
            existingOldNames.Add(jsonColumn.OldColName);
        }

        return merged;
    }

    /// <summary>
    /// Determines whether a column selection plan contains any quoted
    /// case-conflicting rename.
    /// </summary>
    public bool HasQuotedIdentifierCaseConflict(
        List<(string OldColName, string NewColName)> columnRenamings)
    {
        if (columnRenamings is null || columnRenamings.Count == 0)
        {
            return false;
        }

        return columnRenamings.Any(
            pair => IsQuotedIdentifierCaseConflict(pair.NewColName));
    }

    /// <summary>
    /// Determines whether an identifier contains characters other than
    /// letters, digits and '_', so it needs quoting.
    /// </summary>
    public bool IsQuotedIdentifierCaseConflict(string columnName)
    {
        if (string.IsNullOrEmpty(columnName))
        {
            return false;
        }

        foreach (var character in columnName)
        {
            // Unlike ContainsSpacesOrSpecialCharacters, '-' counts here, so "A-B" is flagged while
            // its old name is still uppercased.
            if (!char.IsLetterOrDigit(character) && character != '_')
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether the JSON column descriptor represents a
    /// calculated column.
    /// </summary>
    private static bool IsCalculatedColumn(JsonNode? column)
    {
        return string.Equals(
            column?["type"]?.AsValue().ToString(),
            "calculated",
            StringComparison.Ordinal);
    }

    /// <summary>
    /// Uppercases the column name unless it contains spaces or special
    /// characters.
    /// </summary>
    private string FormatOldColumnName(string columnName)
    {
        // A name with a space or special character keeps its case, since changing it would change
        // the identifier; "Order Id" stays "Order Id", "orderId" becomes "ORDERID".
        return ContainsSpacesOrSpecialCharacters(columnName)
            ? columnName
            : columnName.ToUpperInvariant();
    }

    /// <summary>
    /// Creates a column mapping, using the formatted column name as the old
    /// name and the original column name as the new name.
    /// </summary>
    private (string OldColName, string NewColName) CreateColumnMapping(string columnName)
    {
        return (
            OldColName: FormatOldColumnName(columnName),
            NewColName: columnName
        );
    }

    /// <summary>
    /// Determines whether a string contains characters other than
    /// letters, digits, '_' and '-'.
    /// </summary>
    private bool ContainsSpacesOrSpecialCharacters(string input)
    {
        foreach (var character in input)
        {
            if (!char.IsLetterOrDigit(character) &&
                character != '_' &&
                character != '-')
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether a column mapping is a simple identity rename
    /// (same name, no display quotes needed).
    /// </summary>
    public bool IsSimpleIdentityRename((string OldColName, string NewColName) mapping)
    {
        // True only when formatting left the name unchanged, meaning it was already uppercase and
        // plain, for example "ID" but not "Id".
        return !ContainsSpacesOrSpecialCharacters(mapping.NewColName) &&
               mapping.OldColName.Equals(mapping.NewColName, StringComparison.Ordinal);
    }

    /// <summary>
    /// Determines whether the supplied identifier is wrapped in double quotes.
    /// </summary>
    private bool IsQuotedIdentifier(string identifier)
    {
        return identifier.Length >= 2 &&
               identifier.StartsWith(DoubleQuoteChar) &&
               identifier.EndsWith(DoubleQuoteChar);
    }

    /// <summary>
    /// Returns all distinct columns from the provided table symbols.
    /// </summary>
    private IEnumerable<AnsiSql.SymbolTable.Interfaces.IColumnSymbol> GetDistinctColumnsFromTables(
        Dictionary<string, ITableSymbol> tableSymbolsMap)
    {
        return tableSymbolsMap.Values
            .Distinct()
            .SelectMany(table => table.Symbols.OfType<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>());
    }

    /// <summary>
    /// Determines whether a column mapping was already processed either in
    /// earlier mappings or in the current SELECT * loop for the current
    /// query.
    /// </summary>
    private bool IsDuplicateMapping(
        string oldColName,
        List<(string OldColName, string NewColName)> existingMappings,
        List<(string OldColName, string NewColName)> newMappings)
    {
        // This scans both lists for each column, so the cost grows with the product of their
        // sizes.
        return existingMappings.Any(m => m.OldColName.Equals(oldColName, StringComparison.OrdinalIgnoreCase)) ||
               newMappings.Any(m => m.OldColName.Equals(oldColName, StringComparison.OrdinalIgnoreCase));
    }
}
