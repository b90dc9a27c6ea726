// Written from its callers (EtlConversionOutputSerializer and AgentJobOrchestrationGenerator import
// ISnowflakeEtlOrchestrationUnitWriter; no file of the first commit implements it): the unit's text goes to
// outputPath/<PathParts...>/<FileName>.
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(ISnowflakeEtlOrchestrationUnitWriter))]
[method: ImportingConstructor]
public class SnowflakeEtlOrchestrationUnitWriter(IFileSystemService fileSystemService) : ISnowflakeEtlOrchestrationUnitWriter
{
    public bool WriteUnit(ISnowflakeEtlOrchestrationUnit orchestrationUnit, string outputPath)
    {
        var folder = fileSystemService.PathCombine([outputPath, .. orchestrationUnit.PathParts ?? []]);
        fileSystemService.CreateDirectory(folder);
        fileSystemService.WriteAllText(fileSystemService.PathCombine(folder, orchestrationUnit.FileName), orchestrationUnit.Content ?? string.Empty);
        return true;
    }
}
