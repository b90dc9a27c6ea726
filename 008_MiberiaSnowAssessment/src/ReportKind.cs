/*
 * Identifies which report is being built; members carry implicit values by position, from Summary
 * 0 to UdfsInventory 24, so inserting one shifts the number of every later member.
 */
namespace Miberia.Snow.Assessment;

/// <summary>
/// Identifies the report being built.
/// </summary>
public enum ReportKind
{
    Summary,
    Issues,
    TopLevelCodeUnits,
    TopLevelObjectsEstimation,
    ExternalRules,
    Elements,
    Exceptions,
    EmbeddedCodeUnits,
    ObjectReferences,
    ObjectDependencies,
    SqlObjects,
    IssuesEstimation,
    IssuesAggregate,
    EffortEstimationFormula,
    TrialMode,
    ReadMeReport,
    RenamingReport,
    EtlAndBiRepointingReport,
    EtlReplatformReport,
    EtlReplatformIssuesReport,
    FunctionsInventory,
    FunctionsUsage,
    SQLTableProperties,
    TypeMappings,
    UdfsInventory,
}
