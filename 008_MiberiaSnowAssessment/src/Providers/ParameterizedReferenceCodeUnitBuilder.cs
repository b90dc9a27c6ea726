/*
 * Builds code units for parameterized references. These units carry only identity data: no files,
 * status or signature. Source and target values are copied from the item without normalization.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Providers;

[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class ParameterizedReferenceCodeUnitBuilder : CodeUnitBuilderProvider<ParameterizedReferenceItem>
{
    public override CodeUnitBuilderProviderKind ProviderKind => CodeUnitBuilderProviderKind.ParameterizedReference;

    /// <summary>
    /// The source unit holds nothing except the source identity and the platform.
    /// </summary>
    protected override CodeUnit BuildForSource(CodeUnitBuildContext context, ParameterizedReferenceItem item)
    {
        return new CodeUnit
        {
            Kind = CodeUnitKind.ParameterizedReference,
            Source = BuildSource(item)
        };
    }

    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        ParameterizedReferenceItem item,
        string convertedFilePath,
        bool includeSource)
    {
        // Target identity is copied straight from the item, unlike the database-object builder,
        // which normalizes names.
        var target = new Target
        {
            Database = item.TargetDatabase,
            Schema = item.TargetSchema,
            Name = item.TargetName
        };
        var unit = new CodeUnit
        {
            Kind = CodeUnitKind.ParameterizedReference,
            Target = target
        };

        // When the source is included, the same Source that BuildForSource produces is attached.
        if (includeSource)
        {
            unit.Source = BuildSource(item);
        }

        return unit;
    }

    private static Source BuildSource(ParameterizedReferenceItem item)
    {
        return new Source
        {
            Platform = item.SourcePlatform,
            Database = item.SourceDatabase,
            Schema = item.SourceSchema,
            Name = item.SourceName
        };
    }
}
