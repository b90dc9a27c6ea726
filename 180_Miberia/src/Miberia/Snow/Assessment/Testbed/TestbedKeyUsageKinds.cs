namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Values of the SQL Server <c>keyUsages[].usage</c> wire field. Snake_case
/// strings for the enum-like constant-record pattern the repo uses for every
/// closed string vocabulary.
/// </summary>
public static class TestbedKeyUsageKinds
{
    /// <summary>
    /// Wire values of keyUsages[].usage; comparisons are by exact string, so case matters.
    /// </summary>
    public const string UpdateKey = "update_key";
    public const string DeleteKey = "delete_key";
    public const string LookupKey = "lookup_key";
}
