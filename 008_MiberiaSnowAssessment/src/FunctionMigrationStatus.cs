namespace Miberia.Snow.Assessment;

/// <summary>
/// PendingSPCall is a separate status from Pending.
/// </summary>
public enum FunctionMigrationStatus
{
    Direct,
    Pending,
    Transformation,
    PendingSPCall,
    // What a node that was never tagged reads back as (AssessmentDecorations.GetMigrationStatus).
    Unknown
}
