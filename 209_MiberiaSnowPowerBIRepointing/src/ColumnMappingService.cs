using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Stateless service for generating Column Mappings between Original and Modified Sources by using data model.
    /// Handles column mapping generation by analyzing expressions and their associated data tables.
    /// </summary>
    public class ColumnMappingService : IColumnMappingService
    {
        private static readonly Lazy<ColumnMappingService> LazyInstance = new(() => new ColumnMappingService());
        private readonly ColumnMappingsGenerator columnMappingsGenerator = ColumnMappingsGenerator.Instance;
        private readonly ColumnMappingsEmbeddedSqlValidator embeddedSqlValidator = ColumnMappingsEmbeddedSqlValidator.Instance;

        public ColumnMappingService()
        {
        }


        public static ColumnMappingService Instance => LazyInstance.Value;
        /// <summary>
        /// Generates column mappings for the specified table within a query expression in a Power BI Desktop Project.
        /// Handles all scenarios: Simple Query, Concatenated Query, Query with Variable and Embedded SQL.
        /// </summary>
        /// <param name="table">Table containing columns to process.</param>
        /// <param name="identifiedMQueryConnector">Identified table/MConnector to be repointed.</param>
        /// <param name="pbiRepointingContext">Persistent context that contains needed data and state.</param>
        /// <returns>List of column mappings where Item1 is the new Name and Item2 is the original Name.</returns>
        public List<(string ModifiedColumnName, string OriginalColumnName)> GenerateColumnMappingForSqlQueries(JsonNode table, MQueryUnit identifiedMQueryConnector, PbiRepointingContext pbiRepointingContext, ISqlQueryParser sqlQueryParser)
        {
            // Step 1: Validate input and get query model
            if (identifiedMQueryConnector.GetRepointingModel() is not PbiQueryRepointingModel queryModel)
            {
                return [];
            }

            // Step 2: Handle concatenated queries (always uses JSON approach)
            if (queryModel.IsConcatenationQuery)
            {
                // Handle scenario when the column mapping logic is being applied in calculated tables.
                if (IsExpressionsPath(table))
                {
                    return [];
                }

                var jsonMappings = columnMappingsGenerator.JsonApproachRenamingColumns(table?["columns"]);
                return FilterMappingsAgainstExistingRenames(jsonMappings, identifiedMQueryConnector);
            }

            // Step 3: Handle single variable cases (use JSON approach)
            if (ShouldUseJsonApproach(queryModel, table))
            {
                var jsonMappings = columnMappingsGenerator.JsonApproachRenamingColumns(table["columns"]);
                return FilterMappingsAgainstExistingRenames(jsonMappings, identifiedMQueryConnector);
            }

            // Step 4: Handle multiple variables OR embedded SQL (symbol table approach when a resolver is available)
            var symbolResolver = GetSymbolResolver(pbiRepointingContext);
            if (symbolResolver != null && sqlQueryParser != null)
            {
                var symbolMappings = embeddedSqlValidator.ParseAndGenerateMappings(table, queryModel, pbiRepointingContext, sqlQueryParser, symbolResolver);

                return FilterMappingsAgainstExistingRenames(symbolMappings, identifiedMQueryConnector);
            }

            // Step 5: Fallback without symbol table - structural analysis, otherwise JSON
            var fallbackMappings = GenerateMappingsWithoutSymbolTable(table, queryModel, pbiRepointingContext, sqlQueryParser);
            return FilterMappingsAgainstExistingRenames(fallbackMappings, identifiedMQueryConnector);
        }
        /// <summary>
        /// Generates mappings from structural SQL analysis or JSON when no symbol table is available for embedded SQL.
        /// </summary>
        private List<(string ModifiedColumnName, string OriginalColumnName)> GenerateMappingsWithoutSymbolTable(
            JsonNode table,
            PbiQueryRepointingModel queryModel,
            PbiRepointingContext pbiRepointingContext,
            ISqlQueryParser sqlQueryParser)
        {
            // If we have embedded SQL but no symbol table, try to generate mappings using structural analysis   
            if (sqlQueryParser != null)
            {
                var structuralMappings = embeddedSqlValidator.ParseAndGenerateMappingsWithoutSymbols(table, queryModel, pbiRepointingContext, sqlQueryParser);
                if (structuralMappings.Count > 0)
                {
                    return structuralMappings;
                }
            }

            // Final fallback to JSON approach
            if (!IsExpressionsPath(table))
            {
                return columnMappingsGenerator.JsonApproachRenamingColumns(table?["columns"]);
            }

            return new List<(string ModifiedColumnName, string OriginalColumnName)>();
        }

        /// <summary>
        /// Generates column mappings for the specified table within an entity expression in a Power BI Desktop Project.
        /// </summary>
        /// <param name="table">Table containing columns to be processed.</param>
        /// <param name="identifiedMQueryConnector">Identified table/MConnector to be repointed.</param>
        /// <param name="pbiRepointingContext">Persistent context that contains needed data and state.</param>
        /// <returns>List of column mappings represented as tuples where Item1 is the new Name and Item2 is the original Name.</returns>
        public List<(string ModifiedColumnName, string OriginalColumnName)> GenerateMappingsForColumnRenamingWithoutSql(JsonNode table, MQueryUnit identifiedMQueryConnector, PbiRepointingContext pbiRepointingContext)
        {
            // Step 1: Validate input and get repointing model
            if (identifiedMQueryConnector.GetRepointingModel() is not PbiEntityRepointingModel entityModel)
            {
                return [];
            }

            // Step 2: Determine if we should use JSON approach
            if (ShouldUseJsonApproachForEntity(entityModel, table))
            {
                var jsonMappings = columnMappingsGenerator.JsonApproachRenamingColumns(table["columns"]);
                return FilterMappingsAgainstExistingRenames(jsonMappings, identifiedMQueryConnector);
            }

            // Step 3: Try symbol table approach
            var tableSymbol = ResolveEntityTableSymbol(entityModel, pbiRepointingContext);
            if (tableSymbol != null)
            {
                var symbolMappings = columnMappingsGenerator.SymbolTableApproachRenamingColumns(tableSymbol);
                return FilterMappingsAgainstExistingRenames(symbolMappings, identifiedMQueryConnector);
            }

            // Step 4: Fallback to JSON approach
            if (IsExpressionsPath(table))
            {
                return new List<(string ModifiedColumnName, string OriginalColumnName)>();
            }

            var fallbackMappings = columnMappingsGenerator.JsonApproachRenamingColumns(table["columns"]);
            return FilterMappingsAgainstExistingRenames(fallbackMappings, identifiedMQueryConnector);
        }

        /// <summary>
        /// Determines whether to use JSON approach for entity-based processing.
        /// </summary>
        private bool ShouldUseJsonApproachForEntity(PbiEntityRepointingModel entityModel, JsonNode table)
        {
            return entityModel.VariableBindingsCount == 1 && !IsExpressionsPath(table);
        }

        /// <summary>
        /// Determines whether to use JSON approach based on query variable bindings and path.
        /// </summary>
        private bool ShouldUseJsonApproach(PbiQueryRepointingModel queryModel, JsonNode table)
        {
            return queryModel.VariableBindingsCount == 1 && !IsExpressionsPath(table);
        }

        /// <summary>
        /// Checks if the table is located in expressions path (calculated tables).
        /// </summary>
        private bool IsExpressionsPath(JsonNode table)
        {
            return table?.GetPath()?.Contains("expressions") == true;
        }

        /// <summary>
        /// Gets the symbol resolver from context (cached or resolved).
        /// </summary>
        private IAnsiSymbolResolver GetSymbolResolver(PbiRepointingContext pbiRepointingContext)
        {
            return pbiRepointingContext.CurrentSymbolTableResolver ??
                   pbiRepointingContext.CurrentSymbolTable?.CreateSymbolResolver() as IAnsiSymbolResolver;
        }

        /// <summary>
        /// Extracts entity name from the model for symbol table search.
        /// </summary>
        internal string GetEntityNameForSymbolTableSearch(IPbiEntity identifiedModel)
        {
            if (identifiedModel is not PbiEntityRepointingModel entityModel)
            {
                return null;
            }

            var sourceDb = columnMappingsGenerator.UnquoteIdentifier(entityModel.SourceDbName);
            var schema = columnMappingsGenerator.UnquoteIdentifier(entityModel.SchemaName);
            var entity = columnMappingsGenerator.UnquoteIdentifier(entityModel.EntityName);
            return columnMappingsGenerator.JoinQualifiedName(sourceDb, schema, entity);
        }

        /// <summary>
        /// Resolves table symbol from the symbol table using the entity model.
        /// </summary>
        private ITableSymbol? ResolveEntityTableSymbol(PbiEntityRepointingModel entityModel, PbiRepointingContext pbiRepointingContext)
        {
            if (entityModel == null)
            {
                return null;
            }

            var symbolResolver = GetSymbolResolver(pbiRepointingContext);
            if (symbolResolver == null)
            {
                return null;
            }

            var entityName = GetEntityNameForSymbolTableSearch(entityModel);
            if (entityName == null)
            {
                return null;
            }

            var result = embeddedSqlValidator.ResolveTableSymbol(entityName, symbolResolver);
            return result;
        }

        /// <summary>
        /// Filters the generated column mappings against any existing RENAME COLUMN operations in the corresponding connector's suffix.
        /// Since a source column can only be renamed once, if a column already has an explicit RENAME in the source, it will be skipped here.
        /// Simple identity renames are always dropped from the returned list.
        /// </summary>
        private List<(string ModifiedColumnName, string OriginalColumnName)> FilterMappingsAgainstExistingRenames(
            List<(string ModifiedColumnName, string OriginalColumnName)> mappings,
            MQueryUnit connector)
        {
            if (mappings.Count == 0)
            {
                return mappings;
            }

            var changeIndex = connector.GetChangeEnd();
            var originalQuery = connector.GetOriginalQuery();
            if (changeIndex >= originalQuery.Length)
            {
                return mappings;
            }

            var suffix = originalQuery.Substring(changeIndex);
            var existingTargets = PbiConnectorReaderHelper.Instance.ExtractRenameColumnTargetsFromSuffix(suffix);
            if (existingTargets.Count == 0)
            {
                return mappings
                    .Where(m => !columnMappingsGenerator.IsSimpleIdentityRename(m))
                    .ToList();
            }

            return mappings
                .Where(m => !existingTargets.Contains(m.OriginalColumnName))
                .Where(m => !columnMappingsGenerator.IsSimpleIdentityRename(m))
                .ToList();
        }

        /// <summary>
        /// Detects migrated single-select SQL whose projection carries generated positional aliases
        /// (<c>_C1</c>, <c>_C2</c>, ...) and emits rename mappings that bridge those aliases back to the original
        /// column names from the table's <c>columns[]</c> entries.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Without the original SQL, function-shaped model column names are matched to the aliases by position.
        /// With the original SQL, projection positions are aligned and matched by normalized expression
        /// (<see cref="NormalizedExpressionEquals"/>).
        /// </para>
        /// <para>
        /// If the count of migrated SQL columns does not match the count of non-calculated model columns, no
        /// mappings are produced (logged via <paramref name="logger"/> when provided).
        /// </para>
        /// <para>
        /// Candidates already covered by <paramref name="existingRenameTargets"/> or <paramref name="existingMappings"/>
        /// are skipped; an existing identity mapping for the same original name is replaced.
        /// </para>
        /// </remarks>
        public List<(string ModifiedColumnName, string OriginalColumnName)> GenerateFunctionColumnBridgeMappings(
            JsonNode table,
            string migratedSqlMFormatted,
            ISqlQueryParser sqlQueryParser,
            List<(string ModifiedColumnName, string OriginalColumnName)> existingMappings,
            ISet<string>? existingRenameTargets = null,
            ILogger? logger = null,
            string? originalSqlMFormatted = null)
        {
            if (table == null || string.IsNullOrEmpty(migratedSqlMFormatted))
            {
                return new List<(string, string)>();
            }

            // Strip M-language quoting before the shape checks.
            var migratedSql = PbiConnectorReaderHelper.StripMLanguageQuoting(migratedSqlMFormatted);
            if (SuffixRenameUpdater.IsSelectStar(migratedSql) ||
                SuffixRenameUpdater.HasTopLevelSetOperator(migratedSql))
            {
                return new List<(string, string)>();
            }

            var generatedCSlots = SuffixRenameUpdater.Instance.GetGeneratedPositionalAliases(migratedSqlMFormatted, sqlQueryParser);
            if (generatedCSlots.Count == 0)
            {
                return new List<(string, string)>();
            }

            var columnsNode = table["columns"]?.AsArray();
            if (columnsNode == null || columnsNode.Count == 0)
            {
                return new List<(string, string)>();
            }

            var modelColumnNames = columnsNode
                .Where(col => !IsCalculatedColumn(col))
                .Select(col => col?["name"]?.AsValue().ToString())
                .Where(name => name != null)
                .Select(name => name!)
                .ToList();

            var nonCalculatedCount = modelColumnNames.Count;
            var sqlColumnExpressions = SuffixRenameUpdater.Instance.ExtractMigratedSqlColumnExpressions(migratedSqlMFormatted, sqlQueryParser);
            var sqlColumnCount = sqlColumnExpressions.Count;

            // Defensive: positional fallback only works if both lists walk the model's column index in lock step.
            if (sqlColumnCount > 0 && sqlColumnCount != nonCalculatedCount)
            {
                logger?.LogWarning(
                    "Skipping function-column bridge: migrated SQL column count ({SqlCount}) does not match the DataModelSchema non-calculated column count ({SchemaCount}); positional correlation cannot be guaranteed.",
                    sqlColumnCount,
                    nonCalculatedCount);
                return new List<(string, string)>();
            }

            // Index pre-existing mappings by target and by source so duplicates are suppressed below.
            var existingTargets = new HashSet<string>(existingMappings.Select(m => m.ModifiedColumnName), StringComparer.OrdinalIgnoreCase);
            var existingOriginals = new HashSet<string>(existingMappings.Select(m => m.OriginalColumnName), StringComparer.OrdinalIgnoreCase);

            var bridgeCandidates = string.IsNullOrEmpty(originalSqlMFormatted)
                ? GetFunctionColumnNames(table)
                    .Select((name, index) => ($"_C{index + 1}", name))
                    .Where(candidate => generatedCSlots.Contains(candidate.Item1))
                    .ToList()
                : ResolveBridgeCandidatesFromProjectionAlignment(
                    modelColumnNames,
                    originalSqlMFormatted,
                    migratedSqlMFormatted,
                    sqlQueryParser,
                    generatedCSlots);

            var mappings = new List<(string, string)>();
            foreach (var (modifiedName, originalName) in bridgeCandidates)
            {
                // Skip originals that already have a rename target.
                if (existingRenameTargets != null && existingRenameTargets.Contains(originalName))
                {
                    continue;
                }

                if (existingTargets.Contains(modifiedName))
                {
                    continue;
                }

                if (existingOriginals.Contains(originalName))
                {
                    var existingIdentityIndex = existingMappings.FindIndex(
                        m => m.OriginalColumnName.Equals(originalName, StringComparison.OrdinalIgnoreCase) &&
                             m.ModifiedColumnName.Equals(m.OriginalColumnName, StringComparison.OrdinalIgnoreCase));
                    if (existingIdentityIndex < 0)
                    {
                        continue;
                    }

                    existingMappings.RemoveAt(existingIdentityIndex);
                }

                mappings.Add((modifiedName, originalName));
            }

            return mappings;
        }

        private static List<(string ModifiedColumnName, string OriginalColumnName)> ResolveBridgeCandidatesFromProjectionAlignment(
            IReadOnlyList<string> modelColumnNames,
            string originalSqlMFormatted,
            string migratedSqlMFormatted,
            ISqlQueryParser sqlQueryParser,
            ISet<string> generatedCSlots)
        {
            var originalExpressions = SuffixRenameUpdater.Instance.ExtractSelectColumnExpressions(originalSqlMFormatted);
            if (originalExpressions.Count != modelColumnNames.Count)
            {
                return new List<(string, string)>();
            }

            var aliasedProjection = GetGeneratedAliasProjectionPositions(migratedSqlMFormatted, sqlQueryParser, generatedCSlots);
            var candidates = new List<(string ModifiedColumnName, string OriginalColumnName)>();
            foreach (var (projectionIndex, generatedAlias) in aliasedProjection)
            {
                if (projectionIndex >= originalExpressions.Count)
                {
                    continue;
                }

                var sourceExpression = originalExpressions[projectionIndex];
                var matchingNames = modelColumnNames
                    .Where(name => NormalizedExpressionEquals(sourceExpression, name))
                    .ToList();

                if (matchingNames.Count == 1)
                {
                    candidates.Add((generatedAlias, matchingNames[0]));
                }
                else if (matchingNames.Count == 0 &&
                         IsSafeAlignedDisplayNameFallback(originalExpressions, modelColumnNames, projectionIndex))
                {
                    candidates.Add((generatedAlias, modelColumnNames[projectionIndex]));
                }
            }

            return candidates;
        }

        private static List<(int ProjectionIndex, string GeneratedAlias)> GetGeneratedAliasProjectionPositions(
            string migratedSqlMFormatted,
            ISqlQueryParser sqlQueryParser,
            ISet<string> generatedCSlots)
        {
            var addAliasedSql = SuffixRenameUpdater.Instance.AddExplicitColumnAliases(migratedSqlMFormatted, sqlQueryParser);
            var stripped = PbiConnectorReaderHelper.StripMLanguageQuoting(addAliasedSql);
            var selectKeywordIndex = stripped.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            if (selectKeywordIndex < 0)
            {
                return new List<(int, string)>();
            }

            var helper = PbiConnectorReaderHelper.Instance;
            var selectGap = selectKeywordIndex + "SELECT".Length;
            var fromPos = helper.FindTopLevelFrom(stripped, selectGap);
            var selectBodyEnd = fromPos > selectGap ? fromPos : stripped.Length;
            var projectionList = stripped.Substring(selectGap, selectBodyEnd - selectGap);
            var projectionEntries = helper.SplitByTopLevelCommas(projectionList);
            var result = new List<(int, string)>();
            for (var projectionIndex = 0; projectionIndex < projectionEntries.Count; projectionIndex++)
            {
                var asPos = helper.FindTopLevelAsKeyword(projectionEntries[projectionIndex]);
                if (asPos < 0)
                {
                    continue;
                }

                var alias = projectionEntries[projectionIndex].Substring(asPos + 2).Trim().Trim('"');
                if (generatedCSlots.Contains(alias))
                {
                    result.Add((projectionIndex, alias));
                }
            }

            return result;
        }

        private static bool IsSafeAlignedDisplayNameFallback(
            IReadOnlyList<string> originalExpressions,
            IReadOnlyList<string> modelColumnNames,
            int unmatchedIndex)
        {
            for (var index = 0; index < originalExpressions.Count; index++)
            {
                if (index != unmatchedIndex && !NormalizedExpressionEquals(originalExpressions[index], modelColumnNames[index]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Generates rename mappings that upper-case the column names renamed in the suffix of a migrated
        /// connector whose SELECT uses a bare SQL wildcard.
        ///
        /// The wildcard case is detected on the post-change-set query; the suffix region past
        /// <c>connector.GetChangeEnd()</c> is read for existing rename pairs, grouped case-insensitively by
        /// source column. Each column written in a single consistent spelling that is a bare identifier and not
        /// already upper case yields one mapping from its upper-case form to that spelling.
        /// </summary>
        /// <param name="migratedSqlMFormatted">M-language literal of the post-connector-edit SQL (via <c>GetAllChanges</c>).</param>
        /// <param name="connector">MQueryUnit giving access to the un-modified backing query suffix.</param>
        public List<(string ModifiedColumnName, string OriginalColumnName)> GenerateWildcardCaseNormalizationMappings(
            string migratedSqlMFormatted,
            MQueryUnit connector)
        {
            var mappings = new List<(string ModifiedColumnName, string OriginalColumnName)>();

            if (string.IsNullOrEmpty(migratedSqlMFormatted))
            {
                return mappings;
            }

            var sqlText = PbiConnectorReaderHelper.StripMLanguageQuoting(migratedSqlMFormatted);
            if (!SuffixRenameUpdater.HasWildcardProjection(sqlText))
            {
                return mappings;
            }

            var changeIndex = connector.GetChangeEnd();
            var originalQuery = connector.GetOriginalQuery();
            if (changeIndex >= originalQuery.Length)
            {
                return mappings;
            }

            var suffix = originalQuery.Substring(changeIndex);
            var pairs = PbiConnectorReaderHelper.Instance.ExtractRenamePairsWithPositionsFromSuffix(suffix);

            var distinctBySource = pairs
                .GroupBy(pair => pair.L, StringComparer.OrdinalIgnoreCase);

            foreach (var group in distinctBySource)
            {
                var distinctTargets = group
                    .Select(pair => pair.L)
                    .Distinct(StringComparer.Ordinal)
                    .ToList();
                if (distinctTargets.Count != 1)
                {
                    // The same column is written in differing spellings — leave it unchanged.
                    continue;
                }

                var target = distinctTargets[0];
                if (!IsBareIdentifier(target))
                {
                    continue;
                }

                var uppered = target.ToUpperInvariant();
                if (!string.Equals(uppered, target, StringComparison.Ordinal))
                {
                    mappings.Add((uppered, target));
                }
            }

            return mappings;
        }

        /// <summary>
        /// Returns true when <paramref name="name"/> contains only bare-identifier-safe characters
        /// (letters, digits, underscore, dollar). Quoted, dotted, or otherwise complex names return
        /// false so they pass through unchanged.
        /// </summary>
        private static bool IsBareIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            foreach (var ch in name)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '$')
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the non-calculated column names of the table that look like function expressions
        /// (e.g. CURRENT_USER()).
        /// </summary>
        public List<string> GetFunctionColumnNames(JsonNode table)
        {
            var columnsNode = table?["columns"]?.AsArray();
            if (columnsNode == null || columnsNode.Count == 0)
            {
                return new List<string>();
            }

            var functionNames = new List<string>();
            foreach (var column in columnsNode)
            {
                if (IsCalculatedColumn(column))
                {
                    continue;
                }

                var name = column?["name"]?.AsValue().ToString();
                if (name == null)
                {
                    continue;
                }

                if (!SuffixRenameUpdater.IsFunctionLikeExpression(name))
                {
                    continue;
                }

                functionNames.Add(name);
            }

            return functionNames;
        }

        private static bool IsCalculatedColumn(JsonNode column)
        {
            var type = column?["type"]?.AsValue().ToString();
            return string.Equals(type, "calculated", StringComparison.Ordinal);
        }


        /// <summary>
        /// Compares two expressions ignoring casing and whitespace so a TMDL <c>columns[].name</c> (often a bare
        /// expression string) lines up with a SELECT projection that may include normalised whitespace.
        /// </summary>
        private static bool NormalizedExpressionEquals(string a, string b)
        {
            static string Normalize(string s) => string.Join(' ', s.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
            return string.Equals(Normalize(a), Normalize(b), StringComparison.OrdinalIgnoreCase);
        }
    }
}
