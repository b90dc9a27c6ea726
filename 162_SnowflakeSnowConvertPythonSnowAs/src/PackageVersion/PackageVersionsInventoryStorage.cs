/*
 * Writes package-version records into a code model inventory named "PackageVersions", whose single
 * extra field is "Version". AddInventory registers that inventory. AddItem adds one entry keyed by
 * package, project and file, carrying the record's count of 1 and its constraint string as the
 * field value.
 */
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.PythonSnow.Assessment.PackageVersion;

public class PackageVersionsInventoryStorage(ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader)
{
    public ICodeModelReader CodeModelReader { get; set; } = codeModelReader;

    public ICodeModelWriter CodeModelWriter { get; set; } = codeModelWriter;

    public string PackageVersionsInventoryName => "PackageVersions";
    private string[] PackageVersionsInventoryFields => ["Version"];

    public void AddInventory()
    {
        CodeModelWriter.AddInventory(PackageVersionsInventoryName, PackageVersionsInventoryFields);
    }

    public void AddItem(PackageVersionInventoryItem item)
    {
        CodeModelWriter.AddInventoryEntry(
            PackageVersionsInventoryName,
            item.Package,
            item.ProjectId,
            item.FieldId,
            item.Count,
            new[] { item.Version });
    }
}
