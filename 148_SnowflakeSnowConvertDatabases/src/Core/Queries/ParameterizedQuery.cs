namespace Snowflake.SnowConvert.Databases.Core.Queries;

public class ParameterizedQuery
{
    public string Query { get; set; }

    public Dictionary<string, object> Parameters { get; }

    public ParameterizedQuery(string query, Dictionary<string, object> parameters = null)
    {
        Query = query;
        // Never null, so AddParameter and callers can write to it without a check.
        Parameters = parameters ?? new Dictionary<string, object>();
    }

    /// <summary>
    /// Adds a parameter with the specified name and value.
    /// </summary>
    /// <param name="name">The name of the parameter.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <returns>The same <see cref="ParameterizedQuery"/> instance with the added parameter.</returns>
    public ParameterizedQuery AddParameter(string name, object value)
    {
        // Strips only one leading "@": "@@x" is stored as "@x". A null name throws here.
        var parameterName = name.StartsWith("@") ? name.Substring(1) : name;
        // Indexer assignment, so a repeated name overwrites the earlier value instead of throwing.
        Parameters[parameterName] = value;
        return this;
    }

    /// <summary>
    /// Adds a set of parameters to the <see cref="ParameterizedQuery"/> instance.
    /// </summary>
    /// <param name="parameters">A dictionary containing the parameter name and value pairs to add.</param>
    /// <returns>The same <see cref="ParameterizedQuery"/> instance with the added parameters.</returns>
    public ParameterizedQuery AddParameters(Dictionary<string, object> parameters)
    {
        // Later keys win when two names normalise to the same entry, for example "@a" and "a".
        foreach (var parameter in parameters)
        {
            AddParameter(parameter.Key, parameter.Value);
        }

        return this;
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="ParameterizedQuery"/> instance is empty.
    /// </summary>
    /// <returns>True if the <see cref="ParameterizedQuery"/> instance is empty; otherwise, false.</returns>
    public bool IsEmpty => string.IsNullOrWhiteSpace(Query);

    /// <summary>
    /// Creates an instance of <see cref="ParameterizedQuery"/> from a raw SQL string.
    /// </summary>
    /// <param name="sql">The raw SQL string to create the <see cref="ParameterizedQuery"/> instance from.</param>
    /// <returns>An instance of <see cref="ParameterizedQuery"/> with the specified SQL string.</returns>
    public static ParameterizedQuery FromRawSql(string sql)
    {
        return new ParameterizedQuery(sql);
    }
}
