using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Handles the repointing transformation for Snowflake M-queries in Power BI files.
    /// </summary>
    public class SfRepointingConnectorEmitter
    {
        private static readonly Lazy<SfRepointingConnectorEmitter> LazyInstance = new(() => new SfRepointingConnectorEmitter());
        public static SfRepointingConnectorEmitter Instance => LazyInstance.Value;

        private readonly ColumnMappingsGenerator columnMappingsGenerator = ColumnMappingsGenerator.Instance;
        private const string SfTbl = "SfTbl";

        #region Simple Query Generating methods

        /// <summary>
        /// Generates the column renaming template from column mappings.
        /// </summary>
        /// <param name="columnRenamings">List of column rename mappings.</param>
        /// <returns>Formatted string for column renamings.</returns>
        private static string GetTemplateForColumnsRenaming(List<(string, string)> columnRenamings)
        {
            if (columnRenamings == null)
            {
                return string.Empty;
            }

            // A null list yields an empty string, so the caller emits "{}" and Table.RenameColumns
            // renames nothing. Each pair becomes { "old", "new" }; for example ("a","B"),("c","D")
            // gives { "a", "B"}, { "c", "D"}.
            return
string.Join(", ", columnRenamings.Select(pair => $"{{ \"{pair.Item1}\", \"{pair.Item2}\"}}"));
        }

        private string RemoveOuterQuotes(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Only one outer pair of double quotes is stripped, and only when both ends carry one.
            // A lone quote character is returned unchanged because its length is below two.
            if (input.Length >= 2 && input.StartsWith("\"") && input.EndsWith("\""))
            {
                return input.Substring(1, input.Length - 2);
            }

            return input;
        }

        private static bool TryGetRenamedValue(Dictionary<string, string> dict, string key, out string value)
        {
            // The key match ignores case, and the first matching entry wins. A missing key, a null
            // dictionary or an empty mapped value all count as no rename, because value falls back
            // to an empty string.
            value = dict?.FirstOrDefault(kvp => kvp.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value ?? string.Empty;
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Resolves the schema name used in the Snowflake.Databases() navigation,
        /// preferring the renamed schema when one is defined. The name is uppercased.
        /// </summary>
        /// <param name="entityModel">The repointing model containing schema metadata.</param>
        /// <returns>Schema name string (double-quoted if renamed).</returns>
        private string ResolveSchemaName(PbiEntityRepointingModel entityModel)
        {
            if (!string.IsNullOrEmpty(entityModel.RenamingSchemaName))
            {
                // A renamed schema is emitted as a quoted M text literal. Without a rename, the
                // uppercased SchemaName is inserted exactly as it stands, so any quotes it already
                // carries are kept.
                return "\"" + entityModel.RenamingSchemaName.ToUpperInvariant() + "\"";
            }

            return entityModel.SchemaName.ToUpperInvariant();
        }

        /// <summary>
        /// Updates entity names based on renaming data and source connection.
        /// </summary>
        /// <param name="renamingData">Renaming data containing mappings.</param>
        /// <param name="sourceConnection">Source connection model.</param>
        
        private void UpdateEntityName(RenamingDataObject renamingData, IPbiConnectionModel sourceConnection)
        {
            if (renamingData is not null && sourceConnection is PbiEntityRepointingModel entityModel)
            {
                var originalEntityName = entityModel.EntityName;
                // The lookup key is Db.Schema.Entity with outer quotes removed from each part; for
                // example "SALES"."dbo"."Orders" becomes SALES.dbo.Orders.
                var fullName = $"{RemoveOuterQuotes(entityModel.SourceDbName)}.{RemoveOuterQuotes(entityModel.SchemaName)}.{RemoveOuterQuotes(entityModel.EntityName)}";
                // TryGetValue overwrites originalEntityName with the default on a miss, and it is
                // null when Tables is null. The next line falls back to EntityName when that
                // leaves it empty.
                renamingData.Tables?.TryGetValue(fullName, out originalEntityName);
                NameManipulationUtils.GetNameParts(string.IsNullOrEmpty(originalEntityName) ? entityModel.EntityName : originalEntityName, out var schemaName, out var tableName);
                entityModel.RenamingEntityName = RemoveOuterQuotes(tableName);

                // A table rename that carries its own schema part takes priority over the schema
                // and database mappings below. When that part is itself qualified, only its last
                // segment is kept.
                if (!string.IsNullOrEmpty(schemaName))
                {
                    NameManipulationUtils.GetNameParts(schemaName, out var _, out var actualSchemaName);
                    entityModel.RenamingSchemaName = string.IsNullOrEmpty(actualSchemaName) ? schemaName : actualSchemaName;
                    return;
                }

                var sourceSchemaName = RemoveOuterQuotes(entityModel.SchemaName);

                if (TryGetRenamedValue(renamingData.Schemas, sourceSchemaName, out var newSchemaName))
                {
                    entityModel.RenamingSchemaName = newSchemaName;
                }

                // A database mapping keyed by the source schema name is consulted only when no
                // schema mapping applied.
                if (!string.IsNullOrEmpty(entityModel.RenamingSchemaName) || !TryGetRenamedValue(renamingData.Databases, sourceSchemaName, out var newDatabaseName))
                {
                    return;
                }

                entityModel.RenamingSchemaName = newDatabaseName;
                return;
            }

            // With no renaming data, only the entity name is unquoted, and RenamingSchemaName is
            // left untouched.
            if (sourceConnection is PbiEntityRepointingModel fallbackModel)
            {
                fallbackModel.RenamingEntityName = RemoveOuterQuotes(fallbackModel.EntityName);
            }
        }

        /// <summary>
        /// Generates the last expression for column renaming based on column mappings.
        /// </summary>
        /// <param name="columnRenamings">List of column renamings.</param>
        /// <param name="variableName">Variable name used for reference.</param>
        /// <returns>The generated expression string.</returns>
        private string GenerateLastExpression(List<(string, string)> columnRenamings, string variableName)
        {
            // With no mappings, the final step simply re-exposes the navigated table binding,
            // named FirstBinding plus "SfTbl".
            if (columnRenamings == null || columnRenamings.Count == 0)
            {
                return variableName + SfTbl;
            }
            else
            {
                // M-code Table.RenameColumns matches column names case-sensitively.
                // When the mappings conflict only in case, emit a case-insensitive
                // Record lookup instead.
                if (columnMappingsGenerator.HasQuotedIdentifierCaseConflict(columnRenamings))
                {
                    return GenerateCaseInsensitiveRenameExpression(columnRenamings, variableName + SfTbl);
                }

                // This is the same pair format as GetTemplateForColumnsRenaming, wrapped in the
                // list braces Table.RenameColumns expects.
                var sb_replacement = string.Join(", ", columnRenamings.Select(pair => $"{{ \"{pair.Item1}\", \"{pair.Item2}\"}}"));
                return $"Table.RenameColumns({variableName}{SfTbl}, {{{sb_replacement}}})";
            }
        }

        /// <summary>
        /// Builds the <c>#"&lt;key&gt;" = "&lt;value&gt;"</c> Power Query Record
        /// literal entries used by the case-insensitive Record approach.
        /// Keys are lowercased. Mappings are grouped by source name ignoring case;
        /// groups whose target names differ are dropped, and the first pair of
        /// each remaining group is kept.
        /// </summary>
        /// <param name="columnRenamings">Renaming pairs.</param>
        /// <param name="indentation">Indentation string used for alignment.</param>
        /// <returns>Entries separated by a comma, a new line and double indentation.</returns>
        private static string GenerateRenameDictEntries(List<(string, string)> columnRenamings, string indentation)
        {
            // Conflicting targets cannot be resolved after lowercasing, so those source names are
            // left unrenamed. For example, ("Id","ID"),("ID","ID") keeps one pair, while
            // ("a","X"),("A","Y") drops both.
            var distinctPairs = columnRenamings
                .GroupBy(pair => pair.Item1, StringComparer.OrdinalIgnoreCase)
                .Where(group => group.Select(pair => pair.Item2).Distinct(StringComparer.Ordinal).Count() == 1)
                .Select(group => group.First());
            return string.Join(
                "," + Environment.NewLine + indentation + indentation,
                distinctPairs.Select(pair => $"#\"{pair.Item1.ToLowerInvariant()}\" = \"{pair.Item2}\""));
        }

        private string GenerateCaseInsensitiveRenameExpression(List<(string, string)> columnRenamings, string sourceVariable)
        {
            // The emitted RenameDict uses fixed names from RenamingColumnsApproach, so the
            // FieldOrDefault lookups in the template depend on FirstVariableRename being
            // "RenameDict".
            var indentation = new string(' ', TemplatesConstant.SpaceCountForIndentationInTemplate);
            var dictEntries = GenerateRenameDictEntries(columnRenamings, indentation);
            // The first line only repeats the source binding and ends with a comma, so this text
            // continues a let-block step list after "EntityVar =". MissingField.Ignore stops the
            // rename from failing on columns that are not present.
            return
$@"{sourceVariable},

    {PbiNameConstants.RenameDictVariable} = [
        {dictEntries}
    ],

    {PbiNameConstants.CurrentColumnsVariable} = Table.ColumnNames({sourceVariable}),

    {PbiNameConstants.RenameListVariable} = List.Transform(
        {PbiNameConstants.CurrentColumnsVariable},
        each {{
            _,
            Record.FieldOrDefault(RenameDict, Text.Lower(_), Record.FieldOrDefault(RenameDict, Text.Lower(Text.Trim(_)), _))
        }}
    ),

    {PbiNameConstants.RenamedTableVariable} = Table.RenameColumns({sourceVariable}, {PbiNameConstants.RenameListVariable}, MissingField.Ignore)";
        }

        /// <summary>
        /// Generates the repointing code for a full entity-level source connection.
        /// </summary>
        /// <param name="entityModel">Entity-level repointing model.</param>
        /// <param name="pbiContext">Full PBI repointing context.</param>
        /// <returns>M query code string for the entity.</returns>
        public string GenerateEntityModelRepointingCode(PbiEntityRepointingModel entityModel, PbiRepointingContext pbiContext)
        {
            const int spaceCountIndentationInTemplate = 4;
            // UpdateEntityName must run before the template below, because the template reads
            // RenamingEntityName and ResolveSchemaName reads RenamingSchemaName.
            UpdateEntityName(pbiContext.CurrentRenamingData, entityModel);
            var spaceForIndentation = new string(' ', spaceCountIndentationInTemplate);
            var entityType = pbiContext.IsCurrentEntityAView ? "View" : "Table";
            // When no resolver is available, the database name falls back to the literal
            // identifier SF_DB_NAME, written unquoted into the M code.
            var resolvedDbName = pbiContext.DatabaseParameterResolver?.ResolveParameterName(entityModel.SourceDbName) ?? "SF_DB_NAME";
            // The mappings are merged with the schema columns only when the case-insensitive path
            // is taken; otherwise they pass through unchanged.
            var columnRenamingMappings = BuildCompleteMappingsForRenaming(pbiContext);
            var lastExpression = GenerateLastExpression(columnRenamingMappings, entityModel.FirstBinding);

            // Each navigation step derives its binding from FirstBinding plus a suffix (SfDb,
            // SfSchema, SfTbl), and GenerateLastExpression depends on the SfTbl name. The entity
            // name is uppercased using the current culture.
            return $@"{entityModel.FirstBinding} = Snowflake.Databases({PbiNameConstants.SnowflakeServerLink}, {PbiNameConstants.SnowflakeWarehouseName}, [Implementation=""2.0"", Role = {PbiNameConstants.SnowflakeRoleName}]),
{spaceForIndentation}{entityModel.FirstBinding}SfDb = {entityModel.FirstBinding}{{[Name={resolvedDbName}, Kind=""Database""]}}[Data],
{spaceForIndentation}{entityModel.FirstBinding}SfSchema = {entityModel.FirstBinding}SfDb{{[Name={ResolveSchemaName(entityModel)}, Kind=""Schema""]}}[Data],
{spaceForIndentation}{entityModel.FirstBinding}{SfTbl} = {entityModel.FirstBinding}SfSchema{{[Name=""{entityModel.RenamingEntityName.ToUpper()}"", Kind=""{entityType}""]}}[Data],
{spaceForIndentation}{entityModel.entityVarNameAssignment} = {lastExpression}";
        }

        /// <summary>
        /// Generates the base connection declaration shared by multiple entity queries.
        /// Used when multiple entities share the same source DB/schema connection.
        /// </summary>
        /// <param name="baseConnectionModel">Repointing model containing binding and DB name.</param>
        /// <param name="pbiContext">Full PBI repointing context.</param>
        /// <returns>M code snippet representing the base connection block.</returns>
        public string GenerateBaseConnectionRepointingCode(PbiBaseConnectionRepointingModel baseConnectionModel, PbiRepointingContext pbiContext)
        {
            var spaceForIndentation = new string(' ', TemplatesConstant.SpaceCountForIndentationInTemplate);
            var resolvedDbName = pbiContext.DatabaseParameterResolver?.ResolveParameterName(baseConnectionModel.SourceDbName) ?? "SF_DB_NAME";

            // This snippet closes its own let-block with "in" and returns the database node, which
            // dependent entity queries reference through BaseConnectionExpressionName.
            return $@"{baseConnectionModel.FirstBinding} = Snowflake.Databases({PbiNameConstants.SnowflakeServerLink}, {PbiNameConstants.SnowflakeWarehouseName}, [Implementation=""2.0"", Role = {PbiNameConstants.SnowflakeRoleName}]),
{spaceForIndentation}{baseConnectionModel.FirstBinding}SfDb = {baseConnectionModel.FirstBinding}{{[Name={resolvedDbName}, Kind=""Database""]}}[Data]
in
{spaceForIndentation}{baseConnectionModel.FirstBinding}SfDb";
        }

        /// <summary>
        /// Generates the repointing code for a dependent entity model that reuses
        /// a shared connection from another query (identified by BaseConnectionExpressionName).
        /// </summary>
        /// <param name="dependentEntityModel">Dependent entity repointing model.</param>
        /// <param name="pbiContext">Full PBI repointing context.</param>
        /// <returns>M query code string for the dependent entity.</returns>
        public string GenerateDependentEntityModelRepointingCode(PbiDependentEntityRepointingModel dependentEntityModel, PbiRepointingContext pbiContext)
        {
            UpdateEntityName(pbiContext.CurrentRenamingData, dependentEntityModel);
            var spaceForIndentation = new string(' ', TemplatesConstant.SpaceCountForIndentationInTemplate);
            var entityType = pbiContext.IsCurrentEntityAView ? "View" : "Table";
            var columnRenamingMappings = BuildCompleteMappingsForRenaming(pbiContext);
            var lastExpression = GenerateLastExpression(columnRenamingMappings, dependentEntityModel.FirstBinding);

            // The shared connection already yields the database level, so this code navigates only
            // the schema and the table.
            return $@"{dependentEntityModel.FirstBinding} = {dependentEntityModel.BaseConnectionExpressionName},
{spaceForIndentation}{dependentEntityModel.FirstBinding}SfSchema = {dependentEntityModel.FirstBinding}{{[Name={ResolveSchemaName(dependentEntityModel)}, Kind=""Schema""]}}[Data],
{spaceForIndentation}{dependentEntityModel.FirstBinding}{SfTbl} = {dependentEntityModel.FirstBinding}SfSchema{{[Name=""{dependentEntityModel.RenamingEntityName.ToUpper()}"", Kind=""{entityType}""]}}[Data],
{spaceForIndentation}{dependentEntityModel.entityVarNameAssignment} = {lastExpression}";
        }

        /// <summary>
        /// Generates the repointing code for a query-level (custom SQL) source connection.
        /// </summary>
        /// <param name="sourceConnection">Base M-query unit with repointing model.</param>
        /// <param name="context">Full PBI repointing context.</param>
        /// <returns>M code for the query source connection.</returns>
        public string GenerateQueryModelRepointingCode(MQueryUnit sourceConnection, PbiRepointingContext context)
        {
            // This indentation is three literal spaces, not
            // TemplatesConstant.SpaceCountForIndentationInTemplate.
            var spaceForIndentation = "   ";
            var queryModel = sourceConnection.GetRepointingModel() as PbiQueryRepointingModel;
            // The override from the context takes precedence over the database recorded on the
            // query model.
            var primaryDatabase = context.CurrentPrimaryDatabaseOverride ?? queryModel?.SourceDbName;
            var resolvedDbName = context.DatabaseParameterResolver?.ResolveParameterName(primaryDatabase) ?? "SF_DB_NAME";

            if (context.CurrentColumnRenamingMappingList != null && context.CurrentColumnRenamingMappingList.Count > 0)
            {
                return GenerateQueryModelWithColumnRenaming(queryModel, context, spaceForIndentation, resolvedDbName);
            }

            // CurrentMigratedSqlQuery is inserted verbatim as the native-query argument, so it
            // must already be a valid M expression such as a quoted text.
            return $@"{queryModel?.FirstBinding} = Value.NativeQuery(Snowflake.Databases({PbiNameConstants.SnowflakeServerLink},{PbiNameConstants.SnowflakeWarehouseName},[Role = {PbiNameConstants.SnowflakeRoleName}, Implementation=""2.0""]){{[Name={resolvedDbName}]}}[Data], {context.CurrentMigratedSqlQuery}, null, [EnableFolding=true])";
        }

        /// <summary>
        /// Generates query model connection code with column renaming support.
        /// </summary>
        /// <param name="queryModel">Repointing query model.</param>
        /// <param name="context">Repointing context.</param>
        /// <param name="indentation">Indentation string.</param>
        /// <param name="dbParamName">Resolved database parameter name.</param>
        /// <returns>M code string.</returns>
        private string GenerateQueryModelWithColumnRenaming(PbiQueryRepointingModel queryModel, PbiRepointingContext context, string indentation, string dbParamName)
        {
            // The raw native query is bound to "Sf" + FirstBinding, so the renamed result can keep
            // the original binding name that later steps reference.
            var sfSourceVariable = "Sf" + queryModel?.FirstBinding;

            if (RequiresCaseInsensitiveRename(context))
            {
                return GenerateQueryModelWithCaseInsensitiveRename(queryModel, context, sfSourceVariable, indentation, dbParamName);
            }
            else
            {
                return GenerateQueryModelWithStandardRename(queryModel, context, sfSourceVariable, indentation, dbParamName);
            }
        }

        /// <summary>
        /// Builds the column mappings used for renaming. When the case-insensitive
        /// rename is required, the mappings are merged with the schema columns of the
        /// current table so that every column is covered.
        /// </summary>
        /// <param name="context">Repointing context.</param>
        /// <returns>Column renaming mappings list.</returns>
        private List<(string, string)> BuildCompleteMappingsForRenaming(PbiRepointingContext context)
        {
            if (context.CurrentColumnRenamingMappingList == null || context.CurrentColumnRenamingMappingList.Count == 0)
            {
                return context.CurrentColumnRenamingMappingList;
            }

            if (!RequiresCaseInsensitiveRename(context))
            {
                return context.CurrentColumnRenamingMappingList;
            }

            // Schema columns are read from the current table's JSON "Columns" node, which may be
            // null.
            var schemaColumns = context.CurrentTableJsonNode?[PbiNameConstants.Columns];
            return columnMappingsGenerator.MergeWithSchemaColumns(context.CurrentColumnRenamingMappingList, schemaColumns);
        }

        /// <summary>
        /// Determines if the Table.RenameColumns call should be wrapped in a
        /// case-insensitive Record lookup wrapper. This is the case when wildcard
        /// columns require it, or when the current mappings or the schema column
        /// mappings contain names that conflict only in case.
        /// </summary>
        /// <param name="context">Repointing context.</param>
        /// <returns>True if the case-insensitive wrapper is required.</returns>
        private bool RequiresCaseInsensitiveRename(PbiRepointingContext context)
        {
            // The checks run from cheapest to most expensive; the schema mapping is built only
            // when the earlier checks fail.
            if (context.RequiresCaseInsensitiveRenameForWildcard)
            {
                return true;
            }

            if (columnMappingsGenerator.HasQuotedIdentifierCaseConflict(context.CurrentColumnRenamingMappingList))
            {
                return true;
            }

            var schemaColumns = context.CurrentTableJsonNode?[PbiNameConstants.Columns];
            var schemaMappings = columnMappingsGenerator.JsonApproachRenamingColumns(schemaColumns);
            return columnMappingsGenerator.HasQuotedIdentifierCaseConflict(schemaMappings);
        }

        /// <summary>
        /// Generates standard query model code with Table.RenameColumns.
        /// </summary>
        private string GenerateQueryModelWithStandardRename(PbiQueryRepointingModel queryModel, PbiRepointingContext context, string sfSource, string indentation, string dbParamName)
        {
            var columnRenamingTemplate = GetTemplateForColumnsRenaming(context.CurrentColumnRenamingMappingList);
            var renamingColumnsMethod = $"Table.RenameColumns({sfSource}, {{{columnRenamingTemplate}}})";

            return $@"{sfSource} = Value.NativeQuery(Snowflake.Databases({PbiNameConstants.SnowflakeServerLink},{PbiNameConstants.SnowflakeWarehouseName},[Role = {PbiNameConstants.SnowflakeRoleName}, Implementation=""2.0""]){{[Name={dbParamName}]}}[Data], {context.CurrentMigratedSqlQuery}, null, [EnableFolding=true]),
{indentation}{queryModel?.FirstBinding} = {renamingColumnsMethod}";
        }

        /// <summary>
        /// Generates query model code with case-insensitive column renaming using Record structure.
        /// </summary>
        private string GenerateQueryModelWithCaseInsensitiveRename(PbiQueryRepointingModel queryModel, PbiRepointingContext context, string sfSource, string indentation, string dbParamName)
        {
            var columnMappings = BuildCompleteMappingsForRenaming(context);
            return EmitCaseInsensitiveQueryTemplate(queryModel, context, sfSource, indentation, columnMappings, dbParamName);
        }

        /// <summary>
        /// Emits the Record-based case-insensitive Table.RenameColumns wrapper template.
        /// </summary>
        private string EmitCaseInsensitiveQueryTemplate(
            PbiQueryRepointingModel queryModel,
            PbiRepointingContext context,
            string sfSource,
            string indentation,
            List<(string, string)> columnMappings,
            string dbParamName)
        {
            // Unlike the entity template, the lines here are indented explicitly so the block
            // lines up inside the query's let-expression.
            var doubleIndent = indentation + indentation;
            var tripleIndent = doubleIndent + indentation;
            var dictEntries = GenerateRenameDictEntries(columnMappings, indentation);

            return
$@"{sfSource} = Value.NativeQuery(Snowflake.Databases({PbiNameConstants.SnowflakeServerLink},{PbiNameConstants.SnowflakeWarehouseName},[Role = {PbiNameConstants.SnowflakeRoleName}, Implementation=""2.0""]){{[Name={dbParamName}]}}[Data], {context.CurrentMigratedSqlQuery}, null, [EnableFolding=true]),

{indentation}{PbiNameConstants.RenameDictVariable} = [
{doubleIndent}{dictEntries}
{indentation}],

{indentation}{PbiNameConstants.CurrentColumnsVariable} = Table.ColumnNames({sfSource}),

{indentation}{PbiNameConstants.RenameListVariable} = List.Transform(
{doubleIndent}{PbiNameConstants.CurrentColumnsVariable},
{doubleIndent}each {{
{tripleIndent}_,
{tripleIndent}Record.FieldOrDefault(RenameDict, Text.Lower(_), Record.FieldOrDefault(RenameDict, Text.Lower(Text.Trim(_)), _))
{doubleIndent}}}
{indentation}),

{indentation}{queryModel?.FirstBinding} = Table.RenameColumns({sfSource}, {PbiNameConstants.RenameListVariable}, MissingField.Ignore)";
        }
        #endregion
    }
}
