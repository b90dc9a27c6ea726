/*
 * Measures how many third-party imports are supported. LoadData keeps only the imports whose
 * origin is "ThirdPartyLib" or "Unknown", and it must run before GetThirdPartyImportsInformation,
 * which reads that list. Supported imports are counted by two separate criteria, one for Python
 * and one for Scala or Java. Their sum is turned into a score against all kept imports and
 * returned together with the raw counts.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ThirdPartyImportUsagesCalculator : IThirdPartyImportUsagesCalculator
{
    private List<ImportUsagesInventoryItem> thirdPartyImports;
    
    public IList<ImportCallSummaryTableRow> ImportCallsTableRowList { get; private set; }
    
    public void LoadData(IEnumerable<ImportUsagesInventoryItem> data)
    {
        // The origin strings are compared exactly, so any other origin or a different casing is
        // dropped.
        thirdPartyImports = data
            .Where(x => x.Origin == "ThirdPartyLib" ||
                        x.Origin == "Unknown")
            .ToList();
    }
    
    public ThirdPartyImportsStats GetThirdPartyImportsInformation()
    {
        var pythonImports = thirdPartyImports.Count(IsPythonCriteria);
        var scalaImports = thirdPartyImports.Count(IsScalaJavaCriteria);
        // The two criteria split on ContainTechnology, so no import is counted twice and the sum
        // is never more than the total. Example: 2 supported Python imports, 1 supported Scala
        // import from ThirdPartyLib, 1 supported Scala import of Unknown origin and 1 unsupported
        // import give 2 + 1 = 3 of 5.
        var supportedThirdPartyLibs = pythonImports + scalaImports;
        var totalThirdPartyLibs = thirdPartyImports.Count;

        var thirdPartyLibsIndicatorScore =
            DefaultSummaryInformation.CalculateScore(supportedThirdPartyLibs, totalThirdPartyLibs);

        var thirdPartyLibsIndicatorString =
            DefaultSummaryInformation.SetPercentageFormat(thirdPartyLibsIndicatorScore);

        var summary = new ThirdPartyImportsStats
        {
            ThirdPartyLibraryIndicatorScoreLabel = thirdPartyLibsIndicatorString,
            ThirdPartyLibraryIndicatorScoreValue = thirdPartyLibsIndicatorScore,
            TotalThirdPartyLibraryImports = totalThirdPartyLibs.ToString(),
            SupportedThirdPartyLibraryImports = supportedThirdPartyLibs.ToString()
        };

        return summary;
    }

    private static bool ContainTechnology(ImportUsagesInventoryItem x)
    {
        // The import's technology string is compared with the enum names "Scala" and "Java",
        // case-sensitive.
        var supportedJavaTechnologies = new List<Technology>{ Technology.Scala, Technology.Java };
        
        var hashTechnologies = new HashSet<string>(supportedJavaTechnologies.Select(t => t.ToString()));
        return hashTechnologies.Any(technology => x.Technology == technology);
    }

    private static bool IsScalaJavaCriteria(ImportUsagesInventoryItem x)
    {
        // Scala and Java imports of Unknown origin are left out here, while Python imports of
        // Unknown origin still count.
        return x.IsAnacondaSupported && IsNotUnknown(x) && ContainTechnology(x);
    }

    private static bool IsNotUnknown(ImportUsagesInventoryItem x)
    {
        return x.Origin != Origin.Unknown.ToString();
    }
    private static bool IsPythonCriteria(ImportUsagesInventoryItem x)
    {
        return x.IsAnacondaSupported && !ContainTechnology(x);
    }
}
