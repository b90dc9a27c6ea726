namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Reasons an individual PowerCenter XML file may be skipped during the per-file scan in
/// Arrange step 2. Per-item skips do not abort the run.
/// </summary>
public enum InfPcSkipReason
{
    /// <summary>File root element is not a recognized PowerCenter grammar root.</summary>
    NoWorkflow,

    /// <summary>Reserved for callers that enforce a one-workflow-per-file policy.</summary>
    MultipleWorkflows,

    /// <summary>Parser exception or null facts for a file.</summary>
    ParseFailure,

    /// <summary>A parsed file carried no folders, workflows, or sessions.</summary>
    EmptyRepository,

    /// <summary>A folder header has an empty or missing name.</summary>
    MissingFolderName,

    /// <summary>A workflow, worklet, or session element has an empty or missing name.</summary>
    MissingElementName,

    /// <summary>A file or element duplicates an earlier one (standalone <c>.xml</c> twin or
    /// same-fingerprint duplicate).</summary>
    Deduplicated,

    /// <summary>The file path resolved outside the ETL input directory.</summary>
    PathEscape
}
