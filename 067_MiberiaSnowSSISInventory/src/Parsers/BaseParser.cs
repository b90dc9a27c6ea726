using System.Xml.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.SSISInventory.Models.Enums;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Base parser class that provides common functionality for all DTSX XML parsing operations
/// </summary>
public abstract class BaseParser
{
    /// <summary>
    /// DTSX namespace used throughout SSIS packages (NAMESPACE-1)
    /// </summary>
    protected readonly XNamespace dts = "www.microsoft.com/SqlServer/Dts";

    /// <summary>
    /// SQL Task namespace used throughout SSIS packages (NAMESPACE-2)
    /// </summary>
    protected readonly XNamespace sqltask = "www.microsoft.com/sqlserver/dts/tasks/sqltask";

    /// <summary>
    /// SSIS namespace used throughout SSIS packages (NAMESPACE-3)
    /// </summary>
    protected readonly XNamespace ssis = "www.microsoft.com/SqlServer/SSIS";

    /// <summary>
    /// List of error messages encountered during parsing
    /// </summary>
    public List<string> ErrorMessages { get; } = new();

    /// <summary>
    /// Helper method to safely get attribute value from XML element
    /// </summary>
    /// <param name="element">XML Element to get attribute from</param>
    /// <param name="attributeName">Name of the attribute to get</param>
    /// <param name="ns">Optional namespace for the attribute</param>
    /// <returns>Attribute value or empty string if not found</returns>
    protected string GetAttributeValue(XElement? element, string attributeName, XNamespace? ns = null)
    {
        // A null element yields an empty string, so callers cannot tell a missing element from an
        // empty attribute.
        if (element == null)
            return string.Empty;
        // Without a namespace only an unqualified attribute matches; DTSX attributes need the dts
        // namespace passed in.
        return ns == null
            ? element.Attribute(attributeName)?.Value ?? string.Empty
            : element.Attribute(ns + attributeName)?.Value ?? string.Empty;
    }

    /// <summary>
    /// Helper method to parse DTSX data type strings to DtsxDataType enum with proper case-insensitive matching
    /// This method is used consistently by both VariableParser and PropertyParser to ensure DataTypeString and DataType are always aligned
    /// </summary>
    /// <param name="dataTypeString">String representation of data type from DTSX XML</param>
    protected DtsxDataType ParseDtsxDataType(string dataTypeString)
    {
        if (string.IsNullOrWhiteSpace(dataTypeString))
        {
            var errorMsg = "Data type string cannot be null or empty";
            ErrorMessages.Add(errorMsg);
            // An empty type falls back to BSTR and records an error, so callers always get a
            // value.
            return DtsxDataType.BSTR; // Default fallback
        }
        try
        {
            // Enum.TryParse also accepts numeric strings, so "8" becomes that underlying value
            // even when no member defines it.
            if (Enum.TryParse(typeof(DtsxDataType), dataTypeString, ignoreCase: true, out var result))
            {
                return (DtsxDataType)result;
            }
        }
        catch (Exception ex)
        {
            var errorMsg = $"Failed to parse DTSX data type: {dataTypeString} - {ex.Message}";
            ErrorMessages.Add(errorMsg);
        }
        // Default fallback
        return DtsxDataType.BSTR;
    }

    /// <summary>
    /// Helper method to parse SSIS data type strings to SSISDataType enum with proper case-insensitive matching
    /// This method is used consistently by both VariableParser and PropertyParser to ensure DataTypeString and DataType are always aligned
    /// </summary>
    /// <param name="dataTypeString">String representation of data type from DTSX XML</param>
    protected SSISDataType ParseSSISDataType(string dataTypeString)
    {
        if (string.IsNullOrWhiteSpace(dataTypeString))
        {
            var errorMsg = "Data type string cannot be null or empty";
            ErrorMessages.Add(errorMsg);
            // An empty type falls back to String and records an error, so callers always get a
            // value.
            return SSISDataType.String; // Default fallback
        }
        try
        {
            if (Enum.TryParse(typeof(SSISDataType), dataTypeString, ignoreCase: true, out var result))
            {
                return (SSISDataType)result;
            }
        }
        catch (Exception ex)
        {
            var errorMsg = $"Failed to parse SSIS data type: {dataTypeString} - {ex.Message}";
            ErrorMessages.Add(errorMsg);
        }
        // Default fallback
        return SSISDataType.String;
    }

    /// <summary>
    /// Sanitizes SSIS expressions to remove SSIS-specific variable references and concatenation operators
    /// Handles: @[User::Variable] -> @User_Variable, quoted string literals, and quoted variable references
    /// </summary>
    /// <param name="propertyExpression">The SSIS expression to sanitize</param>
    /// <param name="variableDeclarations">Output list of auto-generated variable declarations</param>
    /// <returns>SSIS-compatible expression</returns>
    protected string SanitizePropertyExpression(string propertyExpression, out List<Models.Variable> variableDeclarations)
    {
        variableDeclarations = new List<Models.Variable>();

        if (string.IsNullOrEmpty(propertyExpression))
            return string.Empty;

        // Step 1: Handle string concatenation with quoted literals FIRST
        propertyExpression = ProcessStringConcatenation(propertyExpression);

        // Step 2: Replace variable references
        propertyExpression = ProcessVariableReferences(propertyExpression);

        // Step 3: Handle FROM clause with dot-separated identifiers
        propertyExpression = ProcessFromClauses(propertyExpression, variableDeclarations);

        return propertyExpression;
    }

    public string ProcessStringConcatenation(string expression)
    {
        // Literals are unquoted and joined before variables are rewritten, because the variable
        // step matches quoted forms like "@X" and the FROM step needs one joined string; e.g.
        // "SELECT * FROM " + @[User::Db] + ".dbo.T" becomes SELECT * FROM @User_Db.dbo.T.
        expression = string.Concat(SplitOnUnquotedPlus(expression)
            .Select(part =>
            {
                part = part.Trim();
                if (part.Length >= 2 && part.StartsWith("\"") && part.EndsWith("\""))
                {
                    // Each part is trimmed before unquoting, so spaces inside a quoted literal
                    // survive but spaces around + do not.
                    part = part.Substring(1, part.Length - 2);
                }
                
                // DO NOT double-escape path backslashes
                // Only restore escaped quotes if they exist
                if (part.Contains("\\\""))
                {
                    part = part.Replace("\\\"", "\"");
                }
                
                return part;
            }));

        expression = expression.Trim();

        // A whole expression still wrapped in quotes after joining has its outer pair removed.
        if (expression.Length >= 2 && expression.StartsWith("\"") && expression.EndsWith("\""))
        {
            expression = expression.Substring(1, expression.Length - 2);
        }

        expression = expression.Replace("\\\"", "\"");
        return expression;
    }


    protected static List<string> SplitOnUnquotedPlus(string expression)
    {
        var parts = new List<string>();
        var current = new StringBuilder();
        bool inQuote = false;

        for (int i = 0; i < expression.Length; i++)
        {
            char ch = expression[i];

            // If it's an escaped quote, append but don't toggle inQuote
            if (ch == '\\' && i + 1 < expression.Length && expression[i + 1] == '"')
            {
                current.Append(ch);
                current.Append(expression[i + 1]);
                i++;
                continue;
            }

            // Toggle inQuote on raw quotes
            if (ch == '"')
            {
                inQuote = !inQuote;
                current.Append(ch);
                continue;
            }

            // Split on '+' if we're not inside a real quoted section
            if (ch == '+' && !inQuote)
            {
                parts.Add(current.ToString());
                current.Clear();
                continue;
            }

            // Otherwise, just accumulate
            current.Append(ch);
        }

        // The last segment is always added, so input with no + returns one part and a trailing +
        // leaves an empty last part.
        parts.Add(current.ToString());
        return parts;
    }



    /// <summary>
    /// Processes SSIS variable references
    /// Handles: @[User::Variable], @[$Project::Variable], @[$Package::Variable] patterns
    /// and cleans up quoted variable references
    /// </summary>
    /// <param name="expression">The expression to process</param>
    /// <returns>Expression with converted variable references</returns>
    private string ProcessVariableReferences(string expression)
    {
        // Handle @[Namespace::Variable] format -> @Namespace_Variable, or @Variable for project/package scope
        if (expression.Contains("@[$Project::") || expression.Contains("@[$Package::") ||
            expression.Contains("@[User::") || expression.Contains("@["))
        {
            // The pattern matches any @[Ns::Name], not only the three listed scopes, so the
            // Contains("@[") test covers every case; @[User::Db] becomes @User_Db and
            // @[$Project::Env] becomes @Env.
            var pattern = new Regex(@"@\[(?:\$)?([^:]+)::([^\]]+)\]");
            expression = pattern.Replace(expression, match =>
            {
                var ns = match.Groups[1].Value;
                var varName = match.Groups[2].Value;

                // Normalize Microsoft system / project scopes
                if (ns == "Project" || ns == "Package")
                {
                    // Project and Package names lose their scope, so two variables with the same
                    // name in different scopes map to the same result.
                    return "@" + varName;
                }

                return "@" + ns + "_" + varName;
            });
        }


        // Convert quoted variable references: "@DefaultLogDir" -> @DefaultLogDir
        var variableReferencePattern = new Regex(@"[""']([@][\w_]+)[""']");
        // A variable name wrapped in single or double quotes has the quotes removed, which is why
        // literals are already unquoted by this step.
        expression = variableReferencePattern.Replace(expression, match => match.Groups[1].Value);

        return expression;
    }


    /// <summary>
    /// Processes FROM clauses containing dot-separated identifiers and moves them to variable declarations
    /// Handles patterns like: FROM @DatabaseName.dbo.TableName -> FROM IDENTIFIER(@table_DatabaseName_dbo_TableName)
    /// </summary>
    /// <param name="expression">The expression to process</param>
    /// <param name="variableDeclarations">List to add auto-generated FROM clause variables</param>
    /// <returns>Expression with FROM clauses converted to IDENTIFIER() calls</returns>
    private string ProcessFromClauses(string expression, List<Models.Variable> variableDeclarations)
    {
        // Pattern: FROM followed by potential @variable + dot notation
        var fromPattern = new Regex(@"FROM\s+@([A-Za-z0-9_]+)(\.[A-Za-z0-9_]+)+", RegexOptions.IgnoreCase);
        var fromMatches = fromPattern.Matches(expression);

        if (fromMatches.Count == 0)
            return expression; // No FROM clauses to process

        var variableNamespace = "table";
        var variableDataTypeString = "VARCHAR(500)";
        DtsxDataType variableDataType = DtsxDataType.BSTR;

        foreach (Match match in fromMatches)
        {
            var dotPart = match.Value.Substring(match.Value.IndexOf('@')); // Everything from @ to end
            // For FROM @User_Db.dbo.T the name is User_Db_dbo_T and the clause becomes FROM
            // IDENTIFIER(@table_User_Db_dbo_T).
            var variableName = dotPart.TrimStart('@').Replace(".", "_"); // Remove @ and convert dots to underscores

            // Build concatenation of the variable with the quoted remaining parts: @Db + '.dbo' + '.Table'
            var defaultValue = string.Join(" + ",
                dotPart.Split('.')
                    .Select(p => p.Contains('@') ? p : "'." + p + "'"));

            // Create variable declaration with the FROM value embedded directly
            var processedVariable = new Models.Variable
            {
                Name = variableName,
                Namespace = variableNamespace,
                DataTypeString = variableDataTypeString,
                DataType = variableDataType,
                DefaultValue = defaultValue,
                IsReadOnly = false,
                IsTableName = true
            };

            // Repeated identical FROM clauses each add a declaration, so the list can hold
            // duplicate names.
            variableDeclarations.Add(processedVariable);

            // Replace FROM clause with IDENTIFIER
            expression = expression.Replace(match.Value, $"FROM IDENTIFIER(@{variableNamespace}_{variableName})");
        }

        return expression;
    }
}
