using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.SqlServer.Operations;

/// <summary>
/// SQL Server implementation of object definition operations.
/// </summary>
public class SqlServerObjectDefinitionOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    ILogger<SqlServerObjectDefinitionOperations> logger)
    : DefaultObjectDefinitionOperations(queryProvider, executorProvider, logger)
{
    /// <summary>
    /// Checks if the specified object type is supported for SQL Server extraction
    /// </summary>
    /// <param name="objectType">The object type to check</param>
    /// <returns>True if the object type is supported, false otherwise</returns>
    public override bool SupportsObjectType(TopLevelObjectType objectType)
    {
        return objectType switch
        {
            TopLevelObjectType.Database => true,
            TopLevelObjectType.Schema => true,
            TopLevelObjectType.Table => true,
            TopLevelObjectType.View => true,
            TopLevelObjectType.MaterializedView => false,
            TopLevelObjectType.Procedure => true,
            TopLevelObjectType.Function => true,
            TopLevelObjectType.Sequence => true,
            TopLevelObjectType.TableType => true,
            TopLevelObjectType.AliasType => true,
            TopLevelObjectType.Trigger => true,
            TopLevelObjectType.UdfHelper => false, // Not supported for SQL Server extraction
            TopLevelObjectType.Other => false, // Not supported for SQL Server extraction
            _ => false
        };
    }

    /// <summary>
    /// Formats a DDL statement by normalizing identifiers and ensuring proper SQL Server syntax
    /// </summary>
    /// <param name="ddlStatement">The raw DDL statement from the database</param>
    /// <param name="objectSelector">The object selector for context</param>
    /// <returns>The formatted DDL statement</returns>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        if (string.IsNullOrEmpty(ddlStatement))
        {
            return ddlStatement;
        }

        // Trim and normalize newlines
        string formatted = NormalizeLineEndings(ddlStatement, objectSelector.ObjectType);

        // Normalize identifiers in the DDL statement
        string? createType = DdlUtils.ExtractCreateStatement(formatted);
        if (createType is null)
        {
            // Not a create statement, return as is
            return formatted;
        }

        string normalizedCreateStatement = NormalizeIdentifiersInCreateStatement(createType, objectSelector);
        // Replaces every occurrence of the extracted CREATE text in the whole statement, not only
        // the first.
        return formatted.Replace(createType, normalizedCreateStatement);
    }

    /// <summary>
    /// The object type is not used; every type gets the same trimming and CR/CRLF to LF conversion.
    /// </summary>
    private static string NormalizeLineEndings(string ddlStatement, TopLevelObjectType objectType)
    {
        // Trimming and normalizing line endings for consistent processing
        return ddlStatement.Trim().Replace("\r\n", "\n").Replace("\r", "\n");
    }

    private string NormalizeIdentifiersInCreateStatement(
        string createStatement, ObjectSelector objectSelector)
    {
        // Normalize the main object name and schema in the CREATE statement
        string normalizedStatement = createStatement;

        // Normalize the object name (replace the main object identifier)
        string normalizedObjectName = SqlServerIdentifiers.NormalizeIdentifierPart(objectSelector.ObjectName);
        
        // Double-quoted form of the object name
        string quotedObjectName = $"\"{objectSelector.ObjectName}\"";
        
        // First try to replace the quoted version if it exists
        if (normalizedStatement.Contains(quotedObjectName))
        {
            // The quoted form is tried first so a plain match does not leave the surrounding
            // quotes behind.
            normalizedStatement = ReplaceIdentifierInStatement(normalizedStatement, quotedObjectName, normalizedObjectName);
        }
        else
        {
            // Then try the original unquoted name
            normalizedStatement = ReplaceIdentifierInStatement(normalizedStatement, objectSelector.ObjectName, normalizedObjectName);
        }
        
        // Normalize the schema if it exists
        if (!string.IsNullOrEmpty(objectSelector.ParentSchema))
        {
            string normalizedSchemaName = SqlServerIdentifiers.NormalizeIdentifierPart(objectSelector.ParentSchema);
            
            // If the schema name does not appear in the statement, prefix it to the object name;
            // otherwise normalize the schema reference already there.
            // This handles cases like "test.test3.test" without duplicating the schema prefix
            //		CREATE DEFAULT [test].[test3.test]
            //		AS 1;
	        bool schemaPreecedesupObject = Regex.IsMatch(normalizedStatement, @"\b" + Regex.Escape(objectSelector.ParentSchema) + @"\b", RegexOptions.IgnoreCase);
            // The schema test is a case-insensitive whole-word search anywhere in the statement,
            // so a schema name that shows up elsewhere counts as present and no prefix is added.
            if (!schemaPreecedesupObject)
            {               
                // Prefixes the schema onto the first occurrence of the object name only; the object
                // was already normalized above, so this matches only where the original name text
                // still remains.
                var firstMatch = Regex.Match(normalizedStatement, $@"\[?\b{Regex.Escape(objectSelector.ObjectName)}\b\]?", RegexOptions.IgnoreCase);
                if (firstMatch.Success)
                {
                    var headerEnd = firstMatch.Index + firstMatch.Length;
                    normalizedStatement = ReplaceIdentifierInStatement(normalizedStatement.Substring(0, headerEnd), objectSelector.ObjectName, normalizedSchemaName + "." + normalizedObjectName) + normalizedStatement.Substring(headerEnd);
                }
            }
            else
            {
                normalizedStatement = ReplaceIdentifierInStatement(normalizedStatement, objectSelector.ParentSchema, normalizedSchemaName);
            }
        }
        
        return normalizedStatement;
    }

    private static string ReplaceIdentifierInStatement(string statement, 
        string originalIdentifier, 
        string normalizedIdentifier)
    {
        
        // Try the bracket-quoted form of the identifier first
       string escapedForBrackets = Regex.Escape(originalIdentifier);
        // The first strategy that changes the text wins, so after a bracketed match bare
        // occurrences of the same name are left alone.
        string replaced = Regex.Replace(statement, $@"\[{escapedForBrackets}\]", normalizedIdentifier.Replace("$", "$$"), RegexOptions.IgnoreCase);
        if (replaced != statement)
        {
            return replaced;
        }
        
        // Try replacing with original quoted identifier (if the originalIdentifier is already quoted)
        if (originalIdentifier.StartsWith('"') && originalIdentifier.EndsWith('"'))
        {
            string escapedOriginal = Regex.Escape(originalIdentifier);
            // Only reached for names passed in with double quotes already; every case-insensitive
            // occurrence is replaced, with no word-boundary check.
            string trialQuoted = Regex.Replace(statement, escapedOriginal, normalizedIdentifier.Replace("$", "$$"), RegexOptions.IgnoreCase);
            if (trialQuoted != statement)
            {
                return trialQuoted;
            }
        }

        // Try replacing with word boundaries
        string wordBoundaryPattern = @"\b" + Regex.Escape(originalIdentifier) + @"\b";

        // If normalized identifier is already bracket-escaped, skip brackets pattern
        if (normalizedIdentifier.StartsWith('[') && normalizedIdentifier.EndsWith(']'))
        {
            // If the bracketed form is still present, the bracket replacement above changed
            // nothing, so the statement is returned unchanged rather than wrapping brackets inside
            // brackets.
            string checkBracketsPattern = @"\[" + Regex.Escape(originalIdentifier) + @"\]";
            if (Regex.IsMatch(statement, checkBracketsPattern, RegexOptions.IgnoreCase))
            {
                // Skip replacement to avoid double-escaping
                return statement;
            }
        }
        // \b needs a word character at both ends, so names starting or ending in a non-word
        // character such as a quote or space will not match here.
        return Regex.Replace(statement, wordBoundaryPattern, normalizedIdentifier.Replace("$", "$$"), RegexOptions.IgnoreCase);
    }

}
