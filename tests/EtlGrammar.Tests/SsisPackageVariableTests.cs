// A package in the 2008 layout keeps designer data in DTS:PackageVariables, each a list of
// DTS:Property elements, most of them without a DTS:DataType; the DTSX loader (129) reads them into
// the package model (037).
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Zenletia.Common.Store;

namespace EtlGrammar.Tests;

/// <summary>
/// xUnit creates a new instance for each test, so each test writes into its own temporary folder,
/// and Dispose removes that folder once the test has run.
/// </summary>
public sealed class SsisPackageVariableTests : IDisposable
{
    /// <summary>
    /// CreateTempSubdirectory makes a new, uniquely named directory under the system temp path with
    /// the "ssis-" prefix. The loader takes a file path, so the package XML has to exist on disk.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("ssis-").FullName;

    /// <summary>
    /// recursive: true deletes the written .dtsx together with the folder; without it Delete
    /// throws, because the folder is not empty.
    /// </summary>
    public void Dispose() => Directory.Delete(folder, recursive: true);

    [Fact]
    public void PackageVariablePropertiesKeepTheirTextAndDataType()
    {
        var path = Path.Combine(folder, "Vars.dtsx");
        File.WriteAllText(path, """
            <?xml version="1.0"?>
            <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000001}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Vars">
              <DTS:PackageVariables>
                <DTS:PackageVariable>
                  <DTS:Property DTS:Name="PackageVariableValue" DTS:DataType="8">diagram</DTS:Property>
                  <DTS:Property DTS:Name="Namespace">dts-designer-1.0</DTS:Property>
                </DTS:PackageVariable>
              </DTS:PackageVariables>
            </DTS:Executable>
            """);

        // Load reports success through its return value, not by throwing. The cast below then
        // takes the executable at the root of the loaded source, which is the package element.
        Assert.True(new DtsxParser().Load(path, default(LoadContext), out var result));
        var package = (DtsxExecutable)((DtsxSource)result.Item).Root;

        // The package has exactly one PackageVariable, and its properties come back in document
        // order: the value property first, then Namespace.
        var properties = Assert.Single(package.PackageVariables).Property.ToList();
        Assert.Equal(["diagram", "dts-designer-1.0"], properties.Select(p => p.TextContents.Value.AsString()));
        // DataType is optional; the two Value steps unwrap it down to the attribute's text, kept
        // exactly as written.
        Assert.Equal("8", properties[0].DataType.Value.Value.AsString());
        // The second property carries no DTS:DataType attribute, so the optional stays empty
        // instead of holding an empty string.
        Assert.False(properties[1].DataType.HasValue);
    }
}
