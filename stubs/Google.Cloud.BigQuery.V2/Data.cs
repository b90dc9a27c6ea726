// Replaces the data classes of the NuGet package Google.Apis.Bigquery.v2 (not served) that the
// Google.Cloud.BigQuery.V2 stand-in exposes: only the fields its callers read.
namespace Google.Apis.Bigquery.v2.Data;

/// <summary>Identifies a dataset.</summary>
public class DatasetReference
{
    public string ProjectId { get; set; }

    public string DatasetId { get; set; }
}

/// <summary>Identifies a job; Location is the region the job runs in.</summary>
public class JobReference
{
    public string ProjectId { get; set; }

    public string JobId { get; set; }

    public string Location { get; set; }
}

/// <summary>State of a job: PENDING, RUNNING or DONE, and the error that ended it, if any.</summary>
public class JobStatus
{
    public string State { get; set; }

    public ErrorProto ErrorResult { get; set; }
}

/// <summary>An error reported by the service.</summary>
public class ErrorProto
{
    public string Reason { get; set; }

    public string Location { get; set; }

    public string Message { get; set; }
}

/// <summary>The columns of a result.</summary>
public class TableSchema
{
    public IList<TableFieldSchema> Fields { get; set; } = new List<TableFieldSchema>();
}

/// <summary>One column: its name, type (STRING, INT64 ...), mode (NULLABLE, REQUIRED, REPEATED) and, for records, its fields.</summary>
public class TableFieldSchema
{
    public string Name { get; set; }

    public string Type { get; set; }

    public string Mode { get; set; }

    public IList<TableFieldSchema> Fields { get; set; }
}
