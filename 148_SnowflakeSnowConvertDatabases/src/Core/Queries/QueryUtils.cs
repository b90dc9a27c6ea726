using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Core.Queries;

/// <summary>
/// Shared helpers for building parameterised catalog queries and checking an ObjectSelector before
/// it is used.
/// </summary>
public static class QueryUtils
{
    /// <summary>
    /// Generates an 'IN' clause for a SQL query with parameterized values.
    /// </summary>
    /// <param name="baseParamName">The base name for the parameters. Each parameter will be suffixed with a unique identifier.</param>
    /// <param name="values">The list of values to include in the 'IN' clause.</param>
    /// <param name="parameters">
    /// The dictionary to store the parameter mappings. This dictionary is populated with the generated parameter names and their values.
    /// </param>
    /// <returns>
    /// A string representing the 'IN' clause with parameterized placeholders, e.g., "IN (@param0, @param1)".
    /// The parameter names are dynamically assigned based on the base name and their position in the list.
    /// </returns>
    /// <remarks>
    /// This method is useful for building SQL queries with 'IN' clauses while avoiding SQL injection by using
    /// parameterized queries. Pass the generated clause and the populated `parameters` dictionary to a query execution method.
    /// </remarks>
    public static string CreateInClause<T>(
        string baseParamName,
        List<T> values,
        Dictionary<string, object> parameters
    )
    {
        // "IN ()" is invalid SQL, so an empty list becomes a subquery that matches no rows, and no
        // parameters are added.
        if (values.Count == 0)
        {
            return "IN (SELECT NULL WHERE 1=0)";
        }
        var paramNames = new List<string>();

        int index = 0;
        foreach (var value in values)
        {
            // Names are base plus position: base "name" with three values gives @name0, @name1,
            // @name2. Two calls with the same base on one dictionary overwrite each other's
            // entries.
            var paramName = $"{baseParamName}{index}";
            paramNames.Add($"@{paramName}");
            // Stored without "@", matching ParameterizedQuery's convention, while the SQL text
            // carries the "@". A null element throws, and entries added before it stay in the
            // dictionary.
            parameters[paramName] = value
                ?? throw new InvalidOperationException(
                    $"Parameter value for '{paramName}' cannot be null."
                );
            index++;
        }

        return $"IN ({string.Join(", ", paramNames)})";
    }

    /// <summary>
    /// Throws when the selector is null or its ObjectName is null, empty or whitespace; the message
    /// says "null" in all three cases.
    /// </summary>
    public static void ValidateRequiredObjectName(ObjectSelector objectSelector)
    {
        ArgumentNullException.ThrowIfNull(objectSelector, nameof(objectSelector));

        if (string.IsNullOrWhiteSpace(objectSelector.ObjectName))
        {
            throw new ArgumentException(
                $"'{nameof(ObjectSelector)}.{nameof(ObjectSelector.ObjectName)}' property cannot be null.",
                nameof(objectSelector)
            );
        }
    }

    /// <summary>
    /// Checks the name first, so a selector missing both reports the ObjectName error.
    /// </summary>
    public static void ValidateRequiredObjectNameAndSchema(ObjectSelector objectSelector)
    {
        ValidateRequiredObjectName(objectSelector);

        if (string.IsNullOrWhiteSpace(objectSelector.ParentSchema))
        {
            throw new ArgumentException(
                $"'{nameof(ObjectSelector)}.{nameof(ObjectSelector.ParentSchema)}' property cannot be null.",
                nameof(objectSelector)
            );
        }
    }
}
