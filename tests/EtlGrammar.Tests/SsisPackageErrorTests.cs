// The SSIS inventory (067) parses every package of a folder with one package parser and gathers
// each package's parse errors into the handler's list.
using Miberia.Snow.Assessment.AssessmentMode.Calculators;
using Miberia.Snow.SSISInventory;

namespace EtlGrammar.Tests;

public sealed class SsisPackageErrorTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, which Dispose deletes with the input
    /// packages and inventory output.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("ssis-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    [Fact]
    public void EachPackageErrorIsReportedOnce()
    {
        var input = Directory.CreateDirectory(Path.Combine(folder, "in")).FullName;
        foreach (var name in new[] { "First", "Second" })
        {
            // Each package gets a fresh braced GUID as DTSID and one variable declared without a
            // data type, which is what produces the error counted below.
            File.WriteAllText(Path.Combine(input, name + ".dtsx"), $"""
                <?xml version="1.0"?>
                <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{Guid.NewGuid():B}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="{name}">
                  <DTS:Variables>
                    <DTS:Variable DTS:Namespace="User" DTS:ObjectName="Untyped" />
                  </DTS:Variables>
                </DTS:Executable>
                """);
        }
        // One handler parses both packages from the same input folder.
        var handler = new SSISInventoryHandler(input, new EtlAndBiRepointingCalculator(), null);

        handler.GenerateInventory(input, Path.Combine(folder, "out"));

        Assert.Equal(2, handler.Packages.Count);
        // Exactly two copies of the message means one per package: an error carried over from the
        // first package into the second would make it three.
        Assert.Equal(2, handler.ErrorMessages.Count(m => m == "Data type string cannot be null or empty"));
    }
}
