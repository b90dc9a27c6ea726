/*
 * Inventories the helper objects used during conversion and, in reverse, which code units need
 * each UDF. GetUsedUdfs turns the used UDF helpers into SQL object items, and also the used
 * package cursor helpers when that optional manager is present. GetPackageCursorDependencies
 * exposes those helpers' DependsOn lists. GetUdfsRequiredBy builds a UDF-to-code-units index once,
 * from the unit calculator's rows plus the optional embedded calculator's rows, and caches it
 * under a lock until Clear drops it. EnumerateRows contributes no rows of its own.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

[Export(typeof(IUdfsInventory))]
[Export(typeof(IAssessmentDynamicCalculator))]
public class UdfsInventory : AssessmentDynamicCalculator, IUdfsInventory
{
    private readonly IAssessmentTopLevelCalculator assessmentTopLevelCalculator;
    private readonly IAssessmentTopLevelCalculator? assessmentEmbeddedCalculator;
    /// <summary>
    /// Null means the index is not yet built; IndexUdfDependencies fills it and Clear resets it.
    /// </summary>
    private Dictionary<string, List<TopLevelCodeUnitReportItem>>? udfsRequiredByCodeUnitsCache;
    private readonly UdfManager udfManager;
    private readonly PackageCursorHelperManager? packageCursorHelperManager;
    /// <summary>
    /// Serializes building and reading the cache inside GetUdfsRequiredBy.
    /// </summary>
    private Lock locker = new();

    [ImportingConstructor]
    public UdfsInventory([Import("Unit")] IAssessmentTopLevelCalculator assessmentTopLevelCalculator, UdfManager udfManager, [Import("Embedded", AllowDefault = true)] IAssessmentTopLevelCalculator? assessmentEmbeddedCalculator = null, [Import(AllowDefault = true)] PackageCursorHelperManager? packageCursorHelperManager = null)
    {
        this.assessmentTopLevelCalculator = assessmentTopLevelCalculator;
        this.udfManager = udfManager;
        this.assessmentEmbeddedCalculator = assessmentEmbeddedCalculator;
        this.packageCursorHelperManager = packageCursorHelperManager;
    }

    public override ReportKind Kind => ReportKind.UdfsInventory;


    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // udfs inventory is derived from helpers
        yield break;
    }

    /// <summary>
    /// Returns the list of UDF/Procedure/View helpers that were marked as used
    /// during this conversion run.
    /// </summary>
    public IEnumerable<SqlObjectItem> GetUsedUdfs(bool includeIdAsSignatureFormat = true)
    {
        var usedHelpers = udfManager.UsedHelpers.OfType<UdfHelper>();
        foreach (var helper in usedHelpers)
        {
            var filePath = Path.Combine(udfManager.HelpersFolderName, helper.FileName);
            // Example: UdfName FOO_UDP gives the id PUBLIC.FOO_UDP() with the signature format, or
            // FOO_UDP without it; UDF helpers report deployment order 0.
            var id = includeIdAsSignatureFormat ? "PUBLIC." + helper.UdfName + "()" : helper.UdfName;

            yield return new SqlObjectItem
            {
                SQLObjectId = id,
                Presence = "SNOWFLAKE_ONLY",
                FilePath = filePath,
                SQLObjectType = SqlObjectTypeForUdfHelper(helper),
                LineNumber = string.Empty,
                LinesOfCode = string.Empty,
                DeploymentOrder = "0"
            };
        }

        // Without the optional manager, only the UDF helpers are reported.
        if (packageCursorHelperManager is null)
        {
            yield break;
        }

        // Build an id -> helper-file-order index over all helper files so each used
        // package cursor helper reports its deployment order.
        var deployOrderById = packageCursorHelperManager.Helpers
            .Where(h => h.SQLObjectId is not null)
            .Select((h, index) => (h.SQLObjectId!, index))
            .GroupBy(x => x.Item1, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().index, StringComparer.OrdinalIgnoreCase);

        // Helpers without an id are skipped here, as they are in the order index.
        var usedPackageHelpers = packageCursorHelperManager.UsedHelpers.OfType<DatabaseObjectsHelper>().Where(h => h.SQLObjectId is not null);
        foreach (var helper in usedPackageHelpers)
        {
            var filePath = Path.Combine(packageCursorHelperManager.HelpersFolderName, helper.FileName);
            // A helper with no type is reported as FUNCTION.
            var type = helper.SQLObjectType ?? "FUNCTION";

            // Construct the Snowflake signature using the helper's actual schema; ids without
            // a schema are reported under PUBLIC.
            var dotIndex = helper.SQLObjectId!.IndexOf('.');
            // Splits at the first dot: SCH.PROC gives SCH.PROC(), A.B.C gives schema A and name
            // B.C, and NAME gives PUBLIC.NAME().
            var schema = dotIndex >= 0 ? helper.SQLObjectId![..dotIndex] : "PUBLIC";
            var name = dotIndex >= 0 ? helper.SQLObjectId![(dotIndex + 1)..] : helper.SQLObjectId!;
            // With the signature format turned off, the raw id is reported unchanged.
            var id = includeIdAsSignatureFormat ? schema + "." + name + "()" : helper.SQLObjectId!;

            // DeploymentOrder is the helper's position among helpers with ids, counted after
            // filtering. For ids A, b, a the orders are A=0 and b=1, because ids that differ only
            // in case keep the first index. An id missing from the index reports 0.
            yield return new SqlObjectItem
            {
                SQLObjectId = id,
                Presence = "SNOWFLAKE_ONLY",
                FilePath = filePath,
                SQLObjectType = type,
                LineNumber = string.Empty,
                LinesOfCode = string.Empty,
                DeploymentOrder = deployOrderById.TryGetValue(helper.SQLObjectId!, out var order) ? order.ToString(CultureInfo.InvariantCulture) : "0"
            };
        }
    }

    private static string SqlObjectTypeForUdfHelper(UdfHelper helper)
    {
        // Suffixes are checked case-insensitively, _UDP before _VIEW, and any other name maps to
        // FUNCTION.
        if (helper.UdfName.EndsWith("_UDP", StringComparison.OrdinalIgnoreCase))
        {
            return "PROCEDURE";
        }

        if (helper.UdfName.EndsWith("_VIEW", StringComparison.OrdinalIgnoreCase))
        {
            return "VIEW";
        }

        return "FUNCTION";
    }

    /// <summary>
    /// Returns the helper-to-helper dependency graph captured by the
    /// <see cref="PackageCursorHelperManager"/> during conversion. Each used helper maps
    /// to the ids in its <see cref="DatabaseObjectsHelper.DependsOn"/> list.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyCollection<string>> GetPackageCursorDependencies()
    {
        // Keys compare case-insensitively, so a later helper whose id differs only in case
        // replaces the earlier entry.
        var map = new Dictionary<string, IReadOnlyCollection<string>>(StringComparer.OrdinalIgnoreCase);
        if (packageCursorHelperManager is null)
        {
            return map;
        }

        var usedPackageHelpers = packageCursorHelperManager.UsedHelpers.OfType<DatabaseObjectsHelper>().Where(h => h.SQLObjectId is not null);
        foreach (var helper in usedPackageHelpers)
        {
            // ToList copies the dependency ids as they are at call time.
            map[helper.SQLObjectId!] = helper.DependsOn.ToList();
        }

        return map;
    }

    public IReadOnlyDictionary<string, List<TopLevelCodeUnitReportItem>> GetUdfsRequiredBy(IAssessmentModeModel model)
    {
        // This check runs under the lock, so a reader cannot see the cache while another thread is
        // still filling it, even though the field is assigned before indexing finishes.
        using var scope = locker.EnterScope();
        if (udfsRequiredByCodeUnitsCache is not null)
        {
            return udfsRequiredByCodeUnitsCache;

        }

        // The empty dictionary is assigned before indexing because IndexUdfDependencies writes
        // directly into this field.
        udfsRequiredByCodeUnitsCache = [];
        
        var topLevels = assessmentTopLevelCalculator.EnumerateRows(model).OfType<TopLevelCodeUnitReportItem>();
        
        IndexUdfDependencies(topLevels, e => (e.CodeUnitId, e.UDFsUsed, e));

        // This is null when no embedded calculator was imported, and IndexUdfDependencies then
        // does nothing.
        var embedded = assessmentEmbeddedCalculator?.EnumerateRows(model).OfType<EmbeddedCodeUnitReportItem>();
        
        // Embedded rows are wrapped in a new item that carries only their CodeUnitId, so every
        // value in the index has the same item type.
        IndexUdfDependencies(embedded, e => (e.CodeUnitId, e.UDFsUsed, new TopLevelCodeUnitReportItem {CodeUnitId = e.CodeUnitId}));
        return udfsRequiredByCodeUnitsCache;
    }

    private void IndexUdfDependencies<T>(IEnumerable<T>? entries, Func<T, (string CodeUnitId, string UDFsUsed, TopLevelCodeUnitReportItem item)> selector)
    {
        if (entries is null)
        {
            return;
        }

        foreach (var items in entries)
        {
            var (codeUnitId, udfsUsed, item) = selector(items);

            // Rows marked N/A in either column add nothing, and neither do rows with no UDFs.
            if (codeUnitId == "N/A" || udfsUsed == "N/A")
            {
                continue;
            }

            if (string.IsNullOrEmpty(udfsUsed))
            {
                continue;
            }

            // Example: " UDF_A | UDF_B||" yields UDF_A and UDF_B. A name repeated within one row
            // adds the same item a second time.
            foreach (var udfUsed in udfsUsed.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                // The first use of a name starts its list and later uses append, so top-level rows
                // come before embedded ones.
                if (!udfsRequiredByCodeUnitsCache!.ContainsKey(udfUsed))
                {
                    udfsRequiredByCodeUnitsCache[udfUsed] = [item];
                }
                else
                {
                    udfsRequiredByCodeUnitsCache[udfUsed].Add(item);
                }
            }
        }
    }

    public override void Clear()
    {
        // Dropping the cache makes the next GetUdfsRequiredBy call rebuild it from the model it is
        // given.
        udfsRequiredByCodeUnitsCache = null;
        base.Clear();
    }
}
