using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public class ColumnMappingsEmbeddedSqlValidator
{
    private const string DefaultConnectionName = "sampleName";
    private const string SqlFileExtension = ".sql";

    /// <summary>
    /// The class and the generator it uses are both lazily created singletons, and it keeps no
    /// state between calls.
    /// </summary>
    private readonly ColumnMappingsGenerator columnMappingsGenerator = ColumnMappingsGenerator.Instance;

    public static ColumnMappingsEmbeddedSqlValidator Instance => LazyInstance.Value;

    private static readonly Lazy<ColumnMappingsEmbeddedSqlValidator> LazyInstance = new(() => new ColumnMappingsEmbeddedSqlValidator());

    /// <summary>
    /// Parse query text from parameters and generate column mappings from SELECT statement.
    /// Uses AST and symbol table to get complete column definitions with schemas.
    /// Handles qualified names.
    /// </summary>
    internal List<( string tableName, string columnName )> ParseAndGenerateMappings(
    JsonNode? table,
    PbiQueryRepointingModel queryModel,
    PbiRepointingContext pbiRepointingContext,
    ISqlQueryParser sqlQueryParser,
    IAnsiSymbolResolver symbolResolver)
    {
        var selectStatement = ParseAndExtractSelectStatement(table, queryModel, pbiRepointingContext, sqlQueryParser);

        // An empty projection, an unparsed query or a statement with no SELECT yields an empty
        // list, never null.
        if (selectStatement?.SelectBody?.Columns == null || selectStatement.SelectBody.Columns.Count == 0)
            return [];

        var tableSymbolsMap = BuildTableSymbolsMap(selectStatement, symbolResolver);

        return ProcessSelectColumns(selectStatement.SelectBody.Columns, tableSymbolsMap);
    }

    internal List<( string, string )> ParseAndGenerateMappingsWithoutSymbols(
    JsonNode? table,
    PbiQueryRepointingModel queryModel,
    PbiRepointingContext pbiRepointingContext,
    ISqlQueryParser sqlQueryParser)
    {
        var selectStatement = ParseAndExtractSelectStatement(table, queryModel, pbiRepointingContext, sqlQueryParser);

        if (selectStatement?.SelectBody?.Columns == null || selectStatement.SelectBody.Columns.Count == 0)
            return [];

        // The map is empty because no resolver is given, so SELECT * has no tables to expand from.
        var tableSymbolsMap = new Dictionary<string, ITableSymbol>(StringComparer.OrdinalIgnoreCase);

        return ProcessSelectColumns(selectStatement.SelectBody.Columns, tableSymbolsMap);
    }

    /// <summary>
    /// Build a map of table names (with and without schema, and with aliases) to table symbols.
    /// </summary>
    private Dictionary<string, ITableSymbol> BuildTableSymbolsMap(
    SqlSelect selectStatement,
    IAnsiSymbolResolver symbolResolver)
    {
        var tableSymbolsMap = new Dictionary<string, ITableSymbol>(StringComparer.OrdinalIgnoreCase);
        var fromClause = GetFromClause(selectStatement);

        // When there is no FROM clause, for example with SELECT of constants, the map stays empty
        // and SELECT * gets nothing to expand.
        if (fromClause?.Tables == null)
            return tableSymbolsMap;

        var allTableReferences = CollectAllTableReferences(fromClause.Tables);

        PopulateTableSymbolsMap(allTableReferences, symbolResolver, tableSymbolsMap);

        return tableSymbolsMap;
    }

    /// <summary>
    /// Resolve a table symbol by trying multiple name variations.
    /// </summary>
    internal ITableSymbol? ResolveTableSymbol(string tableName, IAnsiSymbolResolver symbolResolver)
    {
        // Each variation goes through all case forms before the next variation is tried. The full
        // qualified name is preferred over the bare table name.
        var namesToTry = BuildNameVariations(tableName);

        foreach (var nameToTry in namesToTry)
        {
            var tableSymbol = TryResolveWithCaseVariations(nameToTry, symbolResolver);
            if (tableSymbol != null)
                return tableSymbol;
        }

        return null;
    }

    /// <summary>
    /// Extract the first SqlSelect statement from the root AST.
    /// </summary>
    private SqlSelect? ExtractSelectStatementFromAst(object root)
    {
        // Only the first SELECT found is used. Any later statements in a multi-statement script
        // are ignored.
        return root switch
        {
            SqlSelect directSelect => directSelect,
            global::SnowFlake.Common.Script.Ast.IScriptUnit scriptUnit => ExtractFromScriptUnit(scriptUnit),
            Zenletia.Common.AST.ICompound rootCompound => ExtractFromCompoundRoot(rootCompound),
            _ => null
        };
    }

    /// <summary>
    /// Parse query and extract select statement from AST
    /// </summary>
    private SqlSelect? ParseAndExtractSelectStatement(
    JsonNode? table,
    PbiQueryRepointingModel queryModel,
    PbiRepointingContext pbiRepointingContext,
    ISqlQueryParser sqlQueryParser)
    {
        // The table's "name" property becomes the parse file name. Without it, a fixed default
        // name is used so the parser always gets a file name ending in ".sql".
        var connectionName = table?["name"]?.ToString() ?? DefaultConnectionName;
        var fileName = connectionName + SqlFileExtension;

        var result =
            sqlQueryParser.ParseQuery(pbiRepointingContext.SourceLanguage, fileName, queryModel.QueryText);

        // A parse that yields no root gives no mappings rather than an exception.
        if (result?.Root == null)
            return null;

        return ExtractSelectStatementFromAst(result.Root);
    }

    /// <summary>
    /// Process all select columns and generate mappings
    /// </summary>
    private List<( string, string )> ProcessSelectColumns(IEnumerable<SqlExpr> selectColumns,
    Dictionary<string, ITableSymbol> tableSymbolsMap)
    {
        var allMappings = new List<( string, string )>();

        foreach (var column in selectColumns)
        {
            // Mappings from earlier columns are passed in as they build up, so the output keeps
            // SELECT column order.
            var mappings = ProcessSingleColumn(column, tableSymbolsMap, allMappings);
            if (mappings != null)
                allMappings.AddRange(mappings);
        }

        return allMappings;
    }

    /// <summary>
    /// Process a single column and generate its mapping(s)
    /// </summary>
    private List<( string, string )>? ProcessSingleColumn(SqlExpr columnExpr,
    Dictionary<string, ITableSymbol> tableSymbolsMap,
    List<( string, string )> existingMappings)
    {
        // An explicit alias takes precedence: when it is present and not empty, the underlying
        // expression is not inspected at all.
        var aliasedMapping = TryProcessAliasedColumn(columnExpr);
        if (aliasedMapping != null)
            return aliasedMapping;

        var ( columnName, tableQualifier ) = ExtractColumnNameAndQualifier(columnExpr);

        if (string.IsNullOrEmpty(columnName))
            return null;

        // A name that is not a select-all marker maps to a single column, whatever its table
        // qualifier is.
        if (!columnMappingsGenerator.IsSelectAllColumn(columnName))
            return TryProcessRegularColumn(columnName, tableQualifier, tableSymbolsMap);

        // SELECT * expands using every table resolved so far, or only the named table when the
        // select-all is qualified by a resolved table. The mappings collected from earlier
        // columns are passed in so the generator can take them into account.
        var selectAllTables = tableSymbolsMap;
        if (!string.IsNullOrEmpty(tableQualifier) && tableSymbolsMap.TryGetValue(tableQualifier, out var qualifiedTable))
            selectAllTables = new Dictionary<string, ITableSymbol>(StringComparer.OrdinalIgnoreCase) { [tableQualifier] = qualifiedTable };

        return columnMappingsGenerator.GenerateMappingsForSelectStar(selectAllTables, existingMappings);
    }

    /// <summary>
    /// Try to process a column as an aliased column (e.g., COL_0, COL_1).
    /// </summary>
    private List<( string, string )>? TryProcessAliasedColumn(SqlExpr columnExpr)
    {
        if (columnExpr is not SqlExprAlias { Alias.HasValue: true } aliasExpr)
            return null;

        var aliasName = columnMappingsGenerator
            .TrimQuotes(aliasExpr.Alias.Value.Name.GetName(NameFormat.SourceText) ?? string.Empty);

        // When an alias is empty after trimming quotes, the caller goes on and maps the inner
        // expression.
        if (!string.IsNullOrEmpty(aliasName))
            return [columnMappingsGenerator.CreateAliasedColumnMapping(aliasName)];

        return null;
    }

    /// <summary>
    /// Process a regular column by creating a mapping from its parsed name.
    /// </summary>
    private List<( string, string )>? TryProcessRegularColumn(string columnName, string? tableQualifier,
    Dictionary<string, ITableSymbol> tableSymbolsMap)
    {
        return [columnMappingsGenerator.CreateColumnMappingFromParsedName(columnName)];
    }

    /// <summary>
    /// Extract column name and optional table qualifier from a select column.
    /// Returns (columnName, tableQualifier) where tableQualifier may be null.
    /// </summary>
    private (string? columnName, string? tableQualifier) ExtractColumnNameAndQualifier(SqlExpr column)
    {
        var expressionToProcess = UnwrapAliasExpression(column);

        return expressionToProcess switch
        {
            SqlQualifiedNameExpr qualifiedNameExpr =>
                SplitAndExtractColumnParts(qualifiedNameExpr.GetName(NameFormat.SourceText)),
            SqlSingleNameExpr singleNameExpr =>
                SplitAndExtractColumnParts(singleNameExpr.Name.Text),
            SqlExprName sqlExprName =>
                SplitAndExtractColumnParts(sqlExprName.GetName(NameFormat.SourceText)),
            _ => (null, null)
        };
    }

    /// <summary>
    /// Extract all table references from the FROM clause, including aliases.
    /// Returns a list of tuples containing (tableName, alias) where alias may be null.
    /// </summary>
    private List<( string tableName, string? alias )> CollectAllTableReferences(IEnumerable<SqlFromElement> fromElements)
    {
        var tableReferences = new List<( string, string? )>();

        foreach (var fromElement in fromElements)
        {
            ExtractTableReferencesRecursive(fromElement, tableReferences);
        }

        return tableReferences;
    }

    /// <summary>
    /// Recursively extract table references from FROM elements, handling joins, subqueries, etc.
    /// </summary>
    private void ExtractTableReferencesRecursive(SqlFromElement fromElement,
    List<( string tableName, string? alias )> tableReferences)
    {
        // Elements that match none of these cases add no references. Order matters: specific node
        // types are matched before the general ISqlTableReference and ICompound cases.
        switch (fromElement)
        {
            case SqlTableOrQueryFactor tableOrQueryFactor:
                ExtractFromTableOrQueryFactor(tableOrQueryFactor, tableReferences);
                break;

            case SqlJoinedTable joinedTable:
                ExtractFromJoinedTable(joinedTable, tableReferences);
                break;
            // This case is reached only for table references that are neither a plain factor nor a
            // join.
            case ISqlTableReference tableRef:
                ExtractFromTableReference(tableRef, tableReferences);
                break;
            case Zenletia.Common.AST.ICompound compound:
                ExtractFromCompound(compound, tableReferences);
                break;
        }
    }

    /// <summary>
    /// Extract the FROM clause from the SELECT statement
    /// </summary>
    private SqlFromClause? GetFromClause(SqlSelect selectStatement)
    {
        // Some dialects attach FROM as a dedicated property and others list it among generic body
        // clauses. Both places are checked, with the property taking priority.
        return selectStatement.SelectBody?.FromClause ??
               selectStatement.SelectBody?.SelectBodyClauses?.OfType<SqlFromClause>().FirstOrDefault();
    }

    /// <summary>
    /// Build multiple name variations to try when resolving table symbols.
    /// Includes original name, simple name (without schema), and schema.tableName format.
    /// </summary>
    private List<string> BuildNameVariations(string tableName)
    {
        // The original name is always first, so an unqualified name gives a one-item list and is
        // tried as written.
        var variations = new List<string> { tableName };

        if (!columnMappingsGenerator.IsQualifiedName(tableName))
            return variations;

        var nameParts = columnMappingsGenerator.SplitQualifiedName(tableName);

        // The last part is the bare table name. For "db.sales.Orders" it adds "Orders" after the
        // full name.
        variations.Add(nameParts[^1]);

        var schemaTableName = columnMappingsGenerator.GetSchemaTableName(nameParts);
        if (!string.IsNullOrEmpty(schemaTableName))
            variations.Add(schemaTableName);

        return variations;
    }

    /// <summary>
    /// Try to resolve a table symbol with exact name and case variations.
    /// </summary>
    private ITableSymbol? TryResolveWithCaseVariations(string nameToTry, IAnsiSymbolResolver symbolResolver)
    {
        // The exact name is tried first. A resolver that stores names in either case then matches
        // without a rewrite. For "dbo.Orders" the order is "dbo.Orders", "DBO.ORDERS",
        // "dbo.orders".
        var tableSymbol = symbolResolver.GetSymbol<ITableSymbol>(nameToTry);
        if (tableSymbol != null)
            return tableSymbol;

        var uppercaseName = nameToTry.ToUpperInvariant();
        // The uppercase lookup runs only when uppercasing changes the text, so an all-uppercase
        // name is looked up once.
        if (uppercaseName != nameToTry)
        {
            tableSymbol = symbolResolver.GetSymbol<ITableSymbol>(uppercaseName);
            if (tableSymbol != null)
                return tableSymbol;
        }

        var lowercaseName = nameToTry.ToLowerInvariant();
        // Stops when the lowercase form matches a name already tried: the input itself was
        // lowercase, or the text has no letters with case, so upper and lower forms are equal.
        // This keeps a lookup from being repeated for the same text.
        if (lowercaseName == nameToTry || lowercaseName == uppercaseName)
            return null;

        return symbolResolver.GetSymbol<ITableSymbol>(lowercaseName);
    }

    /// <summary>
    /// Unwrap SqlExprAlias to get the inner expression.
    /// </summary>
    private SqlExpr UnwrapAliasExpression(SqlExpr column)
    {
        // Aliased expressions are unwrapped so the source column name is read, not its alias.
        return column is SqlExprAlias aliasExpr ? aliasExpr.Expr : column;
    }

    /// <summary>
    /// Split a full name and extract column name and qualifier.
    /// </summary>
    private (string? columnName, string? tableQualifier) SplitAndExtractColumnParts(string? fullName)
    {
        if (string.IsNullOrEmpty(fullName))
            return (null, null);

        var parts = columnMappingsGenerator.SplitQualifiedName(fullName);
        // A single-part name has no qualifier, and only its quotes are trimmed.
        if (parts.Length < 2)
            return (columnMappingsGenerator.TrimQuotes(fullName), null);

        var columnName = columnMappingsGenerator.TrimQuotes(parts[^1]);
        // Every part except the last forms the qualifier. "s.t.c" gives column "c" and qualifier
        // "s.t", with quotes trimmed from both.
        var tableQualifier = columnMappingsGenerator.TrimQuotes(
            columnMappingsGenerator.JoinQualifiedName(parts[..^1]));

        return (columnName, tableQualifier);
    }

    /// <summary>
    /// Extract SqlSelect from a script unit's statements.
    /// </summary>
    private SqlSelect? ExtractFromScriptUnit(global::SnowFlake.Common.Script.Ast.IScriptUnit scriptUnit)
    {
        // Statements are scanned in script order, and the first one that yields a SELECT wins.
        foreach (var statement in scriptUnit.GetStatements())
        {
            var selectStatement = statement switch
            {
                SqlSelect sqlSelect => sqlSelect,
                global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination statWithTermination =>
                    ExtractFromStatWithTermination(statWithTermination),
                _ => null
            };

            if (selectStatement != null)
                return selectStatement;
        }

        return null;
    }

    /// <summary>
    /// Extract SqlSelect from a script statement with termination.
    /// </summary>
    private SqlSelect? ExtractFromStatWithTermination(
    global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination statWithTermination)
    {
        var innerStat = statWithTermination.GetStat();

        return innerStat switch
        {
            SqlSelect sqlSelect => sqlSelect,
            Zenletia.Common.AST.ICompound compound =>
                compound.DescendentCompounds(false).OfType<SqlSelect>().FirstOrDefault(),
            _ => null
        };
    }

    /// <summary>
    /// Extract SqlSelect from a compound root.
    /// </summary>
    private SqlSelect? ExtractFromCompoundRoot(Zenletia.Common.AST.ICompound rootCompound)
    {
        // Direct children are searched before all descendants, so a top-level SELECT is preferred
        // over one nested inside it.
        return rootCompound.Children(false).OfType<SqlSelect>().FirstOrDefault() ??
               rootCompound.DescendentCompounds(false).OfType<SqlSelect>().FirstOrDefault();
    }

    /// <summary>
    /// Populate the table symbols map with resolved table symbols.
    /// </summary>
    private void PopulateTableSymbolsMap(
    List<( string tableName, string? alias )> tableReferences,
    IAnsiSymbolResolver symbolResolver,
    Dictionary<string, ITableSymbol> tableSymbolsMap)
    {
        foreach (var (tableName, tableAlias) in tableReferences)
        {
            // References whose name could not be read are added with a null name through the
            // null-forgiving operator. This check drops them before resolution, because a null
            // dictionary key would throw.
            if (string.IsNullOrEmpty(tableName))
                continue;

            var tableSymbol = ResolveTableSymbol(tableName, symbolResolver);
            if (tableSymbol != null)
            {
                // Add multiple variations of table identifiers
                AddTableSymbolWithVariations(tableName, tableAlias, tableSymbol, tableSymbolsMap);
            }
        }
    }

    /// <summary>
    /// Add table symbol with multiple identifier variations.
    /// </summary>
    private void AddTableSymbolWithVariations(string tableName, string? tableAlias, ITableSymbol tableSymbol,
    Dictionary<string, ITableSymbol> tableSymbolsMap)
    {
        // Add original table name
        tableSymbolsMap.TryAdd(tableName, tableSymbol);

        // Add simple name (without schema) if it's a qualified name
        var simpleName = columnMappingsGenerator.IsQualifiedName(tableName)
            ? columnMappingsGenerator.GetSimpleName(tableName)
            : tableName;
        // For an unqualified name this adds the same key again, and TryAdd leaves the map as it
        // is.
        tableSymbolsMap.TryAdd(simpleName, tableSymbol);

        // Add alias if it exists
        if (!string.IsNullOrEmpty(tableAlias))
        {
            // Aliases share the map with table names and are compared without case, so alias "o"
            // and a table named "O" collide. The first one added keeps the key.
            tableSymbolsMap.TryAdd(tableAlias, tableSymbol);
        }
    }

    /// <summary>
    /// Extract table references from a SqlTableOrQueryFactor.
    /// </summary>
    private void ExtractFromTableOrQueryFactor(SqlTableOrQueryFactor tableOrQueryFactor,
    List<( string tableName, string? alias )> tableReferences)
    {
        var tableName = tableOrQueryFactor.TableOrQuery?.GetName(NameFormat.SourceText);
        var alias = tableOrQueryFactor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
            ?.GetName(NameFormat.SourceText);
        // The name may be null here, for example when the factor wraps no named table.
        // PopulateTableSymbolsMap skips those entries.
        tableReferences.Add(( tableName!, alias ));
    }

    /// <summary>
    /// Extract table references from a SqlJoinedTable.
    /// </summary>
    private void ExtractFromJoinedTable(SqlJoinedTable joinedTable,
    List<( string tableName, string? alias )> tableReferences)
    {
        ExtractLeftSideOfJoin(joinedTable, tableReferences);
        ExtractRightSideOfJoin(joinedTable, tableReferences);
    }

    /// <summary>
    /// Extract table references from the left side of a join.
    /// </summary>
    private void ExtractLeftSideOfJoin(SqlJoinedTable joinedTable,
    List<( string tableName, string? alias )> tableReferences)
    {
        // A left side that is itself a join is walked again, so chained joins like A JOIN B JOIN C
        // add all three tables from left to right.
        if (joinedTable.TableReference is SqlTableOrQueryFactor tableOrQueryFactor)
        {
            ExtractFromTableOrQueryFactor(tableOrQueryFactor, tableReferences);
        }
        else if (joinedTable.TableReference != null)
        {
            ExtractTableReferencesRecursive(joinedTable.TableReference, tableReferences);
        }
    }

    /// <summary>
    /// Extract table references from the right side of a join.
    /// </summary>
    private void ExtractRightSideOfJoin(SqlJoinedTable joinedTable,
    List<( string tableName, string? alias )> tableReferences)
    {
        var rightTableReference = GetRightTableReference(joinedTable);

        if (rightTableReference is SqlTableOrQueryFactor tableOrQueryFactor)
        {
            ExtractFromTableOrQueryFactor(tableOrQueryFactor, tableReferences);
        }
        else if (rightTableReference != null)
        {
            ExtractTableReferencesRecursive(rightTableReference, tableReferences);
        }
    }

    /// <summary>
    /// Get the right table reference from a join element.
    /// </summary>
    private SqlTableReference? GetRightTableReference(SqlJoinedTable joinedTable)
    {
        // Only natural-qualified join shapes, both the generic and the Transact-SQL variant,
        // expose a second table. For any other join kind the right side adds nothing.
        return joinedTable.Join switch
        {
            Transact.Sql.Ast.TSqlNaturalQualifiedJoin { TableReference2: { HasValue: true } tableRef } =>
                tableRef.Value,
            SqlNaturalQualifiedJoin { TableReference2: { HasValue: true } tableRef } => tableRef.Value,
            _ => null
        };
    }

    /// <summary>
    /// Extract table references from a general ISqlTableReference.
    /// </summary>
    private void ExtractFromTableReference(ISqlTableReference tableRef,
    List<( string tableName, string? alias )> tableReferences)
    {
        var tableName = tableRef.GetName()?.GetName(NameFormat.SourceText);
        var alias = tableRef.GetTableAlias()?.GetName(NameFormat.SourceText);
        // The same null-name rule as ExtractFromTableOrQueryFactor applies: empty names are
        // filtered later and are not rejected here.
        tableReferences.Add(( tableName!, alias ));
    }

    /// <summary>
    /// Extract table references from child compounds.
    /// </summary>
    private void ExtractFromCompound(Zenletia.Common.AST.ICompound compound,
    List<( string tableName, string? alias )> tableReferences)
    {
        // Only direct children are walked here, and each child recurses in turn, so nested FROM
        // elements are reached one level at a time.
        var childCompounds = compound.Children(false).OfType<SqlFromElement>();
        foreach (var child in childCompounds)
        {
            ExtractTableReferencesRecursive(child, tableReferences);
        }
    }
}
