/*
 * Builds code units for script files. A source unit gets platform, format, file path and an
 * in-progress assessment. A target unit reuses the source name, records the converted path and
 * reports FullSuccess, optionally adding the source details too. Both paths finish by copying the
 * item's bindings and IO entries when there are any.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Providers;

[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class ScriptCodeUnitBuilder : CodeUnitBuilderProvider<ScriptItem>
{
    public override CodeUnitBuilderProviderKind ProviderKind => CodeUnitBuilderProviderKind.Script;

    /// <summary>
    /// This dereferences SourceLanguage with a null-forgiving operator, so the context must carry a
    /// source language. ContainsCommit is always false for scripts.
    /// </summary>
    protected override CodeUnit BuildForSource(CodeUnitBuildContext context, ScriptItem item)
    {
        var unit = new CodeUnit
        {
            Kind = CodeUnitKind.Script,
            Source = new Source
            {
                Name = item.SourceName,
                Platform = context.SourceLanguage!.ToSourcePlatform(),
                Format = item.FileExtension.ToSourceFormat()
            },
            Files = new Files
            {
                Source = new FileEntry
                {
                    Path = item.FilePath
                }
            },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment
                {
                    Status = OperationStatus.InProgress,
                    ContainsCommit = false
                },
                Conversion = new Conversion
                {
                    Status = OperationStatus.NotImplemented
                }
            }
        };

        // This runs after the unit is fully built, because it sets properties on that instance.
        ApplyScriptMetadataIfPresent(item, unit);
        return unit;
    }

    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        ScriptItem item,
        string convertedFilePath,
        bool includeSource)
    {
        var codeStatus = new CodeStatus
        {
            Conversion = new Conversion
            {
                Status = OperationStatus.FullSuccess
            }
        };

        // A script keeps its source name as its target name, since no report or mapping is
        // consulted.
        var unit = new CodeUnit
        {
            Kind = CodeUnitKind.Script,
            Target = new Target
            {
                Name = item.SourceName,
                Format = item.TargetFormat,
            },
            Files = new Files
            {
                Converted = new FileEntry
                {
                    Path = convertedFilePath
                }
            },
            CodeStatus = codeStatus
        };

        if (includeSource)
        {
            unit.Source = new Source
            {
                Name = item.SourceName,
                Platform = context.SourceLanguage!.ToSourcePlatform(),
                Format = item.FileExtension.ToSourceFormat()
            };
            // Assigned on the codeStatus the unit already references, so the unit carries both
            // FullSuccess and InProgress.
            codeStatus.Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment
            {
                Status = OperationStatus.InProgress,
                ContainsCommit = false
            };
        }

        ApplyScriptMetadataIfPresent(item, unit);
        return unit;
    }

    /// <summary>
    /// Empty collections leave ScriptBindings and ScriptMetadata unset rather than empty. Non-empty
    /// ones are copied into new lists with ToList.
    /// </summary>
    private static void ApplyScriptMetadataIfPresent(ScriptItem item, CodeUnit unit)
    {
        if (item.Bindings.Count > 0)
        {
            unit.ScriptBindings = item.Bindings.ToList();
        }

        if (item.Io.Count > 0)
        {
            unit.ScriptMetadata = new ScriptMetadata
            {
                IO = item.Io.ToList()
            };
        }
    }
}
