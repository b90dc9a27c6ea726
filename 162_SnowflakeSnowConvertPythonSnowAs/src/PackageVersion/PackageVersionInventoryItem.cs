/*
 * Immutable record of one package requirement found in one file of a project, with its combined
 * version constraints. Count is fixed at 1, so each record counts one occurrence.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.PythonSnow.Assessment.PackageVersion;

[ExcludeFromCodeCoverage]
public class PackageVersionInventoryItem
{
    public PackageVersionInventoryItem(string projectId, string fieldId, string package, string version)
    {
        ProjectId = projectId;
        FieldId = fieldId;
        Package = package;
        Version = version;
    }

    public string ProjectId { get; }
    public string FieldId { get; }
    public int Count => 1;
    public string Package { get; }
    public string Version { get; }
}
