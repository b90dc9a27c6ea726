// Added: EwiProcessor.MarkTransformation asks the EWI information service for the migration status
// an issue gives the node it marks (ewiInformation.GetMigrationStatus(issue, embedded)); the service
// of this version (012 IEwiInformationService) only tells an issue's severity, so the status is
// derived from it here.
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

public static class EwiInformationServiceExtensions
{
    /// <summary>
    /// The status of a node marked with <paramref name="issue"/>: an information leaves it migrated,
    /// a warning migrated with warnings, an error (or an issue the service does not classify, as the
    /// EWI repositories count it) failed. Nodes of an embedded code unit get the embedded statuses.
    /// </summary>
    public static AssessmentStatus GetMigrationStatus(this IEwiInformationService ewiInformation, IssueName issue, bool embedded)
    {
        if (ewiInformation.IsInformation(issue))
        {
            return embedded ? AssessmentStatus.EmbeddedMigrated : AssessmentStatus.Migrated;
        }

        if (ewiInformation.IsWarning(issue))
        {
            return embedded ? AssessmentStatus.EmbeddedMigratedWithWarnings : AssessmentStatus.MigratedWithWarnings;
        }

        return embedded ? AssessmentStatus.EmbeddedFailed : AssessmentStatus.Failed;
    }
}
