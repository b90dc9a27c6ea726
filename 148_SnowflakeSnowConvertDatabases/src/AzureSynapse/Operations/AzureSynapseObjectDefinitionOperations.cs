using System;
using System.Data.Common;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.AzureSynapse.Operations;

/// <summary>
/// Object definition operations for Azure Synapse
/// </summary>
public class AzureSynapseObjectDefinitionOperations : DefaultObjectDefinitionOperations
{
    /// <summary>
    /// The supported kinds listed below have to stay in step with the query methods that do not
    /// throw in AzureSynapseObjectDefinitionQueries.
    /// </summary>
    public AzureSynapseObjectDefinitionOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<AzureSynapseObjectDefinitionOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }

    /// <inheritdoc/>
    public override bool SupportsObjectType(TopLevelObjectType objectType)
    {
        // Azure Synapse supported object types
        return objectType switch
        {
            TopLevelObjectType.Database => true,
            TopLevelObjectType.Schema => true,
            TopLevelObjectType.Table => true,
            TopLevelObjectType.View => true,
            TopLevelObjectType.Procedure => true,
            TopLevelObjectType.Function => true,
            TopLevelObjectType.ExternalTable => true,
            TopLevelObjectType.ExternalDataSource => true,
            TopLevelObjectType.FileFormat => true,
            _ => false
        };
    }

    /// <inheritdoc/>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        // Null or empty input is returned unchanged, so null can come back out.
        if (string.IsNullOrEmpty(ddlStatement))
        {
            // Returned as given, without trimming.
            return ddlStatement;
        }

        // Normalize line endings
        var normalizedStatement = ddlStatement.Trim()
            .Replace("\r\n", "\n")
            .Replace("\r", "\n");

        // Extract the CREATE statement
        var createStatement = global::Snowflake.SnowConvert.Databases.Core.DdlUtils.ExtractCreateStatement(normalizedStatement);

        // Without a CREATE statement, the result is only trimmed and has its line endings
        // normalized.
        if (createStatement == null)
        {
            // At this point line endings are already \n, so callers see that form even when no
            // identifiers are rewritten.
            return normalizedStatement;
        }

        // Azure Synapse identifier normalization:
        // 1. Object names: normalize to unquoted identifiers (e.g., "ADVENTUREWORKS_ARC" -> ADVENTUREWORKS_ARC)
        // 2. Schema names: normalize to unquoted identifiers (e.g., [dbo] -> dbo)
        var normalizedCreateStatement = NormalizeIdentifiersInCreateStatement(createStatement, objectSelector);

        // Replace changes every copy of the CREATE text in the statement, not only the first.
        return normalizedStatement.Replace(createStatement, normalizedCreateStatement);
    }

    /// <summary>
    /// Normalizes identifiers in a CREATE statement to unquoted format
    /// </summary>
    /// <param name="createStatement">The CREATE statement to normalize</param>
    /// <param name="objectSelector">The object selector with schema and object name</param>
    /// <returns>The normalized CREATE statement</returns>
    private static string NormalizeIdentifiersInCreateStatement(string createStatement, ObjectSelector objectSelector)
    {
        // The object name is rewritten first; the schema step after it may then search the text
        // the first step has already changed.
        var normalized = createStatement;

        // Normalize the object name (remove quotes if present)
        var normalizedObjectName = global::Snowflake.SnowConvert.Databases.Core.Identifiers.SqlServerIdentifiers.NormalizeIdentifierPart(
            objectSelector.ObjectName);
        
        // Replace quoted identifiers with normalized identifiers in the CREATE statement
        // Azure Synapse uses [brackets] for quoted identifiers
        // Pattern: [identifier] should be replaced with identifier (unquoted)
        
        // First check if the object name itself is quoted with double quotes
        var originalObjectNameInQuotes = "\"" + objectSelector.ObjectName + "\"";
        // This is an ordinal, case-sensitive check, while the replacement below ignores case.
        if (normalized.Contains(originalObjectNameInQuotes))
        {
            // The object name is replaced first, so a schema that shares its text is affected by
            // this step.
            normalized = ReplaceIdentifierInStatement(normalized, originalObjectNameInQuotes, normalizedObjectName);
        }
        else
        {
            // Object name is not quoted with double quotes
            normalized = ReplaceIdentifierInStatement(normalized, objectSelector.ObjectName, normalizedObjectName);
        }
        
        // Normalize schema name if present
        if (!string.IsNullOrEmpty(objectSelector.ParentSchema))
        {
            // The schema test below is a word-boundary match that ignores case, so the schema name
            // appearing anywhere (even in the body) counts as present.
            var normalizedSchemaName = global::Snowflake.SnowConvert.Databases.Core.Identifiers.SqlServerIdentifiers.NormalizeIdentifierPart(
                objectSelector.ParentSchema);
            
            // Check if schema name appears in the statement
            var schemaPattern = $@"\b{System.Text.RegularExpressions.Regex.Escape(objectSelector.ParentSchema)}\b";
            // When the schema is not found, the first whole-word occurrence of the object name becomes
            // schema.object, for example orders becomes dbo.orders.
            if (!System.Text.RegularExpressions.Regex.IsMatch(normalized, schemaPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Schema is not explicitly in the statement (e.g., dbo.table_name where dbo is implied)
                // Add schema qualifier to the CREATE TABLE statement
                var firstMatch = System.Text.RegularExpressions.Regex.Match(normalized, $@"\[?\b{System.Text.RegularExpressions.Regex.Escape(objectSelector.ObjectName)}\b\]?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (firstMatch.Success)
                {
                    var headerEnd = firstMatch.Index + firstMatch.Length;
                    normalized = ReplaceIdentifierInStatement(normalized.Substring(0, headerEnd), objectSelector.ObjectName, $"{normalizedSchemaName}.{normalizedObjectName}") + normalized.Substring(headerEnd);
                }
            }
            else
            {
                // Schema is explicitly in the statement - normalize it
                normalized = ReplaceIdentifierInStatement(normalized, objectSelector.ParentSchema, normalizedSchemaName);
            }
        }

        // Returns the input unchanged when neither the object name nor the schema name is found.
        return normalized;
    }

    /// <summary>
    /// Replaces an identifier in a SQL statement, handling various quoting styles
    /// </summary>
    /// <param name="statement">The SQL statement</param>
    /// <param name="originalIdentifier">The original identifier (may be quoted)</param>
    /// <param name="normalizedIdentifier">The normalized identifier (unquoted)</param>
    /// <returns>The statement with the identifier replaced</returns>
    private static string ReplaceIdentifierInStatement(string statement, string originalIdentifier, string normalizedIdentifier)
    {
        // Handle bracket-quoted identifiers: [identifier] -> identifier
        var bracketPattern = $@"\[{System.Text.RegularExpressions.Regex.Escape(originalIdentifier)}\]";
        // Bracket forms are tried first. When any of them matches, the double-quoted and bare
        // forms are left alone, so a statement mixing styles is only partly rewritten.
        var bracketResult = System.Text.RegularExpressions.Regex.Replace(statement, bracketPattern, normalizedIdentifier.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Comparing strings with != is enough to detect a change, because Regex.Replace gives back
        // an equal string when nothing matches.
        if (bracketResult != statement)
        {
            // Stops after the first style that matches.
            return bracketResult;
        }

        // Handle double-quoted identifiers: "identifier" -> identifier
        if (originalIdentifier.StartsWith('"') && originalIdentifier.EndsWith('"'))
        {
            // This has no word boundaries, because the quotes themselves bound the match.
            var doubleQuotePattern = System.Text.RegularExpressions.Regex.Escape(originalIdentifier);
            var doubleQuoteResult = System.Text.RegularExpressions.Regex.Replace(statement, doubleQuotePattern, normalizedIdentifier.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Falls through to the bare-word pass when the quoted form is absent.
            if (doubleQuoteResult != statement)
            {
                // Returns the rewritten statement as soon as the double-quoted form has matched.
                return doubleQuoteResult;
            }
        }

        // Handle unquoted identifiers (as-is)
        var unquotedPattern = $@"\b{System.Text.RegularExpressions.Regex.Escape(originalIdentifier)}\b";
        
        // Check if the normalized identifier is quoted (contains quotes in the name)
        // If so, we should NOT perform the unquoted replacement on bracketed identifiers
        if (normalizedIdentifier.StartsWith('[') && normalizedIdentifier.EndsWith(']'))
        {
            // The normalized identifier is bracketed, so we should have already matched bracketed versions
            // If we're here, it means the bracketed pattern didn't match, so check if the bracketed version exists
            var bracketedPattern = $@"\[{System.Text.RegularExpressions.Regex.Escape(originalIdentifier)}\]";
            // Every bracketed match was already handled in the first pass, so this branch cannot
            // find one.
            if (System.Text.RegularExpressions.Regex.IsMatch(statement, bracketedPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Bracketed version exists but wasn't matched - this shouldn't happen, but skip to avoid replacing inside brackets
                return statement;
            }
        }
        
        // \b only works at word-character edges, so an identifier that starts or ends with a
        // non-word character may fail to match even when present.
        var result = System.Text.RegularExpressions.Regex.Replace(statement, unquotedPattern, normalizedIdentifier.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        return result;
    }
}
