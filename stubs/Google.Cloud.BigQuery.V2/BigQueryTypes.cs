// Replaces the NuGet package Google.Cloud.BigQuery.V2 (not served): parameter, option and dataset
// types, only the members their callers use.
using Google.Apis.Bigquery.v2.Data;

namespace Google.Cloud.BigQuery.V2;

/// <summary>The type of a query parameter, sent as the parameter's BigQuery type name.</summary>
public enum BigQueryDbType
{
    String,
    Int64,
    Float64,
    Bool,
}

/// <summary>A named query parameter, referenced in the SQL as @name.</summary>
public sealed class BigQueryParameter
{
    public BigQueryParameter(string name, BigQueryDbType type, object value)
    {
        Name = name;
        Type = type;
        Value = value;
    }

    public string Name { get; }

    public BigQueryDbType Type { get; }

    public object Value { get; }
}

/// <summary>Options of a query job.</summary>
public sealed class QueryOptions
{
    /// <summary>Whether cached results may be returned; null leaves the service default (true).</summary>
    public bool? UseQueryCache { get; set; }
}

/// <summary>A dataset of a project.</summary>
public sealed class BigQueryDataset
{
    internal BigQueryDataset(DatasetReference reference)
    {
        Reference = reference;
    }

    public DatasetReference Reference { get; }
}
