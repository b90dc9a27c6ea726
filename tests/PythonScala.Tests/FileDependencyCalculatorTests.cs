// Test of the file dependency calculator (050) that links a user code file to the user files it imports.
using Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace PythonScala.Tests;

/// <summary>
/// Checks that an import in a file under a subfolder is linked to the user file it names at the
/// project root.
/// </summary>
public class FileDependencyCalculatorTests
{
    [Fact]
    public void FileInASubfolderGetsTheUserFileItImports()
    {
        // Two parsed files of project P: util.py at the root and main.py under pkg.
        var files = new[]
        {
            new FileInventoryItem { Element = "util.py", ProjectId = "P", FileId = "util.py", ParseResult = ParseResult.PARSE },
            new FileInventoryItem { Element = @"pkg\main.py", ProjectId = "P", FileId = @"pkg\main.py", ParseResult = ParseResult.PARSE },
        };
        // The single import is recorded in pkg\main.py with full name P.util and a user-defined
        // origin, so it names a module outside the importer's own folder.
        var imports = new[]
        {
            new ImportUsagesInventoryItem { Element = "util", FullName = "P.util", FileId = @"pkg\main.py", Line = "1", Origin = Origin.UserDefined.ToString() },
        };

        // Compute gets the importing file's id and an empty graph.
        var dependencies = new FileDependencyCalculator(files, imports).Compute(@"pkg\main.py", new DependencyGraph());

        // Exactly one dependency is found, and it is the root-level util.py, not a path under pkg.
        Assert.Equal("util.py", Assert.Single(dependencies).Dependency);
    }
}
