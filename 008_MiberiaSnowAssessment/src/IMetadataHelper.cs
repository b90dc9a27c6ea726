/*
 * Uploads assessment metadata for the generated reports, given the kind and path of each report.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IMetadataHelper
{
    void UploadAssessmentModeMetadata(IEnumerable<(ReportKind kind, string path)> reports);
}
