using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates a <see cref="Source"/>. A source that feeds a Source Qualifier
/// produces nothing on its own, because the Source Qualifier translation covers it.
/// A source that no Source Qualifier reads is routed through the shared
/// unsupported-SQL helper.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting",
    typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcSourceToSnowflakeTranslator : InfPcBaseSnowflakeElementTranslator
{
    /// <inheritdoc />
    public override string TypeNameToApplyTo => typeof(Source).FullName!;

    /// <inheritdoc />
    protected override SnowflakeTranslationResult TranslateInfPc(Transformation transformation,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Only a direct edge from this element to a Source Qualifier counts. A source reached
        // through any other element still gets the unsupported marker.
        if (!context.DagPipeline.Edges.Any(edge =>
            edge.From.Element == transformation && edge.To.Element is SourceQualifier))
        {
            // Orphan Source: no Source Qualifier reads it, so emit an unsupported
            // marker instead of nothing.
            return InfPcUnsupportedSqlHelper.Generate(
                transformation,
                context,
                reason: "no supported Source Qualifier reads it");
        }

        // The result is empty on purpose, so the Source Qualifier translation is the only thing
        // emitted for this source.
        return new SnowflakeTranslationResult(null, null);
    }
}
