namespace Miberia.Snow.Assessment;

/// <summary>
/// PendingSPCall is a separate status from Pending.
/// </summary>
public enum FunctionMigrationStatus
{
    Direct,
    Pending,
    Transformation,
    PendingSPCall
}
