/*
 * Holds the required, init-only inputs for one conversion: the folder, the source file name, the
 * shared folder contents, a per-file assessment builder, the full list of variable definitions,
 * and a decorable target. Each member must be set in an object initializer.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class InfPcMappletConversionContext
{
    public required InfPcFolder Folder { get; init; }
    public required string SourceFileName { get; init; }
    public required InformaticaSharedFolderContents[] SharedFolders { get; init; }
    public required IEtlAssessmentBuilderForFile EtlAssessmentBuilderForFile { get; init; }
    public required IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; init; }
    public required IDecorable Decorable { get; init; }
}
