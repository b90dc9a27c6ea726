using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Inventory of UDFs used by the assessed code and the units that need them.
    /// </summary>
    public interface IUdfsInventory
    {
        /// <summary>
        /// By default the id is given in signature format.
        /// </summary>
        IEnumerable<SqlObjectItem> GetUsedUdfs(bool includeIdAsSignatureFormat = true);

        /// <summary>
        /// Maps each UDF to the top-level code units that require it.
        /// </summary>
        IReadOnlyDictionary<string, List<TopLevelCodeUnitReportItem>> GetUdfsRequiredBy(
            Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentModeModel model);

        /// <summary>
        /// Returns a dictionary mapping each package full name (PACKAGE_SCHEMA.PACKAGE_NAME)
        /// to the set of cursor UDF signatures it declares. Used to propagate overload-resolution
        /// PRF issues to the package level in the Top-N Code Units report.
        /// </summary>
        IReadOnlyDictionary<string, IReadOnlyCollection<string>> GetPackageCursorDependencies();
    }
}
