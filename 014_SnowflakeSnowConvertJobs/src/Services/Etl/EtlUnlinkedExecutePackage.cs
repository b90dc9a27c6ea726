namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// A converted package whose <c>SSC-EWI-SSIS0005</c> Execute Package calls could not be resolved to a target, so they still start the child package without
/// waiting.
/// </summary>
/// <param name="ParentTask">The task that carries the unresolved calls.</param>
/// <param name="Reason">Why the call could not be linked.</param>
public sealed record EtlUnlinkedExecutePackage(string ParentTask, string Reason)
{
    /// <summary>
    /// The coded marker the converter leaves on the unresolved EXECUTE PACKAGE text; the diagnostic the user sees.
    /// </summary>
    public const string AsyncExecutePackageMarker = "SSC-EWI-SSIS0005";

    /// <summary>
    /// The follow-up message: the other packages were promoted, so this one still needs an explicit resolution before deploy.
    /// </summary>
    public const string NextStep =
        "The other packages were promoted; this package's Execute Package calls still run without waiting until their " +
        $"{AsyncExecutePackageMarker} markers are resolved, so resolve them before deploy.";

    /// <summary>
    /// The rendered warning that this package holds asynchronous Execute Package calls.
    /// </summary>
    public string Message => $"Task '{ParentTask}' was promoted with its Execute Package calls still starting the child package without " +
        $"waiting ({AsyncExecutePackageMarker}): {Reason} {NextStep}";
}
