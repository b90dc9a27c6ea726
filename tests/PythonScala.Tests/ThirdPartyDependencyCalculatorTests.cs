// Test of the third-party dependency calculator (050) that groups the import usages of a file into dependencies.
using Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace PythonScala.Tests;

public class ThirdPartyDependencyCalculatorTests
{
    [Fact]
    public void PackagesThatOnlyShareTheirFirstLettersStayTwoDependencies()
    {
        // Builds import usages that differ only in Element: all of them share the same file, line,
        // ThirdParty origin and support flag.
        ImportUsagesInventoryItem Import(string element) =>
            new() { Element = element, FileId = "job.py", Line = "1", Origin = Origin.ThirdParty.ToString(), IsSnowparkAnacondaSupported = "True" };

        // "pandas" is a prefix of "pandasql", so grouping by shared leading letters would wrongly
        // merge the two into one dependency.
        var dependencies = new ThirdPartyDependencyCalculator([Import("pandas"), Import("pandasql")]).Compute("job.py");

        // Order() sorts the names, so the check does not depend on the order Compute returns them
        // in.
        Assert.Equal(new[] { "pandas", "pandasql" }, dependencies.Select(dependency => dependency.Dependency).Order());
    }
}
